/*
 * Defines a protocol buffer message with no fields, so it serializes to zero bytes.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSEnterSuc : PacketDistributed {
    
    private int memoizedSerializedSize = -1;
    
    public CSEnterSuc() {
      }
    
    /// <summary>
    /// The computed size is always 0. It is cached like the sizes of messages that have fields.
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
    /// Consumes and skips any fields present until tag 0, then returns msg. msg must be a
    /// CSEnterSuc or the cast throws.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSEnterSuc result = (CSEnterSuc) msg;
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
