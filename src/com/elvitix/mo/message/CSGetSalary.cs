/*
 * Defines a protocol buffer message with no fields, so it encodes to zero bytes.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSGetSalary : PacketDistributed {
    
    private int memoizedSerializedSize = -1;
    
    public CSGetSalary() {
      }
    
    /// <summary>
    /// Computes 0 on every call and stores it in the memo field.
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
    /// Reads and skips all incoming fields until tag 0, then returns msg, which must be a
    /// CSGetSalary or the cast throws.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSGetSalary result = (CSGetSalary) msg;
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
