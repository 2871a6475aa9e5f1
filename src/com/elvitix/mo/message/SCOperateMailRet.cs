/*
 * Reply to a mail operation: an optional int64 Id (1), int32 Action (2), int32 RetCode (3) and an
 * embedded RewardMsg (4). Each field also has a lower-case alias that reads and writes through the
 * main setter, so both names raise the same Has flag and clear the same cached size. Scalars are
 * included only when flagged, while Reward is sized and written every time, starting from a
 * default RewardMsg. MergeFrom fills the given instance and replaces Reward with a freshly decoded
 * one on each tag 34.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class SCOperateMailRet : PacketDistributed {
    public const int ID_FIELD_NUMBER = 1;
    private bool hasId;
    private long id_ = 0L;
    public bool HasId {
      get { return hasId; }
    }
    /// <summary>
    /// Read-write alias: assigning it calls SetId. The action, result and rewards aliases below
    /// behave the same way for their fields.
    /// </summary>
    public long mailId { get { return Id; } set { Id = value; } }
    public long Id {
      get { return id_; }
      set { SetId(value); }
    }
    public void SetId(long value) {
      hasId = true;
      memoizedSerializedSize = -1;
      id_ = value;
    }
    
    public const int ACTION_FIELD_NUMBER = 2;
    private bool hasAction;
    private int action_ = 0;
    public bool HasAction {
      get { return hasAction; }
    }
    public int action { get { return Action; } set { Action = value; } }
    public int Action {
      get { return action_; }
      set { SetAction(value); }
    }
    public void SetAction(int value) {
      hasAction = true;
      memoizedSerializedSize = -1;
      action_ = value;
    }
    
    public const int RETCODE_FIELD_NUMBER = 3;
    private bool hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int result { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    
    public const int REWARD_FIELD_NUMBER = 4;
    private bool hasReward;
    /// <summary>
    /// Starts as a new RewardMsg so field 4 always has something to encode; assigning null makes
    /// SerializedSize and WriteTo throw NullReferenceException.
    /// </summary>
    private global::com.elvitix.mo.message.RewardMsg reward_ = new global::com.elvitix.mo.message.RewardMsg();
    public bool HasReward {
      get { return hasReward; }
    }
    public global::com.elvitix.mo.message.RewardMsg rewards { get { return Reward; } set { Reward = value; } }
    public global::com.elvitix.mo.message.RewardMsg Reward {
      get { return reward_; }
      set { SetReward(value); }
    }
    /// <summary>
    /// Keeps the reference; later changes made to that RewardMsg leave this message's cached size
    /// as it was.
    /// </summary>
    public void SetReward(global::com.elvitix.mo.message.RewardMsg value) {
      hasReward = true;
      memoizedSerializedSize = -1;
      reward_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasId) {
        // Int64 varint size: Id 1 gives 2 bytes with the tag, and any negative Id gives 11.
        size += pb::CodedOutputStream.ComputeInt64Size(1, Id);
      }
      if (HasAction) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Action);
      }
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, RetCode);
      }
      int messageSize = Reward.SerializedSize();
      // Framing is tag byte, varint length, body: if Reward.SerializedSize is 0 this adds 1 + 1 +
      // 0 = 2 bytes.
      size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSize) + messageSize;
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasId) {
        output.WriteInt64(1, Id);
      }
      if (HasAction) {
        output.WriteInt32(2, Action);
      }
      if (HasRetCode) {
        output.WriteInt32(3, RetCode);
      }
      // Written regardless of HasReward, matching the unconditional count in SerializedSize.
      output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Reward.SerializedSize());
      Reward.WriteTo(output);
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCOperateMailRet builder = (SCOperateMailRet) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0:
          {
            return builder;
          }
          case 8: {
            builder.Id = input.ReadInt64();
            break;
          }
          case 16: {
            builder.Action = input.ReadInt32();
            break;
          }
          case 24: {
            // Tag 24 is field 3 as a varint; the setter raises HasRetCode.
            builder.RetCode = input.ReadInt32();
            break;
          }
          case 34: {
            global::com.elvitix.mo.message.RewardMsg subMessage = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(subMessage);
            // A later field 4 replaces the earlier Reward instead of merging into it.
            builder.Reward = subMessage;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // The default RewardMsg is not checked unless Reward was assigned.
      if (HasReward) {
        if (!Reward.IsInitialized()) return false;
      }
      return true;
    }
  }
  
}

#endregion Designer generated code
