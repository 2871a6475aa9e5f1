/*
 * A field-less message whose encoding is empty. It passes IsInitialized unconditionally and
 * ignores any fields found while decoding.
 */
namespace com.elvitix.mo.message
{
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  
  [global::System.Serializable]
  public class CSGangBattleDestroyBefore : PacketDistributed {    
    #region Constructors
    public CSGangBattleDestroyBefore() {}
    #endregion
    
    #region Methods
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      // A cached 0 returns here. Otherwise the count starts and stays at 0, because there are no
      // fields to add.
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
    /// The object to fill arrives through extensionRegistry and is cast to this type. Every tag
    /// other than 0 is passed to SkipField, so the returned object is unchanged by its input.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGangBattleDestroyBefore thisobject = (CSGangBattleDestroyBefore)extensionRegistry;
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
