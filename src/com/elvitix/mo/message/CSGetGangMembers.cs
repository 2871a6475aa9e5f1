/*
 * Defines a protocol buffer message with no fields, so writing it produces no bytes at all.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class CSGetGangMembers : PacketDistributed {
    
    private int memoizedSerializedSize = -1;
    
    public CSGetGangMembers() {
      }
    
    /// <summary>
    /// Always computes 0 and caches it, since no field can change the size.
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
    /// Any field on the wire is skipped until tag 0, after which msg is returned. msg must be a
    /// CSGetGangMembers or the cast throws.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSGetGangMembers result = (CSGetGangMembers) msg;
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
