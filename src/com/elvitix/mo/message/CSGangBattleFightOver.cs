/*
 * A message carrying one required int32, Fightindex, as field 1. SetFightindex, reached through
 * the property setter, stores the value, raises the presence flag and clears the cached size.
 * Encoding includes the field only when flagged, and MergeFrom restores it from tag 8.
 */
namespace com.elvitix.mo.message
{
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  
  [global::System.Serializable]
  public class CSGangBattleFightOver : PacketDistributed {    
    #region Constants
    public const int kFightIndexFieldTag = 1;
    #endregion
    
    #region Fields
    /// <summary>
    /// Separates an unset index from one set to 0; both read as 0 through Fightindex.
    /// </summary>
    private bool hasFightindex;
    private int fightindex_;
    #endregion
    
    #region Constructors
    public CSGangBattleFightOver() {}
    #endregion
    
    #region Properties
    
    public bool HasFightindex {
      get { return hasFightindex; }
    }
    public int Fightindex {
      get { return fightindex_; }
      set { SetFightindex(value); }
    }
    public void SetFightindex(int value) {
      hasFightindex = true;
      // Without this reset, SerializedSize would go on returning a length computed for the
      // previous value.
      memoizedSerializedSize = -1;
      fightindex_ = value;
    }
    
    #endregion
    
    #region Methods
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasFightindex) {
        // Tag byte plus varint: index 0 or 1 costs 2 bytes, 128 costs 3, and any negative index
        // costs 11.
        size += pb::CodedOutputStream.ComputeInt32Size(1, Fightindex);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasFightindex) {
        output.WriteInt32(1, Fightindex);
      }
    }
    
    public override bool IsInitialized() {
      // The single field is required, so a freshly constructed instance is incomplete until
      // Fightindex is assigned.
      if (!HasFightindex) return false;
      return true;
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGangBattleFightOver thisobject = (CSGangBattleFightOver)extensionRegistry;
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
          // Tag 8 is field 1 as a varint. Assigning through the property sets the presence flag as
          // well.
          case 8: {
            thisobject.Fightindex = input.ReadInt32();
            break;
          }
        }
      }
    }
    #endregion
    
  }
}
