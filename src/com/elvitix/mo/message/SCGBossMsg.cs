/*
 * Wraps a single GBMsgInfo message as field 1 and serializes it with protocol buffers. msg_ starts
 * as a new GBMsgInfo and is always sized and written as a length-delimited field; SetMsg only
 * flags presence and clears the cached size.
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
  public class SCGBossMsg : PacketDistributed {
    #region Constructors
    public SCGBossMsg() { }
    #endregion
    #region Properties
    public bool HasMsg {
      get { return hasMsg; }
    }
    /// <summary>
    /// Alias for Msg that assigns through SetMsg.
    /// </summary>
    public com.elvitix.mo.message.GBMsgInfo sMsg { get { return Msg; } set { Msg = value; } }
    public com.elvitix.mo.message.GBMsgInfo Msg {
      get { return msg_; }
      set { SetMsg(value); }
    }
    public void SetMsg(com.elvitix.mo.message.GBMsgInfo value) {
      hasMsg = true;
      memoizedSerializedSize = -1;
      msg_ = value;
    }

    #endregion
    #region Methods
    public override int SerializedSize() {
      int serialized_size = memoizedSerializedSize;
      if (serialized_size != -1) return serialized_size;

      serialized_size = 0;
      {
        int serialized_size_msg = msg_.SerializedSize();
        // Framing adds a tag byte and a varint length. A 130-byte GBMsgInfo needs two length
        // bytes, giving 1 + 2 + 130 = 133.
        serialized_size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serialized_size_msg) + serialized_size_msg;
      }
      memoizedSerializedSize = serialized_size;
      return serialized_size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int dummy = SerializedSize();
      // Written with no hasMsg check, so even an unset message produces field 1 containing the
      // default instance's bytes.
      output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)msg_.SerializedSize());
      msg_.WriteTo(output);
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
      com.elvitix.mo.message.SCGBossMsg result = (com.elvitix.mo.message.SCGBossMsg) builder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          // 10 is field 1 with length-delimited wire type; the decoded GBMsgInfo replaces msg_
          // wholesale.
          case 10: {
            global::com.elvitix.mo.message.GBMsgInfo subBuilder = new global::com.elvitix.mo.message.GBMsgInfo();
            input.ReadMessage(subBuilder);
            result.Msg = subBuilder;
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // Nested validation runs only for an assigned message; no field is required here.
      if (hasMsg) {
        if (!Msg.IsInitialized()) return false;
      }
      return true;
    }
    #endregion
    #region Fields
    public const int MSG_FIELD_NUMBER = 1;
    private bool hasMsg;
    private com.elvitix.mo.message.GBMsgInfo msg_ = new com.elvitix.mo.message.GBMsgInfo();
    private int memoizedSerializedSize = -1;
    #endregion

  }
  
}
