using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  /// <summary>
  /// Guild boss sign-up request with no fields, so its serialized size is always 0.
  /// </summary>
  [global::System.Serializable]
  public class CSGBossSignUp : PacketDistributed {
    
    private int memoizedSerializedSize = -1;
    
    public CSGBossSignUp() {
      }
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      // Writes no bytes. Calling it only caches a size of 0.
      int size = SerializedSize();
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed msg) {
      CSGBossSignUp result = (CSGBossSignUp) msg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          // Decoding ends at tag 0, the end of the input.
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
