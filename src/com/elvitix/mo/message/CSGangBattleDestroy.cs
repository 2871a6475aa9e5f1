/*
 * A message with no fields: it encodes to zero bytes and is always complete, and decoding skips
 * every field it meets.
 */
namespace com.elvitix.mo.message
{
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  
  [global::System.Serializable]
  public class CSGangBattleDestroy : PacketDistributed {    
    #region Constructors
    public CSGangBattleDestroy() {}
    #endregion
    
    #region Methods
    
    /// <summary>
    /// Cached encoded size, where -1 means not yet computed. With nothing to count, the computed
    /// value is 0.
    /// </summary>
    private int memoizedSerializedSize = -1;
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
    
    public override bool IsInitialized() {
      return true;
    }
    
    /// <summary>
    /// Reads tags until ReadTag gives 0 at the end of input, discarding each one. extensionRegistry
    /// is cast to this type, so passing any other type throws InvalidCastException, and the cast
    /// object is returned.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGangBattleDestroy thisobject = (CSGangBattleDestroy)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return thisobject;
          }
          default: {
            input.SkipField(tag);
            break;
          }
        }
      }
    }
    #endregion
    
  }
}
