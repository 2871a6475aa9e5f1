/*
 * Carries one optional int32, RewardId, as protobuf field 2, with the same cycle as the other
 * messages here: a presence flag, a cached size, a write step and a merge step. Setting RewardId,
 * even to 0, marks it present so that WriteTo emits it; an unset RewardId is left out of the
 * output entirely.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class CSOpenActivityReward : PacketDistributed {
    public const int RewardIdFieldNumber = 2;
    private bool hasRewardId;
    private int rewardId_;
    /// <summary>
    /// Stores the last computed byte count, or -1 when a setter has changed the field since;
    /// SerializedSize recomputes only when it finds -1.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public bool HasRewardId {
      get { return hasRewardId; }
    }
    public int RewardId {
      get { return rewardId_; }
      set { SetRewardId(value); }
    }
    public void SetRewardId(int value) {
      hasRewardId = true;
      memoizedSerializedSize = -1;
      rewardId_ = value;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }

      size = 0;
      if (HasRewardId) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, RewardId);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRewardId) {
        output.WriteInt32(2, RewardId);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSOpenActivityReward message = (CSOpenActivityReward) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch(tag) {
          case 0: {
            return message;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          // Tag 16 is field 2 with wire type 0 (varint), because a tag is field << 3 | type. Field
          // 2 sent with any other wire type falls to default and is skipped instead of read.
          case 16: {
            message.RewardId = input.ReadInt32();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      return true;
    }
  }
}
