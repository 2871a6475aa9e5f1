/*
 * Encodes a reply with an optional int32 RetCode (field 1) and a nested RewardMsg (field 2), with
 * the read-only aliases mErrorCode, isReward and Reward. RetCode is emitted only when set;
 * RewardMsg starts as an empty instance and is always emitted as a length-prefixed submessage.
 * MergeFrom decodes into the instance passed in and replaces RewardMsg whole on each field-2
 * occurrence.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class SCCoopBoxUseRet : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
    public const int RewardMsgFieldNumber = 2;
    private bool hasRewardMsg;
    private global::com.elvitix.mo.message.RewardMsg rewardMsg_ = new global::com.elvitix.mo.message.RewardMsg();
    private int memoizedSerializedSize = -1;

    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int mErrorCode { get { return RetCode; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    /// <summary>
    /// isReward becomes true only once RewardMsg has been assigned, either by the setter or by
    /// decoding field 2; the default empty RewardMsg leaves it false.
    /// </summary>
    public bool isReward { get { return HasRewardMsg; } }
    public bool HasRewardMsg {
      get { return hasRewardMsg; }
    }
    public global::com.elvitix.mo.message.RewardMsg Reward { get { return RewardMsg; } }
    public global::com.elvitix.mo.message.RewardMsg RewardMsg {
      get { return rewardMsg_; }
      set { SetRewardMsg(value); }
    }
    public void SetRewardMsg(global::com.elvitix.mo.message.RewardMsg value) {
      hasRewardMsg = true;
      memoizedSerializedSize = -1;
      rewardMsg_ = value;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }

      size = 0;
      if (HasRetCode) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // This is counted with no HasRewardMsg test, to match WriteTo, which also writes field 2
        // unconditionally; the length prefix must equal the body that WriteTo emits.
        int msgSize = RewardMsg.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Because field 2 is always written, a receiver that decodes it with this MergeFrom sets
      // isReward on its copy even when the sender never assigned RewardMsg.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) RewardMsg.SerializedSize());
      RewardMsg.WriteTo(output);
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCCoopBoxUseRet message = (SCCoopBoxUseRet) extensionRegistry;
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
          case 8: {
            message.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            global::com.elvitix.mo.message.RewardMsg subBuilder = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(subBuilder);
            message.RewardMsg = subBuilder;
            break;
          }
        }
      }
    }
    /// <summary>
    /// The nested check runs only for an assigned RewardMsg, so the default instance never fails
    /// it.
    /// </summary>
    public override bool IsInitialized() {
      if (HasRewardMsg) {
        if (!RewardMsg.IsInitialized()) return false;
      }
      return true;
    }
  }
}
