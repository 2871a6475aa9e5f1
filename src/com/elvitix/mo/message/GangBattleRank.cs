/*
 * Holds a gang's ranking row as four int32 protocol buffer fields: gang ID, point, contribution
 * and rank, numbered 1 to 4. Setters record presence and drop the cached size. SerializedSize
 * recomputes that size from the present fields, and WriteTo calls it before emitting those fields
 * in field order. MergeFrom decodes varint tags 8, 16, 24 and 32 through those setters until it
 * meets tag 0, and IsInitialized demands all four fields.
 */
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class GangBattleRank : PacketDistributed {
    #region Properties
    /// <summary>
    /// Wire field numbers; POINT names field 2 even though it lacks the FieldNumber suffix the
    /// others carry.
    /// </summary>
    public const int GangidFieldNumber = 1;
    public const int POINT = 2;
    public const int ContributionFieldNumber = 3;
    public const int RankFieldNumber = 4;
    
    private bool hasGangid;
    private int gangid_;
    public bool hasGANGID {
      get { return hasGangid; }
    }
    public int GANGID {
      get { return gangid_; }
      set { SetGangid(value); }
    }
    /// <summary>
    /// Every setter here follows the same pattern: set the flag, invalidate the cache, then store.
    /// Setting a value equal to the current one still clears the cache.
    /// </summary>
    public void SetGangid(int value) {
      hasGangid = true;
      serializedSize = -1;
      gangid_ = value;
    }
    
    private bool hasPoint;
    private int point_;
    public bool haspoint {
      get { return hasPoint; }
    }
    public int point {
      get { return point_; }
      set { SetPoint(value); }
    }
    public void SetPoint(int value) {
      hasPoint = true;
      serializedSize = -1;
      point_ = value;
    }
    
    private bool hasContribution;
    private int contribution_;
    public bool hasCONTRIBUTION {
      get { return hasContribution; }
    }
    public int CONTRIBUTION {
      get { return contribution_; }
      set { SetContribution(value); }
    }
    public void SetContribution(int value) {
      hasContribution = true;
      serializedSize = -1;
      contribution_ = value;
    }
    
    private bool hasRank;
    private int rank_;
    public bool hasRANK {
      get { return hasRank; }
    }
    public int RANK {
      get { return rank_; }
      set { SetRank(value); }
    }
    public void SetRank(int value) {
      hasRank = true;
      serializedSize = -1;
      rank_ = value;
    }
    
    private int serializedSize = -1;
    public override int SerializedSize() {
      int size = serializedSize;
      if (size != -1) return size;
      
      size = 0;
      // With GANGID 12, point 0, contribution 150 and rank 3, the total is 2 + 2 + 3 + 2 = 9
      // bytes, one tag byte per field plus 1, 1, 2 and 1 varint bytes. A point of 0 still costs 2
      // bytes, because presence rather than value decides inclusion.
      if (hasGANGID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, GANGID);
      }
      if (haspoint) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, point);
      }
      if (hasCONTRIBUTION) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, CONTRIBUTION);
      }
      if (hasRANK) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, RANK);
      }
      serializedSize = size;
      return size;
    }
    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (hasGANGID) {
        output.WriteInt32(1, GANGID);
      }
      if (haspoint) {
        output.WriteInt32(2, point);
      }
      if (hasCONTRIBUTION) {
        output.WriteInt32(3, CONTRIBUTION);
      }
      if (hasRANK) {
        output.WriteInt32(4, RANK);
      }
    }
    
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed target) {
      // The cast throws InvalidCastException when target is another message type; decoding writes
      // into target, not into this instance.
      GangBattleRank message = (GangBattleRank)target;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          case 8: {
            message.GANGID = input.ReadInt32();
            break;
          }
          case 16: {
            message.point = input.ReadInt32();
            break;
          }
          case 24: {
            message.CONTRIBUTION = input.ReadInt32();
            break;
          }
          case 32: {
            message.RANK = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    /// <summary>
    /// Each check reads a backing flag directly, one per field, so a row decoded without any one of
    /// the four tags fails.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasGangid) return false;
      if (!hasPoint) return false;
      if (!hasContribution) return false;
      if (!hasRank) return false;
      return true;
    }
    #endregion
    
  }
}
