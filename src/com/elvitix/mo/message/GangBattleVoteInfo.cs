/*
 * Encodes a city vote record: a city ID, a count and a leader-voting value as protocol buffer
 * fields 1 to 3, plus a fourth int32 field held in iOurGangId. The city and count fields each have
 * two alias properties that forward to the main setters. The fourth field keeps its own presence
 * flag and is written directly into its backing fields, so MergeFrom clears the size cache itself
 * before decoding. IsInitialized requires only the city ID and the count.
 */
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class GangBattleVoteInfo : PacketDistributed {
    #region Properties
    public const int CityidFieldNumber = 1;
    public const int CountFieldNumber = 2;
    public const int LeadervotingFieldNumber = 3;
    
    private bool hasCityid;
    private int cityid_;
    public bool hasCITYID {
      get { return hasCityid; }
    }
    /// <summary>
    /// Both aliases route through CITYID, so they share its single presence flag and cache reset.
    /// </summary>
    public int cityid { get { return CITYID; } set { CITYID = value; } }
    public int iCityId { get { return CITYID; } set { CITYID = value; } }
    public int CITYID {
      get { return cityid_; }
      set { SetCityid(value); }
    }
    public void SetCityid(int value) {
      hasCityid = true;
      serializedSize = -1;
      cityid_ = value;
    }
    
    private bool hasCount;
    private int count_;
    public bool hasCOUNT {
      get { return hasCount; }
    }
    public int vote { get { return COUNT; } set { COUNT = value; } }
    public int iCount { get { return COUNT; } set { COUNT = value; } }
    public int COUNT {
      get { return count_; }
      set { SetCount(value); }
    }
    public void SetCount(int value) {
      hasCount = true;
      serializedSize = -1;
      count_ = value;
    }
    
    private bool hasLeadervoting;
    private int leadervoting_;
    public bool hasLEADERVOTING {
      get { return hasLeadervoting; }
    }
    /// <summary>
    /// LEADERVOTING is optional: IsInitialized ignores it, and it is written only after being set
    /// or decoded.
    /// </summary>
    public int LEADERVOTING {
      get { return leadervoting_; }
      set { SetLeadervoting(value); }
    }
    public void SetLeadervoting(int value) {
      hasLeadervoting = true;
      serializedSize = -1;
      leadervoting_ = value;
    }
    
    /// <summary>
    /// -1 is the sentinel for "not computed", which each setter restores.
    /// </summary>
    private int serializedSize = -1;
    private bool hasIOurGangId_;
    private int iOurGangId_;
    /// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
    public int iOurGangId { get { return iOurGangId_; } set { hasIOurGangId_ = true; iOurGangId_ = value; serializedSize = -1; } }
    public override int SerializedSize() {
      int size = serializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (hasCITYID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, CITYID);
      }
      if (hasCOUNT) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, COUNT);
      }
      if (hasLEADERVOTING) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, LEADERVOTING);
      }
      // Field 4 is counted last, matching the order WriteTo writes in; iOurGangId 7 adds 2 bytes
      // and 1000 adds 3.
      if (hasIOurGangId_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, iOurGangId_);
      serializedSize = size;
      return size;
    }
    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (hasCITYID) {
        output.WriteInt32(1, CITYID);
      }
      if (hasCOUNT) {
        output.WriteInt32(2, COUNT);
      }
      if (hasLEADERVOTING) {
        output.WriteInt32(3, LEADERVOTING);
      }
      // Written after field 3, so the output follows field order, the same order SerializedSize
      // counted.
      if (hasIOurGangId_) output.WriteInt32(4, iOurGangId_);
    }
    
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed target) {
      GangBattleVoteInfo message = (GangBattleVoteInfo)target;
      // Case 32 below assigns iOurGangId_ and its flag without a setter, which would leave any
      // earlier cached size in place; resetting here first makes the next SerializedSize recount.
      message.serializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          case 8: {
            message.CITYID = input.ReadInt32();
            break;
          }
          case 16: {
            message.COUNT = input.ReadInt32();
            break;
          }
          case 24: {
            message.LEADERVOTING = input.ReadInt32();
            break;
          }
          // Tag 32 is field 4 as varint (4 << 3 | 0); the flag is set here so the decoded value is
          // written again by WriteTo.
          case 32: { message.hasIOurGangId_ = true; message.iOurGangId_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    /// <summary>
    /// Fields 3 and 4 are optional, so a message with only CITYID and COUNT set passes.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasCityid) return false;
      if (!hasCount) return false;
      return true;
    }
    #endregion
    
  }
}
