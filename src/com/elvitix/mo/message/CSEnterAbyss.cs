/*
 * Encodes a request with an int32 in field 1, a repeated int32 list in field 2, a repeated
 * SDataStruct list in field 3 and an int32 in field 4. Setters and Add methods mark presence and
 * clear the cached size, and SerializedSize counts the bytes once and caches them. WriteTo emits
 * the fields in number order, and MergeFrom assigns or appends each incoming field on the object
 * it is handed. The integer list goes out unpacked, with one tag per entry.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class CSEnterAbyss : PacketDistributed {
    #region Cache of results of calculations of sub 'Struct' (sub-'Message' in Proto) messages
      /// <summary>
      /// Every setter and Add method in this class resets this to -1, so the next SerializedSize
      /// call counts again.
      /// </summary>
      private int memoizedSerializedSize = -1;
    #endregion
    #region Constructors
    public CSEnterAbyss() { }
    #endregion
    #region Constants
    public const int ABYSSID_FIELD_NUMBER = 1;
    public const int HEROLIST_FIELD_NUMBER = 2;
    public const int SDATEINFO_FIELD_NUMBER = 3;
    public const int ARTIFACTID_FIELD_NUMBER = 4;
    #endregion
    #region Fields
    private bool hasAbyssid;
    private int abyssid_ = 0;
    /// <summary>
    /// Grows only through AddHeroList and is read through HerolistList. Duplicates are kept, in
    /// arrival order.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<int> herolist_ = new Google.ProtocolBuffers.Collections.PopsicleList<int>();
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.SDataStruct> sdateinfo_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.SDataStruct>();
    private bool hasArtifactid;
    private int artifactid_ = 0;
    #endregion
    #region Properties
    public bool HasAbyssid {
      get { return hasAbyssid; }
    }
    public int Abyssid {
      get { return abyssid_; }
      set { SetAbyssID(value); }
    }
    /// <summary>
    /// Marks field 1 present even for 0, so a zero id is still sent.
    /// </summary>
    public void SetAbyssID(int value) {
      hasAbyssid = true;
      memoizedSerializedSize = -1;
      abyssid_ = value;
    }
    public System.Collections.Generic.IList<int> HerolistList {
        get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(herolist_); }
    }
    public int HerolistCount {
        get { return herolist_.Count; }
    }
    public int GetHeroList(int index) {
        return herolist_[index];
    }
    /// <summary>
    /// Appending resets the cached size, because each entry adds a tag byte plus its varint.
    /// </summary>
    public void AddHeroList(int value) {
        herolist_.Add(value);
        memoizedSerializedSize = -1;
    }
    public System.Collections.Generic.IList<global::com.elvitix.mo.message.SDataStruct> SdateinfoList {
        get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(sdateinfo_); }
    }
    public int SdateinfoCount {
        get { return sdateinfo_.Count; }
    }
    public global::com.elvitix.mo.message.SDataStruct GetSData(int index) {
        return sdateinfo_[index];
    }
    public void AddSData(global::com.elvitix.mo.message.SDataStruct value) {
        sdateinfo_.Add(value);
        memoizedSerializedSize = -1;
    }
    public bool HasArtifactid {
      get { return hasArtifactid; }
    }
    public int Artifactid {
      get { return artifactid_; }
      set { SetArtifactId(value); }
    }
    public void SetArtifactId(int receivePayCount) {
      hasArtifactid = true;
      memoizedSerializedSize = -1;
      artifactid_ = receivePayCount;
    }
    #endregion

    #region Serialize

    public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasAbyssid) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Abyssid);
            }
            {
                // Each entry of the unpacked int32 list costs its varint plus a one-byte tag. For
                // [5, 300] the data is 1 + 2 = 3 bytes and the tags add 2, giving 5. An empty list
                // adds 0.
                int dataSize = 0;
                foreach (int element in HerolistList) {
                    dataSize += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
                }
                size += dataSize;
                // The factor is 1 because the tag for field 2 with wire type 0 is 16, which fits
                // in a single varint byte.
                size += 1 * herolist_.Count;
            }
            foreach (global::com.elvitix.mo.message.SDataStruct element in SdateinfoList) {
                int baSize = element.SerializedSize();
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)baSize) + baSize;
            }
            if (HasArtifactid) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, Artifactid);
            }
            memoizedSerializedSize = size;
            return size;
    }

    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
        int size = SerializedSize();
            if (HasAbyssid) {
              output.WriteInt32(1, Abyssid);
            }
            // With an empty list the loop is skipped and no bytes are written for field 2.
            if (herolist_.Count > 0) {
                foreach (int element in HerolistList) {
                    output.WriteInt32(2, element);
                }
            }
            foreach (global::com.elvitix.mo.message.SDataStruct element in SdateinfoList) {
                output.WriteTag(3, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
            if (HasArtifactid) {
              output.WriteInt32(4, Artifactid);
            }
    }

    /// <summary>
    /// Fills and returns the object passed as extensionRegistry, which must be a CSEnterAbyss; this
    /// instance is unchanged. A repeated field 1 or 4 keeps its last value.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
        CSEnterAbyss parsedMessage = (CSEnterAbyss)extensionRegistry;
        while (true) {
            uint tag = input.ReadTag();
            uint fieldNumber = tag;
            switch (fieldNumber) {
                case 0:
                    return parsedMessage;
                case 8: {
                    parsedMessage.Abyssid = input.ReadInt32();
                    break;
                }
                // Tag 16 is field 2 as a varint. Each occurrence appends one entry, matching the
                // one-tag-per-entry writes in WriteTo.
                case 16: {
                    parsedMessage.AddHeroList(input.ReadInt32());
                    break;
                }
                case 26: {
                    com.elvitix.mo.message.SDataStruct subBuilder = new com.elvitix.mo.message.SDataStruct();
                    input.ReadMessage(subBuilder);
                    parsedMessage.AddSData(subBuilder);
                    break;
                }
                case 32: {
                    parsedMessage.Artifactid = input.ReadInt32();
                    break;
                }
                // Tags not listed above go to SkipField and are dropped. That includes field 2
                // arriving with any wire type other than varint, for example tag 18.
                default: { input.SkipField(tag); break; }
            }
        }
    }
    /// <summary>
    /// Only the SDataStruct entries are checked, since plain integer fields have nothing to
    /// validate.
    /// </summary>
    public override bool IsInitialized() {
        foreach (com.elvitix.mo.message.SDataStruct element in SdateinfoList) {
          if (!element.IsInitialized()) return false;
        }
        return true;
    }
    #endregion
  }
}
