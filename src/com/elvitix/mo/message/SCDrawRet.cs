/*
 * Carries an optional int32 result code (field 1), two repeated nested lists of DrawRewardItem
 * (field 2) and SDataStruct (field 3), a nested RewardMsg (field 4) and an extra int32 field 5, in
 * protocol buffer wire format. Fields are sized and written in field-number order and repeated
 * entries in list order. Each nested message is length-prefixed with its own SerializedSize. Field
 * 4 is written on every call, using the empty RewardMsg created with the object if none was set.
 * Lists grow only through the Add methods, which clear the cached size; the public list properties
 * are read-only views.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message{
  [global::System.Serializable]
  public class SCDrawRet : PacketDistributed{
    #region Tags
    public const int RetCodeFieldTag = 1;
    public const int RewardResultFieldTag = 2;
    public const int StatisticFieldTag = 3;
    public const int RewardFieldTag = 4;
    #endregion
    
    #region Constructors
    public SCDrawRet(){}
    private bool hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode{
      get{ return hasRetCode; }
    }
   /// <summary>
   /// Forwards both ways to RetCode, so setting it marks field 1 present.
   /// </summary>
   public int code { get { return RetCode; } set { RetCode = value; } }
   public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    private PopsicleList<global::com.elvitix.mo.message.DrawRewardItem> rewardResult_ = new PopsicleList<global::com.elvitix.mo.message.DrawRewardItem>();
    /// <summary>
    /// RewardItem and Rewards both return the same read-only view as RewardResultList.
    /// </summary>
    public IList<global::com.elvitix.mo.message.DrawRewardItem> RewardItem { get { return RewardResultList; } }
    public IList<global::com.elvitix.mo.message.DrawRewardItem> Rewards { get { return RewardResultList; } }
    public IList<global::com.elvitix.mo.message.DrawRewardItem> RewardResultList{
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(rewardResult_); }
    }
    public int RewardResultCount {
      get { return rewardResult_.Count; }
    }
    public global::com.elvitix.mo.message.DrawRewardItem GetRewardResult(int index) {
      return rewardResult_[index];
    }
    
    /// <summary>
    /// Appends at the end and keeps duplicates; the order here is the order written to field 2.
    /// </summary>
    public void AddRewardResult(global::com.elvitix.mo.message.DrawRewardItem value) {
      rewardResult_.Add(value);
      memoizedSerializedSize = -1;
    }
    private PopsicleList<global::com.elvitix.mo.message.SDataStruct> statistic_ = new PopsicleList<global::com.elvitix.mo.message.SDataStruct>();
    /// <summary>
    /// Con is an alias for the read-only StatisticList view.
    /// </summary>
    public IList<global::com.elvitix.mo.message.SDataStruct> Con { get { return StatisticList; } }
    public IList<global::com.elvitix.mo.message.SDataStruct> StatisticList{
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(statistic_); }
    }
    public int StatisticCount {
      get { return statistic_.Count; }
    }
    public global::com.elvitix.mo.message.SDataStruct GetStatistic(int index) {
      return statistic_[index];
    }
    
    public void AddStatistic(global::com.elvitix.mo.message.SDataStruct value) {
      statistic_.Add(value);
      memoizedSerializedSize = -1;
    }
    private bool hasReward;
    private global::com.elvitix.mo.message.RewardMsg reward_ = new global::com.elvitix.mo.message.RewardMsg();
    /// <summary>
    /// True only after field 4 has been set by SetReward, the Reward setter or a merge, not for the
    /// default instance.
    /// </summary>
    public bool isReward { get { return HasReward; } }
    public bool HasReward{
      get{ return hasReward; }
    }
   public global::com.elvitix.mo.message.RewardMsg Reward {
      get { return reward_; }
      set { SetReward(value); }
    }
    
    public void SetReward(global::com.elvitix.mo.message.RewardMsg value) {
      hasReward = true;
      memoizedSerializedSize = -1;
      reward_ = value;
    }
    #endregion
    
    #region Lite runtime methods
    private int memoizedSerializedSize = -1;
    private bool hasDrawEnd_;
    /// <summary>
    /// Field 5's value. hasDrawEnd_ above decides whether SerializedSize and WriteTo include it,
    /// whether or not the value is 0.
    /// </summary>
    private int DrawEnd_;
    /// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
    public int DrawEnd { get { return DrawEnd_; } set { hasDrawEnd_ = true; DrawEnd_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Each repeated element costs a tag, a length varint and its body. For example, two
    /// DrawRewardItem entries of 4 bytes each add 2 × (1 + 1 + 4) = 12 bytes, and field 4 adds at
    /// least 2 bytes even when empty.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasRetCode) {
          size += CodedOutputStream.ComputeInt32Size(1, RetCode);
        }
        foreach (global::com.elvitix.mo.message.DrawRewardItem element in RewardResultList) {
          size += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint) element.SerializedSize()) + element.SerializedSize();
        }
        foreach (global::com.elvitix.mo.message.SDataStruct element in StatisticList) {
          size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint) element.SerializedSize()) + element.SerializedSize();
        }
        size += CodedOutputStream.ComputeTagSize(4) + CodedOutputStream.ComputeRawVarint32Size((uint) Reward.SerializedSize()) + Reward.SerializedSize();
        if (hasDrawEnd_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, DrawEnd_);
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      foreach (global::com.elvitix.mo.message.DrawRewardItem element in RewardResultList) {
        output.WriteTag(2, WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (global::com.elvitix.mo.message.SDataStruct element in StatisticList) {
        output.WriteTag(3, WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      // Field 4 has no presence check here, matching SerializedSize. Changing one side without the
      // other would make SerializedSize disagree with the bytes written.
      output.WriteTag(4, WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Reward.SerializedSize());
      Reward.WriteTo(output);
      if (hasDrawEnd_) output.WriteInt32(5, DrawEnd_);
    }
    
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builderResult){
      global::com.elvitix.mo.message.SCDrawRet output = (global::com.elvitix.mo.message.SCDrawRet) builderResult;
      // The DrawEnd case writes the backing fields directly rather than through the setter, so the
      // cached size is dropped before reading starts.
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
            // Tags 18 and 26 each append a freshly read child to their list, so entries already in
            // the target survive the merge. Tag 34 replaces Reward with a new child.
            case 18: {
              global::com.elvitix.mo.message.DrawRewardItem subMessage = new global::com.elvitix.mo.message.DrawRewardItem();
              input.ReadMessage(subMessage);
              output.AddRewardResult(subMessage);
              break;
            }
            case 26: {
              global::com.elvitix.mo.message.SDataStruct subMessage = new global::com.elvitix.mo.message.SDataStruct();
              input.ReadMessage(subMessage);
              output.AddStatistic(subMessage);
              break;
            }
            case 34: {
              global::com.elvitix.mo.message.RewardMsg subMessage = new global::com.elvitix.mo.message.RewardMsg();
              input.ReadMessage(subMessage);
              output.Reward = subMessage;
              break;
            }
          case 40: { output.hasDrawEnd_ = true; output.DrawEnd_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    
    public override bool IsInitialized() {
      // Every list element must report itself initialized; the Reward is checked only when its
      // presence flag is set.
      foreach (global::com.elvitix.mo.message.DrawRewardItem element in RewardResultList) {
        if (!element.IsInitialized()) return false;
      }
      foreach (global::com.elvitix.mo.message.SDataStruct element in StatisticList) {
        if (!element.IsInitialized()) return false;
      }
      if (HasReward && !Reward.IsInitialized()) return false;
      return true;
    }
    
    #endregion
    
  }

}
