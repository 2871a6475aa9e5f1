/*
 * Holds a reply with an int32 result code (field 1), two nested RewardMsg messages (fields 2 and
 * 3) and an int32 Buff (field 4), and encodes and decodes it in protobuf format. The int fields
 * are written only when set, but both nested messages start as new RewardMsg instances and are
 * always written as length-prefixed submessages. Aliases such as result, taskReward, itemGain and
 * cself expose the same fields under other names; result and taskReward are read-only. MergeFrom
 * fills the object it is given and replaces each nested message whole when its field appears.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class SCActiveFete : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
    public const int RewardMsgFieldNumber = 2;
    private bool hasRewardMsg;
    /// <summary>
    /// This starts as an empty RewardMsg, so the getter returns an empty message rather than null
    /// before anything is assigned. HasRewardMsg stays false until the setter or MergeFrom assigns
    /// a value.
    /// </summary>
    private global::com.elvitix.mo.message.RewardMsg rewardMsg_ = new global::com.elvitix.mo.message.RewardMsg();
    public const int FeteConsumeFieldNumber = 3;
    private bool hasFeteConsume;
    private global::com.elvitix.mo.message.RewardMsg feteConsume_ = new global::com.elvitix.mo.message.RewardMsg();
    public const int BuffFieldNumber = 4;
    private bool hasBuff;
    private int buff_;
    private int memoizedSerializedSize = -1;

    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int result { get { return RetCode; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    public bool HasRewardMsg {
      get { return hasRewardMsg; }
    }
    public global::com.elvitix.mo.message.RewardMsg taskReward { get { return RewardMsg; } }
    public global::com.elvitix.mo.message.RewardMsg RewardMsg {
      get { return rewardMsg_; }
      set { SetRewardMsg(value); }
    }
    public void SetRewardMsg(global::com.elvitix.mo.message.RewardMsg value) {
      hasRewardMsg = true;
      memoizedSerializedSize = -1;
      rewardMsg_ = value;
    }

    // The next offering's cost (PainkillManager.HandleActiveFete keeps it as the cost to pay).
    public bool isGain { get { return HasFeteConsume; } }
    public bool HasFeteConsume {
      get { return hasFeteConsume; }
    }
    /// <summary>
    /// itemGain and FeteConsume share field 3; assigning through either one sets HasFeteConsume and
    /// therefore isGain.
    /// </summary>
    public global::com.elvitix.mo.message.RewardMsg itemGain { get { return FeteConsume; } set { FeteConsume = value; } }
    public global::com.elvitix.mo.message.RewardMsg FeteConsume {
      get { return feteConsume_; }
      set { SetFeteConsume(value); }
    }
    public void SetFeteConsume(global::com.elvitix.mo.message.RewardMsg value) {
      hasFeteConsume = true;
      memoizedSerializedSize = -1;
      feteConsume_ = value;
    }

    public bool HasBuff {
      get { return hasBuff; }
    }
    public int cself { get { return Buff; } set { Buff = value; } }
    public int Buff {
      get { return buff_; }
      set { SetBuff(value); }
    }
    public void SetBuff(int value) {
      hasBuff = true;
      memoizedSerializedSize = -1;
      buff_ = value;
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
        // The nested size is counted whatever HasRewardMsg says: tag (1 byte) + length varint +
        // body. An empty body still adds 2 bytes, and a 200-byte body adds 1 + 2 + 200 = 203.
        int msgSize = RewardMsg.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      {
        int msgSize = FeteConsume.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      if (HasBuff) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, Buff);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // This is written with no presence check, matching SerializedSize. A receiver that decodes
      // this output therefore sees fields 2 and 3 as present, even if they were never set here.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      // The length prefix must equal the number of bytes RewardMsg.WriteTo emits next, which is
      // why the same SerializedSize is used here and in the size total.
      output.WriteRawVarint32((uint) RewardMsg.SerializedSize());
      RewardMsg.WriteTo(output);
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) FeteConsume.SerializedSize());
      FeteConsume.WriteTo(output);
      if (HasBuff) {
        output.WriteInt32(4, Buff);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCActiveFete message = (SCActiveFete) extensionRegistry;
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
          // Tag 18 is field 2 with wire type 2 (length-delimited). A fresh RewardMsg is filled and
          // then replaces the old one, so two occurrences are not merged and the later one wins.
          case 18: {
            global::com.elvitix.mo.message.RewardMsg subBuilder = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(subBuilder);
            message.RewardMsg = subBuilder;
            break;
          }
          case 26: {
            global::com.elvitix.mo.message.RewardMsg subBuilder = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(subBuilder);
            message.FeteConsume = subBuilder;
            break;
          }
          case 32: {
            message.Buff = input.ReadInt32();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // Nested messages are checked only when they are flagged present, so an unassigned default
      // RewardMsg never makes this return false.
      if (HasRewardMsg) {
        if (!RewardMsg.IsInitialized()) return false;
      }
      if (HasFeteConsume) {
        if (!FeteConsume.IsInitialized()) return false;
      }
      return true;
    }
  }
}
