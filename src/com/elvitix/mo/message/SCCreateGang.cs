/*
 * Holds a reply with an int32 RetCode (field 1), a GangDetail message (field 2), a repeated
 * AttStruct list (field 3) and a string RetMsg (field 4), and moves it to and from the protocol
 * buffer wire format. Setters and AddAtts flag the field as present and drop the cached size,
 * which SerializedSize recomputes on demand. GangInfo differs from the other fields: it starts as
 * an empty GangDetail and is sized and written whether or not it was ever set. MergeFrom decodes
 * into a caller-supplied instance, and IsInitialized checks only nested messages.
 */
using com;
using com.elvitix;
using com.elvitix.mo;
using com.elvitix.mo.message;
using pbc = global::Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  [global::System.Serializable]
  public class SCCreateGang : PacketDistributed {
    #region Constructors
    public SCCreateGang() { }
    #endregion
    #region Properties
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Alias for RetCode; it assigns through SetRetCode and so also sets presence.
    /// </summary>
    public int err_code { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    public bool HasGangInfo {
      get { return hasGangInfo; }
    }
    /// <summary>
    /// Alias for GangInfo; assigning through it marks GangInfo present and clears the cached size.
    /// </summary>
    public com.elvitix.mo.message.GangDetail gang_name { get { return GangInfo; } set { GangInfo = value; } }
    public com.elvitix.mo.message.GangDetail GangInfo {
      get { return gangInfo_; }
      set { SetGangInfo(value); }
    }
    public void SetGangInfo(com.elvitix.mo.message.GangDetail value) {
      hasGangInfo = true;
      memoizedSerializedSize = -1;
      gangInfo_ = value;
    }

    public scg::IList<com.elvitix.mo.message.AttStruct> Atts {
      // Returns a read-only wrapper; AddAtts is the only way to append, and it resets the cached
      // size.
      get { return pbc::Lists.AsReadOnly(atts_); }
    }
    public int AttsCount {
      get { return atts_.Count; }
    }
    public com.elvitix.mo.message.AttStruct GetAtts(int index) {
      return atts_[index];
    }
    public void AddAtts(com.elvitix.mo.message.AttStruct value) {
      atts_.Add(value);
      memoizedSerializedSize = -1;
    }

    public bool HasRetMsg {
      get { return hasRetMsg; }
    }
    /// <summary>
    /// Alias for RetMsg, routed through the same setter.
    /// </summary>
    public string cold_time { get { return RetMsg; } set { RetMsg = value; } }
    public string RetMsg {
      get { return retMsg_; }
      set { SetRetMsg(value); }
    }
    public void SetRetMsg(string value) {
      hasRetMsg = true;
      memoizedSerializedSize = -1;
      retMsg_ = value;
    }

    #endregion
    #region Methods
    public override int SerializedSize() {
      int serialized_size = memoizedSerializedSize;
      if (serialized_size != -1) return serialized_size;

      serialized_size = 0;
      if (hasRetCode) {
        serialized_size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // There is no hasGangInfo check here, so an unset GangInfo still adds its tag, its length
        // prefix and the default instance's size.
        int serialized_size_gangInfo = gangInfo_.SerializedSize();
        serialized_size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serialized_size_gangInfo) + serialized_size_gangInfo;
      }
      foreach (com.elvitix.mo.message.AttStruct element in Atts) {
        int serialized_element_size = element.SerializedSize();
        serialized_size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serialized_element_size) + serialized_element_size;
      }
      if (HasRetMsg) {
        serialized_size += pb::CodedOutputStream.ComputeStringSize(4, RetMsg);
      }
      memoizedSerializedSize = serialized_size;
      return serialized_size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int dummy = SerializedSize();
      if (hasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Written unconditionally, matching the size computed above. Making this conditional without
      // the same change in SerializedSize would leave the cached size out of step with the bytes
      // written.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)gangInfo_.SerializedSize());
      gangInfo_.WriteTo(output);
      foreach (com.elvitix.mo.message.AttStruct element in Atts) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint)element.SerializedSize());
        element.WriteTo(output);
      }
      if (HasRetMsg) {
        output.WriteString(4, RetMsg);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
      com.elvitix.mo.message.SCCreateGang result = (com.elvitix.mo.message.SCCreateGang) builder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // Unrecognised tags have their payload skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            global::com.elvitix.mo.message.GangDetail subBuilder = new global::com.elvitix.mo.message.GangDetail();
            input.ReadMessage(subBuilder);
            // The decoded GangDetail replaces any earlier one rather than merging into it, so when
            // field 2 appears twice only the last one is kept.
            result.GangInfo = subBuilder;
            break;
          }
          case 26: {
            global::com.elvitix.mo.message.AttStruct subBuilder = new global::com.elvitix.mo.message.AttStruct();
            input.ReadMessage(subBuilder);
            // AttStruct entries are appended, so merging into a non-empty instance extends Atts.
            result.AddAtts(subBuilder);
            break;
          }
          // 34 is field 4 with length-delimited wire type: (4 << 3) | 2.
          case 34: {
            result.RetMsg = input.ReadString();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // GangInfo is validated only when it was set, even though it is always serialized; no scalar
      // field here is required.
      if (hasGangInfo) {
        if (!GangInfo.IsInitialized()) return false;
      }
      foreach (com.elvitix.mo.message.AttStruct element in Atts) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
    #endregion
    #region Fields
    public const int RETCODE_FIELD_NUMBER = 1;
    private bool hasRetCode;
    private int retCode_;
    public const int GANGINFO_FIELD_NUMBER = 2;
    private bool hasGangInfo;
    private com.elvitix.mo.message.GangDetail gangInfo_ = new com.elvitix.mo.message.GangDetail();
    public const int ATTS_FIELD_NUMBER = 3;
    private pbc::PopsicleList<com.elvitix.mo.message.AttStruct> atts_ = new pbc::PopsicleList<com.elvitix.mo.message.AttStruct>();
    public const int RETMSG_FIELD_NUMBER = 4;
    private bool hasRetMsg;
    private string retMsg_ = "";
    private int memoizedSerializedSize = -1;
    #endregion

  }
  
}
