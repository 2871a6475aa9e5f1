/*
 * Defines a protocol buffer message with no fields, so its encoded form contains no bytes.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSGetRaiseRecords : PacketDistributed {
    
    private int memoizedSerializedSize = -1;
    
    public CSGetRaiseRecords() {
      }
    
    /// <summary>
    /// Always produces 0, which is cached after the first call like any other computed size.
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
    /// Every field encountered is skipped until tag 0, and msg is then returned. It must be a
    /// CSGetRaiseRecords or the cast throws.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSGetRaiseRecords result = (CSGetRaiseRecords) msg;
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
