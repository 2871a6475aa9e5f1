/*
 * Defines a protocol buffer message that has no fields and serializes to an empty byte sequence.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSGetGBoss : PacketDistributed {
    
    private int memoizedSerializedSize = -1;
    
    public CSGetGBoss() {
      }
    
    /// <summary>
    /// Always yields 0. The memo field only avoids recomputing the constant.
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
    /// Discards every tag up to the terminating 0 and returns msg. Passing an instance of another
    /// type makes the cast throw.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSGetGBoss result = (CSGetGBoss) msg;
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
