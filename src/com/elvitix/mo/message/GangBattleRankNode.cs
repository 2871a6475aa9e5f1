/*
 * Represents one ranked entry with a name string (field 1), a rank (field 2) and a hit count
 * (field 3) in the protocol buffer wire format. Values enter through setters that mark presence
 * and reset the cached size. SerializedSize and WriteTo then walk the present fields in the same
 * order, so the computed length matches the written bytes. MergeFrom reads tags until tag 0, and
 * IsInitialized needs all three fields.
 */
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class GangBattleRankNode : PacketDistributed {
    #region Properties
    public const int NameFieldNumber = 1;
    public const int RankFieldNumber = 2;
    public const int HitFieldNumber = 3;
    
    private bool hasName;
    /// <summary>
    /// Empty by default, so NAME reads as "" rather than null until a value is set or decoded.
    /// </summary>
    private string name_ = string.Empty;
    public bool hasNAME {
      get { return hasName; }
    }
    public string NAME {
      get { return name_; }
      set { SetName(value); }
    }
    public void SetName(string value) {
      hasName = true;
      serializedSize = -1;
      name_ = value;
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
    
    private bool hasHit;
    private int hit_;
    public bool hasHIT {
      get { return hasHit; }
    }
    public int HIT {
      get { return hit_; }
      set { SetHit(value); }
    }
    public void SetHit(int value) {
      hasHit = true;
      serializedSize = -1;
      hit_ = value;
    }
    
    /// <summary>
    /// Cached after the first call; setting a value resets it.
    /// </summary>
    private int serializedSize = -1;
    public override int SerializedSize() {
      int size = serializedSize;
      if (size != -1) return size;
      
      size = 0;
      // Only present fields add to the total: NAME "Ace" and RANK 1, with HIT unset, give (1 + 1 +
      // 3) + (1 + 1) = 7 bytes.
      if (hasNAME) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, NAME);
      }
      if (hasRANK) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, RANK);
      }
      if (hasHIT) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, HIT);
      }
      serializedSize = size;
      return size;
    }
    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (hasNAME) {
        output.WriteString(1, NAME);
      }
      if (hasRANK) {
        output.WriteInt32(2, RANK);
      }
      if (hasHIT) {
        output.WriteInt32(3, HIT);
      }
    }
    
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed target) {
      GangBattleRankNode message = (GangBattleRankNode)target;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          // Tag 10 is field 1 as length-delimited (1 << 3 | 2); the string is read whole and
          // replaces any earlier name.
          case 10: {
            message.NAME = input.ReadString();
            break;
          }
          case 16: {
            message.RANK = input.ReadInt32();
            break;
          }
          case 24: {
            message.HIT = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    /// <summary>
    /// A node decoded from input that lacked any of the three tags reports false here, even though
    /// MergeFrom accepted that input.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasName) return false;
      if (!hasRank) return false;
      if (!hasHit) return false;
      return true;
    }
    #endregion
    
  }
}
