/*
 * Defines a protocol buffer message without fields, so its encoding has zero bytes.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSGetBeast : PacketDistributed {
    
    private int memoizedSerializedSize = -1;
    
    public CSGetBeast() {
      }
    
    /// <summary>
    /// The result is always 0, and the cache merely stores that constant after the first call.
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
    /// Skips any field found in the input until tag 0, then returns msg, which must be a CSGetBeast
    /// or the cast throws.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSGetBeast result = (CSGetBeast) msg;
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
