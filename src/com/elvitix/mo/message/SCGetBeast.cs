/*
 * Holds an int result code (field 1) and a single BeastInfo sub-message (field 2) and converts
 * them to and from protocol buffer wire format. The setters raise presence flags and clear the
 * cached size. SerializedSize recomputes the size, and WriteTo fills that cache before writing.
 * Field 2 is counted and written whether or not it was set, because beastInfo_ starts as a new
 * empty BeastInfo. HasBeastInfo only matters to IsInitialized, which also demands a result code.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGetBeast :
      PacketDistributed {
    #region Constructors
    #endregion
    #region Fields
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
 
    public const int BeastInfoFieldNumber = 2;
    private bool hasBeastInfo;
    /// <summary>
    /// Default empty instance; the getter returns it until SetBeastInfo replaces it.
    /// </summary>
    private global::com.elvitix.mo.message.BeastInfo beastInfo_ = new global::com.elvitix.mo.message.BeastInfo();
 
    #endregion
    #region Properties
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Read-write alias of RetCode.
    /// </summary>
    public int err_code { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set {
        SetRetCode(value);
      }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      SerializedSizeCache = -1;
      retCode_ = value;
    }
 
    public bool HasBeastInfo {
      get { return hasBeastInfo; }
    }
    /// <summary>
    /// Read-write alias of BeastInfo.
    /// </summary>
    public global::com.elvitix.mo.message.BeastInfo machine_beast { get { return BeastInfo; } set { BeastInfo = value; } }
    public global::com.elvitix.mo.message.BeastInfo BeastInfo {
      get { return beastInfo_; }
      set {
        SetBeastInfo(value);
      }
    }
    /// <summary>
    /// Keeps the reference it is given rather than copying fields into the existing instance.
    /// </summary>
    public void SetBeastInfo(global::com.elvitix.mo.message.BeastInfo value) {
      hasBeastInfo = true;
      SerializedSizeCache = -1;
      beastInfo_ = value;
    }
 
    #endregion
    #region Methods
    /// <summary>
    /// -1 means not computed. The setters invalidate the cache.
    /// </summary>
    int SerializedSizeCache = -1;
    public override int SerializedSize() {
      int size = SerializedSizeCache;
			if (size != -1) {
        return size;
      }

      size = 0;
      if (HasRetCode) {
        // A set code of 5 costs 2 bytes here (tag plus one varint byte).
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // Field 2 has no presence check, so even an untouched message pays the tag, the length
      // prefix and the empty sub-message body. BeastInfo.SerializedSize is called twice, once for
      // the prefix and once for the body.
      size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) BeastInfo.SerializedSize()) + BeastInfo.SerializedSize();
      SerializedSizeCache = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      // Fills the size cache before writing.
      int size = this.SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Written unconditionally, matching the unconditional term in SerializedSize.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) BeastInfo.SerializedSize());
      BeastInfo.WriteTo(output);
    }
 
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed packet) {
      // The packet must be an SCGetBeast; decoded values are stored into it, not into this
      // instance.
      SCGetBeast ret = (SCGetBeast) packet;
      global::com.elvitix.mo.message.BeastInfo subBuilder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          // Tag 8: field 1 as a varint; the last occurrence wins.
          case 8: {
            ret.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18: field 2, length-delimited. A later occurrence replaces the earlier sub-message
          // rather than merging into it.
          case 18: {
            subBuilder = new global::com.elvitix.mo.message.BeastInfo();
            input.ReadMessage(subBuilder);
            ret.BeastInfo = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      // A missing result code fails. BeastInfo is checked only when it was set explicitly.
      if (!HasRetCode) return false;
      if (HasBeastInfo) {
        if (!BeastInfo.IsInitialized()) {
          return false;
        }
      }
      return true;
    }
    #region MessageStreaming

    #endregion
    #endregion
  }
  #endregion
  
}
