/*
 * Holds an int result code (field 1) and one GangDetail sub-message (field 2), and converts them
 * to and from protocol buffer wire format. The setters mark presence and reset the cached size.
 * SerializedSize recomputes it, and WriteTo fills it before writing. Field 2 is always counted and
 * written, because gangInfo_ starts as an empty GangDetail. IsInitialized, unlike some sibling
 * messages, does not require the result code; it checks only GangDetail, and only when that was
 * set.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGetGang :
      PacketDistributed {
    #region Constructors
    #endregion
    #region Fields
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
 
    public const int GangInfoFieldNumber = 2;
    private bool hasGangInfo;
    /// <summary>
    /// Default empty instance; GangInfo returns it until SetGangInfo assigns another.
    /// </summary>
    private global::com.elvitix.mo.message.GangDetail gangInfo_ = new global::com.elvitix.mo.message.GangDetail();
 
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
 
    public bool HasGangInfo {
      get { return hasGangInfo; }
    }
    /// <summary>
    /// Read-write alias of GangInfo.
    /// </summary>
    public global::com.elvitix.mo.message.GangDetail gang { get { return GangInfo; } set { GangInfo = value; } }
    public global::com.elvitix.mo.message.GangDetail GangInfo {
      get { return gangInfo_; }
      set {
        SetGangInfo(value);
      }
    }
    /// <summary>
    /// Takes the reference itself; later changes made through it are not seen by this message's
    /// size cache.
    /// </summary>
    public void SetGangInfo(global::com.elvitix.mo.message.GangDetail value) {
      hasGangInfo = true;
      SerializedSizeCache = -1;
      gangInfo_ = value;
    }
 
    #endregion
    #region Methods
    /// <summary>
    /// -1 means not computed. A field change resets it.
    /// </summary>
    int SerializedSizeCache = -1;
    public override int SerializedSize() {
      int size = SerializedSizeCache;
			if (size != -1) {
        return size;
      }

      size = 0;
      if (HasRetCode) {
        // A set code of 5 adds 2 bytes: one tag byte and one varint byte.
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // Counted without a presence check, so the tag, the length prefix and the body of even an
      // empty GangDetail are always included.
      size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) GangInfo.SerializedSize()) + GangInfo.SerializedSize();
      SerializedSizeCache = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      // Fills the size cache before writing.
      int size = this.SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Always written, matching SerializedSize.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) GangInfo.SerializedSize());
      GangInfo.WriteTo(output);
    }
 
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed packet) {
      // Decodes into the supplied packet, which must be an SCGetGang.
      SCGetGang ret = (SCGetGang) packet;
      global::com.elvitix.mo.message.GangDetail subBuilder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          // Tag 8: field 1 as a varint; the last one read wins.
          case 8: {
            ret.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18: field 2, length-delimited; replaces any earlier GangDetail.
          case 18: {
            subBuilder = new global::com.elvitix.mo.message.GangDetail();
            input.ReadMessage(subBuilder);
            ret.GangInfo = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      // An unset result code does not fail this check.
      if (HasGangInfo) {
        if (!GangInfo.IsInitialized()) {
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
