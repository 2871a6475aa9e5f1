/*
 * Defines a protocol buffer message without any fields, so its serialized length is zero.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSGetGraveInfo : PacketDistributed {
    
    private int memoizedSerializedSize = -1;
    
    public CSGetGraveInfo() {
      }
    
    /// <summary>
    /// Returns 0 every time. The memo field just stores that constant once it is computed.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
    }
    
    /// <summary>
    /// Skips every field read from the input until tag 0 signals the end, then returns msg. A msg
    /// that is not a CSGetGraveInfo makes the cast throw.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSGetGraveInfo result = (CSGetGraveInfo) msg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      return true;
    }
  }
  #endregion
}
