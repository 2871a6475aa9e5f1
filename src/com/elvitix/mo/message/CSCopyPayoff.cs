/*
 * Holds one protobuf-style message with eight numbered fields and moves it to and from the wire:
 * six int32 scalars, a repeated SDataStruct list and a nested LadderCopyInfo. Each setter or Add
 * call marks its field present and clears the cached size. SerializedSize then totals the bytes
 * once and caches the result. WriteTo emits the fields in field-number order using the same
 * presence tests, and MergeFrom reads tags until the input ends, routing each value through those
 * setters. Scalars are written only when their Has flag is set, but the nested ladder message is
 * always sized and written.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class CSCopyPayoff : PacketDistributed {
    #region Cache of results of calculations of sub 'Struct' (sub-'Message' in Proto) messages
      /// <summary>
      /// -1 means the size has not been computed yet. After a call to SerializedSize, later calls
      /// return this cached value until a setter resets it.
      /// </summary>
      private int memoizedSerializedSize = -1;
    #endregion
    #region Constructors
    public CSCopyPayoff() { }
    #endregion
    #region Constants
    /// <summary>
    /// These field numbers are shared by SerializedSize, WriteTo and MergeFrom. MergeFrom switches
    /// on the full tag, which is the field number shifted left by three plus the wire type. So
    /// field 3, which is length-delimited (type 2), arrives as 26, and field 8, a varint, arrives
    /// as 64.
    /// </summary>
    public const int COPYID_FIELD_NUMBER = 1;
    public const int RESULT_FIELD_NUMBER = 2;
    public const int SDATEINFO_FIELD_NUMBER = 3;
    public const int SDAMAGEINFO_FIELD_NUMBER = 4;
    public const int SDAMAGERXCEIVEDINFO_FIELD_NUMBER = 5;
    public const int TOTALFRAME_FIELD_NUMBER = 6;
    public const int LADDERINFO_FIELD_NUMBER = 7;
    public const int SPACETIME_FIELD_NUMBER = 8;
    #endregion
    #region Fields
    private bool hasCopyid;
    private int copyid_ = 0;
    private bool hasResult;
    private int result_ = 0;
    /// <summary>
    /// Entries are only appended, through AddSData, and readers see them through a read-only
    /// wrapper, so nothing here removes or replaces an entry.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.SDataStruct> sdateinfo_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.SDataStruct>();
    private bool hasSdamageinfo;
    private int sdamageinfo_ = 0;
    private bool hasSdamagerxceivedinfo;
    private int sdamagerxceivedinfo_ = 0;
    private bool hasTotalframe;
    private int totalframe_ = 0;
    private bool hasLadderinfo;
    /// <summary>
    /// Starts as an empty LadderCopyInfo rather than null, so SerializedSize and WriteTo can call
    /// into it even when HasLadderinfo is false.
    /// </summary>
    private global::com.elvitix.mo.message.LadderCopyInfo ladderinfo_ = new global::com.elvitix.mo.message.LadderCopyInfo();
    private bool hasSpacetime;
    private int spacetime_ = 0;
    #endregion
    #region Properties
    public bool HasCopyid {
      get { return hasCopyid; }
    }
    public int Copyid {
      get { return copyid_; }
      set { SetCopyID(value); }
    }
    /// <summary>
    /// Every Set method in this class takes the same three steps: flag the field present, reset the
    /// size cache to -1, then store the value. Setting 0 still marks the field present, so a zero
    /// is written.
    /// </summary>
    public void SetCopyID(int withDraw) {
      hasCopyid = true;
      memoizedSerializedSize = -1;
      copyid_ = withDraw;
    }
    public bool HasResult {
      get { return hasResult; }
    }
    public int Result {
      get { return result_; }
      set { SetResult(value); }
    }
    public void SetResult(int withDrawcount) {
      hasResult = true;
      memoizedSerializedSize = -1;
      result_ = withDrawcount;
    }
    public System.Collections.Generic.IList<global::com.elvitix.mo.message.SDataStruct> SdateinfoList {
        // Callers get a read-only view, so any change must go through AddSData, which also resets
        // the cached size.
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
    public bool HasSdamageinfo {
      get { return hasSdamageinfo; }
    }
    public int Sdamageinfo {
      get { return sdamageinfo_; }
      set { SetLyljlv(value); }
    }
    public void SetLyljlv(int value) {
      hasSdamageinfo = true;
      memoizedSerializedSize = -1;
      sdamageinfo_ = value;
    }
    public bool HasSdamagerxceivedinfo {
      get { return hasSdamagerxceivedinfo; }
    }
    /// <summary>
    /// A second name for field 5. It reads the same storage and writes through SetActivityLV, so it
    /// sets the presence flag too.
    /// </summary>
    public int ComboAwardTotal { get { return Sdamagerxceivedinfo; } set { SetActivityLV(value); } }
    public int Sdamagerxceivedinfo {
      get { return sdamagerxceivedinfo_; }
      set { SetActivityLV(value); }
    }
    public void SetActivityLV(int pointTotal) {
      hasSdamagerxceivedinfo = true;
      memoizedSerializedSize = -1;
      sdamagerxceivedinfo_ = pointTotal;
    }
    public bool HasTotalframe {
      get { return hasTotalframe; }
    }
    public int Totalframe {
      get { return totalframe_; }
      set { SetIsBagLocked(value); }
    }
    public void SetIsBagLocked(int pointOccasionNumber) {
      hasTotalframe = true;
      memoizedSerializedSize = -1;
      totalframe_ = pointOccasionNumber;
    }
    public bool HasLadderinfo {
      get { return hasLadderinfo; }
    }
    public LadderCopyInfo Ladderinfo {
      get { return ladderinfo_; }
      set { SetLadderInfo(value); }
    }
    /// <summary>
    /// Stores the given instance itself rather than a copy.
    /// </summary>
    public void SetLadderInfo(LadderCopyInfo receivedPayTotal) {
      hasLadderinfo = true;
      memoizedSerializedSize = -1;
      ladderinfo_ = receivedPayTotal;
    }
    public bool HasSpacetime {
      get { return hasSpacetime; }
    }
    public int Spacetime {
      get { return spacetime_; }
      set { SetSitcomParam(value); }
    }
    public void SetSitcomParam(int receivedPay) {
      hasSpacetime = true;
      memoizedSerializedSize = -1;
      spacetime_ = receivedPay;
    }
    #endregion

    #region Serialize

    /// <summary>
    /// Returns the cached count when there is one; otherwise it adds up the bytes of each present
    /// field and stores the total. ComputeInt32Size counts a one-byte tag plus the varint, so
    /// Copyid = 150 costs 1 + 2 = 3 bytes. A negative int32 takes 10 varint bytes, so Result = -1
    /// adds 11.
    /// </summary>
    public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasCopyid) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Copyid);
            }
            if (HasResult) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, Result);
            }
            // Each list element costs a tag, a length prefix and its body: a 200-byte SDataStruct
            // adds 1 + 2 + 200 = 203 bytes. An empty list adds nothing.
            foreach (global::com.elvitix.mo.message.SDataStruct element in SdateinfoList) {
                int baSize = element.SerializedSize();
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)baSize) + baSize;
            }
            if (HasSdamageinfo) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, Sdamageinfo);
            }
            if (HasSdamagerxceivedinfo) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, Sdamagerxceivedinfo);
            }
            if (HasTotalframe) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, Totalframe);
            }
            {
                // There is no HasLadderinfo test here, so field 7 is always counted. A never-set
                // ladder whose own size is 0 still adds 1 + 1 + 0 = 2 bytes.
                int baSize = Ladderinfo.SerializedSize();
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(7) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)baSize) + baSize;
            }
            if (HasSpacetime) {
              size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, Spacetime);
            }
            // Kept until a setter or AddSData resets it to -1.
            memoizedSerializedSize = size;
            return size;
    }

    /// <summary>
    /// The field order and presence tests match SerializedSize one for one, so the bytes written
    /// agree with the cached count.
    /// </summary>
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
        int size = SerializedSize();
            if (HasCopyid) {
              output.WriteInt32(1, Copyid);
            }
            if (HasResult) {
              output.WriteInt32(2, Result);
            }
            foreach (global::com.elvitix.mo.message.SDataStruct element in SdateinfoList) {
                // Each element is framed as tag 3 with wire type 2, then its byte length as a
                // varint, then its body. The length must equal what WriteTo then emits, or a
                // reader loses its place in the stream.
                output.WriteTag(3, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
            if (HasSdamageinfo) {
              output.WriteInt32(4, Sdamageinfo);
            }
            if (HasSdamagerxceivedinfo) {
              output.WriteInt32(5, Sdamagerxceivedinfo);
            }
            if (HasTotalframe) {
              output.WriteInt32(6, Totalframe);
            }
            {
                // Written unconditionally, matching the unconditional count in SerializedSize.
                output.WriteTag(7, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) Ladderinfo.SerializedSize());
                Ladderinfo.WriteTo(output);
            }
            if (HasSpacetime) {
              output.WriteInt32(8, Spacetime);
            }
    }

    /// <summary>
    /// Parses into the object passed as the second argument, cast to CSCopyPayoff, and returns that
    /// same object; this instance is not touched. Any other runtime type makes the cast throw. A
    /// scalar that repeats in the stream keeps its last value, and list entries are appended.
    /// </summary>
    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
        CSCopyPayoff parsedMessage = (CSCopyPayoff)extensionRegistry;
        while (true) {
            uint tag = input.ReadTag();
            uint fieldNumber = tag;
            switch (fieldNumber) {
                // ReadTag gives 0 once the input is exhausted, and only this case leaves the loop.
                case 0:
                    return parsedMessage;
                case 8: {
                    parsedMessage.Copyid = input.ReadInt32();
                    break;
                }
                case 16: {
                    parsedMessage.Result = input.ReadInt32();
                    break;
                }
                // 26 is field 3 with wire type 2. A fresh SDataStruct is filled from the
                // length-prefixed bytes and then appended.
                case 26: {
                    com.elvitix.mo.message.SDataStruct subBuilder = new com.elvitix.mo.message.SDataStruct();
                    input.ReadMessage(subBuilder);
                    parsedMessage.AddSData(subBuilder);
                    break;
                }
                case 32: {
                    parsedMessage.Sdamageinfo = input.ReadInt32();
                    break;
                }
                case 40: {
                    parsedMessage.Sdamagerxceivedinfo = input.ReadInt32();
                    break;
                }
                case 48: {
                    parsedMessage.Totalframe = input.ReadInt32();
                    break;
                }
                // A second field 7 in the stream replaces the earlier ladder object rather than
                // merging into it.
                case 58: {
                    com.elvitix.mo.message.LadderCopyInfo subBuilder = new LadderCopyInfo();
                    input.ReadMessage(subBuilder);
                    parsedMessage.Ladderinfo = subBuilder;
                    break;
                }
                case 64: {
                    parsedMessage.Spacetime = input.ReadInt32();
                    break;
                }
                // SkipField consumes any unrecognized tag and its value, so parsing carries on
                // with the next field; the skipped data is not kept.
                default: { input.SkipField(tag); break; }
            }
        }
    }
    /// <summary>
    /// Returns false as soon as a list element, or the ladder when HasLadderinfo is set, reports
    /// itself uninitialized. An empty list with an unset ladder gives true.
    /// </summary>
    public override bool IsInitialized() {
        foreach (com.elvitix.mo.message.SDataStruct element in SdateinfoList) {
          if (!element.IsInitialized()) return false;
        }
        if (HasLadderinfo) {
          if (!Ladderinfo.IsInitialized()) return false;
        }
        return true;
    }
    #endregion
  }
}
