/*
 * Carries the result code, reward pool and Index as optional int32 fields 1, 2 and 4, a nested
 * RewardMsg as field 3, and two more int32 fields, 5 and 6, in protocol buffer wire format. Fields
 * 1, 2 and 4 use the setter-and-flag pattern. Fields 5 and 6 are kept in private pairs of presence
 * flag and value that the serializer and MergeFrom access directly. Field 3 is always written,
 * with the empty default RewardMsg when none was set. Several aliases forward to the same storage,
 * some of them read-only.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message{
  [global::System.Serializable]
  public class SCDrawCard : PacketDistributed{
    #region Tags
    public const int RetCodeFieldTag = 1;
    public const int RewardPoolFieldTag = 2;
    public const int RewardFieldTag = 3;
    public const int IndexFieldTag = 4;
    #endregion
    
    #region Constructors
    public SCDrawCard(){}
    private bool hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode{
      get{ return hasRetCode; }
    }
   /// <summary>
   /// Read-only alias; the code can be set only through RetCode or SetRetCode.
   /// </summary>
   public int ret { get { return RetCode; } }
   public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    private bool hasRewardPool;
    private int rewardPool_ = 0;
    public bool HasRewardPool{
      get{ return hasRewardPool; }
    }
   public int RewardPool {
      get { return rewardPool_; }
      set { SetRewardPool(value); }
    }
    
    public void SetRewardPool(int value) {
      hasRewardPool = true;
      memoizedSerializedSize = -1;
      rewardPool_ = value;
    }
    private bool hasReward;
    private global::com.elvitix.mo.message.RewardMsg reward_ = new global::com.elvitix.mo.message.RewardMsg();
    /// <summary>
    /// Reports presence of field 3, not a success value. It stays false for the default RewardMsg
    /// created with the object.
    /// </summary>
    public bool rewardSucc { get { return HasReward; } }
    public bool HasReward{
      get{ return hasReward; }
    }
   /// <summary>
   /// rlist is a read-only route to Reward, while rewardId below can also replace it through
   /// SetReward.
   /// </summary>
   public global::com.elvitix.mo.message.RewardMsg rlist { get { return Reward; } }
   public global::com.elvitix.mo.message.RewardMsg rewardId { get { return Reward; } set { Reward = value; } }
   public global::com.elvitix.mo.message.RewardMsg Reward {
      get { return reward_; }
      set { SetReward(value); }
    }
    
    public void SetReward(global::com.elvitix.mo.message.RewardMsg value) {
      hasReward = true;
      memoizedSerializedSize = -1;
      reward_ = value;
    }
    private bool hasIndex;
    private int index_ = 0;
    public bool HasIndex{
      get{ return hasIndex; }
    }
   public int alreadyDrawTimes { get { return Index; } set { Index = value; } }
   public int Index {
      get { return index_; }
      set { SetIndex(value); }
    }
    
    public void SetIndex(int value) {
      hasIndex = true;
      memoizedSerializedSize = -1;
      index_ = value;
    }
    #endregion
    
    #region Lite runtime methods
    private int memoizedSerializedSize = -1;
    private bool hasReduceItemSucc_;
    /// <summary>
    /// Holds field 5 as an int, so any nonzero value read off the wire is seen as true by
    /// reduceItemSucc. Its setter stores 1 or 0.
    /// </summary>
    private int reduceItemSucc_;
    /// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
    public bool reduceItemSucc { get { return reduceItemSucc_ != 0; } set { hasReduceItemSucc_ = true; reduceItemSucc_ = (value ? 1 : 0); memoizedSerializedSize = -1; } }
    private bool hasRaiseLevel_;
    /// <summary>
    /// Field 6's value, sent only when hasRaiseLevel_ has been set by the property setter or by
    /// MergeFrom.
    /// </summary>
    private int raiseLevel_;
    /// <summary>Field 6, which the client reads and no other field of this message holds.</summary>
    public int raiseLevel { get { return raiseLevel_; } set { hasRaiseLevel_ = true; raiseLevel_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Adds each flagged field plus field 3 unconditionally. With RetCode 0, an empty Reward and
    /// reduceItemSucc true, the total is 2 + 2 + 2 = 6 bytes.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasRetCode) {
          size += CodedOutputStream.ComputeInt32Size(1, RetCode);
        }
        if (HasRewardPool) {
          size += CodedOutputStream.ComputeInt32Size(2, RewardPool);
        }
        size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint) Reward.SerializedSize()) + Reward.SerializedSize();
        if (HasIndex) {
          size += CodedOutputStream.ComputeInt32Size(4, Index);
        }
        if (hasReduceItemSucc_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, reduceItemSucc_);
        if (hasRaiseLevel_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, raiseLevel_);
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasRewardPool) {
        output.WriteInt32(2, RewardPool);
      }
      output.WriteTag(3, WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Reward.SerializedSize());
      Reward.WriteTo(output);
      if (HasIndex) {
        output.WriteInt32(4, Index);
      }
      if (hasReduceItemSucc_) output.WriteInt32(5, reduceItemSucc_);
      if (hasRaiseLevel_) output.WriteInt32(6, raiseLevel_);
    }
    
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builderResult){
      global::com.elvitix.mo.message.SCDrawCard output = (global::com.elvitix.mo.message.SCDrawCard) builderResult;
      // Cases 40 and 48 write fields directly without a setter, so the cached size is cleared up
      // front to stop a stale total surviving the merge.
      output.memoizedSerializedSize = -1;
      
      while (true) {
            uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return output;
          }
            case 8: {
              output.RetCode = input.ReadInt32();
              break;
            }
            case 16: {
              output.RewardPool = input.ReadInt32();
              break;
            }
            case 26: {
              global::com.elvitix.mo.message.RewardMsg subMessage = new global::com.elvitix.mo.message.RewardMsg();
              input.ReadMessage(subMessage);
              output.Reward = subMessage;
              break;
            }
            case 32: {
              output.Index = input.ReadInt32();
              break;
            }
          // Tags 40 and 48 are fields 5 and 6 as varints. Each case sets the presence flag itself
          // so WriteTo will send the value back out.
          case 40: { output.hasReduceItemSucc_ = true; output.reduceItemSucc_ = input.ReadInt32(); break; }
          case 48: { output.hasRaiseLevel_ = true; output.raiseLevel_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    
    public override bool IsInitialized() {
      // Only a Reward that was actually set is validated.
      if (HasReward && !Reward.IsInitialized()) return false;
      return true;
    }
    
    #endregion
    
  }

}
