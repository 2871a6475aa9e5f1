/*
 * A message without fields: its size is 0, it always counts as complete, and MergeFrom consumes
 * its input without storing anything.
 */
namespace com.elvitix.mo.message
{
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  
  [global::System.Serializable]
  public class CSGangBattleFight : PacketDistributed {    
    #region Constructors
    public CSGangBattleFight() {}
    #endregion
    
    #region Methods
    
    /// <summary>
    /// Starts at -1 as the "not computed" marker. The first SerializedSize call replaces it with 0,
    /// and nothing resets it afterwards.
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
    /// Loops until ReadTag returns 0 at the end of input. Because no case matches a field, each tag
    /// goes to SkipField, and extensionRegistry, cast to this type, is returned as given.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGangBattleFight thisobject = (CSGangBattleFight)extensionRegistry;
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
