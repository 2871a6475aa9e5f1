/*
 * Holds a reply with a return code, a list of reward records and an int in field 3, and converts
 * it to and from the protocol buffer wire format. Setters and AddReward mark data as present and
 * clear the cached size. SerializedSize rebuilds that cache, and WriteTo emits fields in the order
 * 1, 2, 3. MergeFrom reads tags until the input ends and appends each record it finds.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;


namespace com.elvitix.mo.message {
  [Serializable]
  public class SCGetRewardRecord : PacketDistributed {
    #region Fields
    /// <summary>
    /// These are the field numbers used on the wire. The tag is the field number shifted left three
    /// bits plus the wire type, so field 1 as a varint is 8 and field 2 as length-delimited is 18,
    /// which are the values MergeFrom matches.
    /// </summary>
    public const int retcode_ = 1;
    public const int reward_ = 2;
    /// <summary>
    /// Field 1 is counted and written only while this flag is true, so a return code of 0 still
    /// travels once it has been set.
    /// </summary>
    bool hasRetcode;
    int retcode_1;
    PopsicleList<RewardRecordInfo> reward_2 = new PopsicleList<RewardRecordInfo>();
    /// <summary>
    /// Cached encoded length. -1 means not computed yet. Adding a reward resets it.
    /// </summary>
    int _serialized = -1;
    #endregion
    #region Constructors
    public SCGetRewardRecord() {
    }
    #endregion
    #region Properties
    public bool HasRetCode {
      get {
        return hasRetcode;
      }
    }
    public int retCode { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get {
        return retcode_1;
      }
      set {
        SetRetCode(value);
      }
    }
    public void SetRetCode(
        int 
        
        value) {
      hasRetcode = true;
      _serialized = -1;
      retcode_1 = value;
    }
    public IList<RewardRecordInfo> rewardRecordsList { get { return RewardList; } }
    public IList<RewardRecordInfo> records { get { return RewardList; } }
    public IList<RewardRecordInfo> RewardList { 
      get {
        // The view is read-only, so records can only be added through AddReward, which is what
        // clears the cached size.
        return Lists.AsReadOnly(reward_2);
      }
    }
    public int rewardRecordsCount { get { return RewardCount; } }
    public int dwNum { get { return RewardCount; } }
    public int RewardCount { 
      get {
        return reward_2.Count;
      }
    }
    public RewardRecordInfo GetReward(int index) {
      return reward_2[index];
    }
    #endregion
    #region String methods
    #region Native interface
    public void AddReward(
        RewardRecordInfo reward_3) {
      reward_2.Add(reward_3);
      _serialized = -1;
    }
    #endregion
    #endregion
    #region Protocol buffer distributed methods
    private bool hasCanGetWeeklyReward_;
    private int canGetWeeklyReward_;
    /// <summary>Field 3, which the client reads and no other field of this message holds.</summary>
    public int canGetWeeklyReward { get { return canGetWeeklyReward_; } set { hasCanGetWeeklyReward_ = true; canGetWeeklyReward_ = value; _serialized = -1; } }
    public override int SerializedSize() {
      int size = _serialized;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        // For RetCode 5 this adds 2 bytes: one for tag 8 and one for the varint. A negative code
        // takes a 10-byte varint, so 11 bytes.
        size += CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      foreach (RewardRecordInfo element in RewardList) {
        int h = element.SerializedSize();
        // Each record costs a 1-byte tag, a varint of its length and its body, so a 3-byte record
        // adds 1 + 1 + 3 = 5.
        size += CodedOutputStream.ComputeTagSize(2) + 
            CodedOutputStream.ComputeRawVarint32Size((uint) h) + h;
      }
      {
        if (hasCanGetWeeklyReward_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, canGetWeeklyReward_);
        _serialized = size;
      }
      return size;
    }
    public override void WriteTo(
        CodedOutputStream output) {
      // Computing the size first fills this message's cache and each record's cache, so the
      // per-record SerializedSize calls below reuse them.
      int size = SerializedSize();
      {
        if (HasRetCode) {
          output.WriteInt32(1, RetCode);
        }
        foreach (RewardRecordInfo element in RewardList) {
          output.WriteTag(2, WireFormat.WireType.LengthDelimited);
          // The length prefix must equal the bytes that element.WriteTo emits next, or a reader
          // will misparse the records that follow.
          output.WriteRawVarint32((uint) element.SerializedSize());
          element.WriteTo(output);
        }
      }
      if (hasCanGetWeeklyReward_) output.WriteInt32(3, canGetWeeklyReward_);
    }
    public override PacketDistributed MergeFrom(
        CodedInputStream input,
        PacketDistributed _result) {
      SCGetRewardRecord _ret = (SCGetRewardRecord)_result;
      // The cache is cleared up front; each setter and AddReward called below also clears it.
      _ret._serialized = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {

          // ReadTag yields 0 at the end of input, which ends the loop and returns the filled
          // message.
          case 0: {
            return _ret;
          }
          case 8: {
            // If field 1 appears more than once, the last value wins.
            _ret.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            RewardRecordInfo _2 = new RewardRecordInfo();
            input.ReadMessage(_2);
            // Records are appended, so merging into a message that already holds records keeps the
            // old ones.
            _ret.AddReward(_2);
            break;
          }
          // This sets the backing fields directly instead of using the property; the cache was
          // already cleared at the top.
          case 24: { _ret.hasCanGetWeeklyReward_ = true; _ret.canGetWeeklyReward_ = input.ReadInt32(); break; }
          // Unknown fields, and known field numbers that arrive with another wire type, are
          // skipped rather than rejected.
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // Neither the return code nor field 3 is required; only the records are checked.
      foreach (RewardRecordInfo element in RewardList) {
        if (!element.IsInitialized())
            return false;
      }
      return true;
    }
    
	#endregion
  }
}
