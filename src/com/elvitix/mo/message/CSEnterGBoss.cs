/*
 * Defines a protocol buffer message with no fields, so its serialized form is empty.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSEnterGBoss : PacketDistributed {
    
    private int memoizedSerializedSize = -1;
    
    public CSEnterGBoss() {
      }
    
    /// <summary>
    /// The size is always 0. The cache only saves recomputing that constant.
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
    /// Reads and discards every field until tag 0 ends the input, then returns msg. msg must be a
    /// CSEnterGBoss or the cast throws.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSEnterGBoss result = (CSEnterGBoss) msg;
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
