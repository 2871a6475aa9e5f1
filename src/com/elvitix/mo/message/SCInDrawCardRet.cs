/*
 * Carries optional int32 fields 1, 2 and 4 (result code, ResetCount, Index) and a nested RewardMsg
 * as field 3, converting them to and from protocol buffer wire format. Setters raise presence
 * flags and clear the cached size. SerializedSize and WriteTo include the int fields only when
 * flagged but always include field 3, using the empty RewardMsg built with the object if none was
 * set. MergeFrom reads a stream into a supplied instance through those setters until tag 0.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message{
  [global::System.Serializable]
  public class SCInDrawCardRet : PacketDistributed{
    #region Tags
    public const int RetCodeFieldTag = 1;
    public const int ResetCountFieldTag = 2;
    public const int RewardFieldTag = 3;
    public const int IndexFieldTag = 4;
    #endregion
    
    #region Constructors
    public SCInDrawCardRet(){}
    private bool hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode{
      get{ return hasRetCode; }
    }
   /// <summary>
   /// Read-only alias; changing the code goes through RetCode or SetRetCode.
   /// </summary>
   public int code { get { return RetCode; } }
   public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    private bool hasResetCount;
    private int resetCount_ = 0;
    public bool HasResetCount{
      get{ return hasResetCount; }
    }
   /// <summary>
   /// reChouNum forwards both ways to ResetCount, so writing it also flags field 2 for sending.
   /// </summary>
   public int reChouNum { get { return ResetCount; } set { ResetCount = value; } }
   public int ResetCount {
      get { return resetCount_; }
      set { SetResetCount(value); }
    }
    
    public void SetResetCount(int value) {
      hasResetCount = true;
      memoizedSerializedSize = -1;
      resetCount_ = value;
    }
    private bool hasReward;
    private global::com.elvitix.mo.message.RewardMsg reward_ = new global::com.elvitix.mo.message.RewardMsg();
    public bool HasReward{
      get{ return hasReward; }
    }
   public global::com.elvitix.mo.message.RewardMsg draw_rewardId { get { return Reward; } set { Reward = value; } }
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
   /// <summary>
   /// consumeLevel forwards to Index, field 4.
   /// </summary>
   public int consumeLevel { get { return Index; } set { Index = value; } }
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
    /// <summary>
    /// With RetCode 0, ResetCount 3, an empty Reward and no Index, the total is 2 + 2 + 2 = 6
    /// bytes. Adding Index 150 adds 1 tag byte and 2 varint bytes, for 9.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasRetCode) {
          size += CodedOutputStream.ComputeInt32Size(1, RetCode);
        }
        if (HasResetCount) {
          size += CodedOutputStream.ComputeInt32Size(2, ResetCount);
        }
        size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint) Reward.SerializedSize()) + Reward.SerializedSize();
        if (HasIndex) {
          size += CodedOutputStream.ComputeInt32Size(4, Index);
        }
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasResetCount) {
        output.WriteInt32(2, ResetCount);
      }
      // Field 3 is written between fields 2 and 4 regardless of HasReward. This keeps field-number
      // order and matches the size computed above.
      output.WriteTag(3, WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Reward.SerializedSize());
      Reward.WriteTo(output);
      if (HasIndex) {
        output.WriteInt32(4, Index);
      }
    }
    
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builderResult){
      global::com.elvitix.mo.message.SCInDrawCardRet output = (global::com.elvitix.mo.message.SCInDrawCardRet) builderResult;
      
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
              output.ResetCount = input.ReadInt32();
              break;
            }
            // Tag 26 reads a whole new RewardMsg and stores it through the setter, replacing the
            // previous one. Tags 8, 16 and 32 are fields 1, 2 and 4 as varints.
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
            // Unknown tags, including any for field 5 or higher, are skipped so the remaining
            // fields still parse.
            default: {
              input.SkipField(tag);
              break;
            }
        }
      }
    }
    
    
    public override bool IsInitialized() {
      // A Reward that was never set is not validated.
      if (HasReward && !Reward.IsInitialized()) return false;
      return true;
    }
    
    #endregion
    
  }

}
