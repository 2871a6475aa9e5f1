/*
 * Defines a field-less protocol buffer message whose wire form is empty.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSGetGang : PacketDistributed {
    
    private int memoizedSerializedSize = -1;
    
    public CSGetGang() {
      }
    
    /// <summary>
    /// The size is constantly 0, and it is cached in the same way as for messages with fields.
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
    /// Reads through the input, skipping each field, stops at tag 0 and returns msg, which must be
    /// a CSGetGang or the cast throws.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSGetGang result = (CSGetGang) msg;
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
