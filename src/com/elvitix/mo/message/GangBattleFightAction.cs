/*
 * A message pairing two required int32 values, Type as field 1 and Total as field 2, each with its
 * own presence flag. Each setter marks its field present and clears the cached size. It is the
 * element type in CSGangBattleFightEnd's list, which asks each entry for SerializedSize and
 * WriteTo when framing it, and for IsInitialized when checking completeness.
 */
namespace com.elvitix.mo.message
{
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  
  [global::System.Serializable]
  public class GangBattleFightAction : PacketDistributed {    
    #region Constants
    public const int kTypeFieldTag = 1;
    public const int kTotalFieldTag = 2;
    #endregion
    
    #region Fields
    private bool hasType;
    private int type_;
    /// <summary>
    /// Kept apart from total_, so a Total deliberately set to 0 still counts as present and is
    /// encoded.
    /// </summary>
    private bool hasTotal;
    private int total_;
    #endregion
    
    #region Constructors
    public GangBattleFightAction() {}
    #endregion
    
    #region Properties
    
    public bool HasType {
      get { return hasType; }
    }
    public int Type {
      get { return type_; }
      set { SetType(value); }
    }
    public void SetType(int value) {
      hasType = true;
      // Clearing the cache also matters to an enclosing CSGangBattleFightEnd, which reads this
      // size for the entry's length prefix.
      memoizedSerializedSize = -1;
      type_ = value;
    }
    
    public bool HasTotal {
      get { return hasTotal; }
    }
    public int Total {
      get { return total_; }
      set { SetTotal(value); }
    }
    public void SetTotal(int value) {
      hasTotal = true;
      memoizedSerializedSize = -1;
      total_ = value;
    }
    
    #endregion
    
    #region Methods
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasType) {
        // Each present field adds a tag byte plus its varint: Type 1 and Total 100 give 2 + 2 = 4
        // bytes.
        size += pb::CodedOutputStream.ComputeInt32Size(1, Type);
      }
      if (HasTotal) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Total);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasType) {
        output.WriteInt32(1, Type);
      }
      if (HasTotal) {
        output.WriteInt32(2, Total);
      }
    }
    
    /// <summary>
    /// Both flags must be set. An action with only Type fails here and makes an enclosing
    /// CSGangBattleFightEnd incomplete as well.
    /// </summary>
    public override bool IsInitialized() {
      if (!HasType) return false;
      if (!HasTotal) return false;
      return true;
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      GangBattleFightAction thisobject = (GangBattleFightAction)extensionRegistry;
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
          case 8: {
            thisobject.Type = input.ReadInt32();
            break;
          }
          // Tag 16 is field 2 as a varint, from 2 << 3 | 0. Fields may arrive in either order,
          // since each tag is matched on its own.
          case 16: {
            thisobject.Total = input.ReadInt32();
            break;
          }
        }
      }
    }
    #endregion
    
  }
}
