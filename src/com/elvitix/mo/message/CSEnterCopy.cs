/*
 * Encodes a request with an int32 copy id in field 1, a repeated int32 list in field 2, a repeated
 * SDataStruct list in field 3 and an int32 in field 4. Any change through a setter, alias or Add
 * method flags the field and resets the cached size. SerializedSize counts the bytes once and
 * caches them, WriteTo writes the fields in number order, and MergeFrom fills the object it is
 * handed until the input runs out. The integer list goes out unpacked, with one tag per entry.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class CSEnterCopy : PacketDistributed {
    #region Cache of results of calculations of sub 'Struct' (sub-'Message' in Proto) messages
      /// <summary>
      /// Holds -1 until SerializedSize runs; any setter or Add call here puts it back to -1.
      /// </summary>
      private int memoizedSerializedSize = -1;
    #endregion
    #region Constructors
    public CSEnterCopy() { }
    #endregion
    #region Constants
    public const int COPYID_FIELD_NUMBER = 1;
    public const int HEROLIST_FIELD_NUMBER = 2;
    public const int SDATEINFO_FIELD_NUMBER = 3;
    public const int ARTIFACTID_FIELD_NUMBER = 4;
    #endregion
    #region Fields
    private bool hasCopyid;
    private int copyid_ = 0;
    private Google.ProtocolBuffers.Collections.PopsicleList<int> herolist_ = new Google.ProtocolBuffers.Collections.PopsicleList<int>();
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.SDataStruct> sdateinfo_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.SDataStruct>();
    private bool hasArtifactid;
    private int artifactid_ = 0;
    #endregion
    #region Properties
    public bool HasCopyid {
      get { return hasCopyid; }
    }
    /// <summary>
    /// A lower-case alias that reads and writes through Copyid, so SetCopyID still sets the flag
    /// and resets the cache.
    /// </summary>
    public int copyId { get { return Copyid; } set { Copyid = value; } }
    public int Copyid {
      get { return copyid_; }
      set { SetCopyID(value); }
    }
    /// <summary>
    /// A value of 0 still counts as present and is written as 2 bytes: a tag and a one-byte varint.
    /// </summary>
    public void SetCopyID(int value) {
      hasCopyid = true;
      memoizedSerializedSize = -1;
      copyid_ = value;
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
    /// Duplicates are kept; every call adds one entry and resets the cached size.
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
    /// <summary>
    /// Resets the cache because the varint length depends on the value: 100 costs 1 + 1 = 2 bytes
    /// for field 4, and 1000 costs 1 + 2 = 3.
    /// </summary>
    public void SetArtifactId(int minDragHeight) {
      hasArtifactid = true;
      memoizedSerializedSize = -1;
      artifactid_ = minDragHeight;
    }
    #endregion

    #region Serialize

    public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasCopyid) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Copyid);
            }
            {
                // Entries sum their varint sizes with no tag; the tags are added once per entry
                // below. For [1, 128, -1] the data is 1 + 2 + 10 = 13 bytes and the tags add 3,
                // giving 16.
                int dataSize = 0;
                foreach (int element in HerolistList) {
                    dataSize += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
                }
                size += dataSize;
                // One byte per tag, because field 2 with wire type 0 makes tag 16, which is below
                // 128.
                size += 1 * herolist_.Count;
            }
            // Each SDataStruct is counted as a one-byte tag, its length as a varint and then its
            // body.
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
            if (HasCopyid) {
              output.WriteInt32(1, Copyid);
            }
            // An empty list writes nothing for field 2.
            if (herolist_.Count > 0) {
                foreach (int element in HerolistList) {
                    output.WriteInt32(2, element);
                }
            }
            foreach (global::com.elvitix.mo.message.SDataStruct element in SdateinfoList) {
                // The length prefix written here must match the body the element writes next, or
                // the reader's framing breaks.
                output.WriteTag(3, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
            if (HasArtifactid) {
              output.WriteInt32(4, Artifactid);
            }
    }

    /// <summary>
    /// The second argument is cast to CSEnterCopy, filled and returned; this instance is left
    /// alone. The loop ends only when ReadTag returns 0 at the end of the input.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
        CSEnterCopy parsedMessage = (CSEnterCopy)extensionRegistry;
        while (true) {
            uint tag = input.ReadTag();
            uint fieldNumber = tag;
            switch (fieldNumber) {
                case 0:
                    return parsedMessage;
                case 8: {
                    parsedMessage.Copyid = input.ReadInt32();
                    break;
                }
                // Each tag-16 varint appends one entry, in stream order.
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
                // Any other tag is passed to SkipField and its value is discarded.
                default: { input.SkipField(tag); break; }
            }
        }
    }
    /// <summary>
    /// True when the list is empty or every SDataStruct entry reports itself initialized.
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
