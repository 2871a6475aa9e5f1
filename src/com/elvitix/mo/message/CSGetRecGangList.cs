/*
 * Defines a protocol buffer message with no fields, whose serialization therefore writes nothing.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSGetRecGangList : PacketDistributed {
    
    private int memoizedSerializedSize = -1;
    
    public CSGetRecGangList() {
      }
    
    /// <summary>
    /// The size is always 0. Caching it only saves repeating this trivial computation.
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
    /// Skips each field on the stream until the 0 tag, then returns msg. msg must be a
    /// CSGetRecGangList or the cast throws.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSGetRecGangList result = (CSGetRecGangList) msg;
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
