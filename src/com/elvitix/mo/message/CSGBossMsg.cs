/*
 * Wraps one embedded GBMsgInfo message as field 1. SerializedSize and WriteTo always include that
 * field, framed as a tag, a varint length and the nested bytes, whether or not HasMsg is set,
 * because msg_ starts as an empty GBMsgInfo. MergeFrom reads each nested occurrence into a fresh
 * GBMsgInfo and assigns it through the setter.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSGBossMsg : PacketDistributed {
    
    public const int MsgFieldNumber = 1;
    private bool hasMsg;
    private GBMsgInfo msg_ = new GBMsgInfo();
    private int memoizedSerializedSize = -1;
    
    public CSGBossMsg() {
      }
    
    public bool HasMsg {
      get { return hasMsg; }
    }
    /// <summary>
    /// m_info forwards to Msg, so assigning it sets the presence flag too.
    /// </summary>
    public GBMsgInfo m_info { get { return Msg; } set { Msg = value; } }
    public GBMsgInfo Msg {
      get { return msg_; }
      set { SetMsg(value); }
    }
    public void SetMsg(GBMsgInfo value) {
      hasMsg = true;
      memoizedSerializedSize = -1;
      msg_ = value;
    }
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      int subsize = Msg.SerializedSize();
      // Example: a nested size of 5 adds 1 tag byte + 1 length byte + 5 = 7. A nested size of 0
      // still costs 2 bytes.
      size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) subsize) + subsize;
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      // The length prefix must equal what Msg.WriteTo writes next, because a reader uses it to
      // find where the nested message ends.
      output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Msg.SerializedSize());
      Msg.WriteTo(output);
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSGBossMsg result = (CSGBossMsg) msg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          case 10: {
            // Each occurrence gets a new instance, so a second field 1 replaces the first rather
            // than merging into it.
            GBMsgInfo _message_ = new GBMsgInfo();
            input.ReadMessage(_message_);
            result.Msg = _message_;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Fails only when a Msg that was explicitly set reports itself uninitialized. The default Msg
    /// is not checked.
    /// </summary>
    public override bool IsInitialized() {
      if (HasMsg) {
        if (!Msg.IsInitialized()) return false;
      }
      return true;
    }
  }
  #endregion
}
