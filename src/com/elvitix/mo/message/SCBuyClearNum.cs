/*
 * Encodes a reply with an optional int32 RetCode (field 1) and a nested RewardMsg called
 * ConsumeMsg (field 2). RetCode is written only when set, while ConsumeMsg starts as an empty
 * RewardMsg and is always written as a length-prefixed submessage. result is a read-write alias of
 * RetCode. MergeFrom reads tags into the instance passed to it until tag 0, skipping any tag it
 * does not know.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
  [global::System.Serializable]
  public class SCBuyClearNum : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
    public const int ConsumeMsgFieldNumber = 2;
    private bool hasConsumeMsg;
    /// <summary>
    /// The field is non-null from construction, so SerializedSize and WriteTo call into it without
    /// a presence test.
    /// </summary>
    private global::com.elvitix.mo.message.RewardMsg consumeMsg_ = new global::com.elvitix.mo.message.RewardMsg();
    private int memoizedSerializedSize = -1;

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

    public bool HasConsumeMsg {
      get { return hasConsumeMsg; }
    }
    public global::com.elvitix.mo.message.RewardMsg ConsumeMsg {
      get { return consumeMsg_; }
      set { SetConsumeMsg(value); }
    }
    public void SetConsumeMsg(global::com.elvitix.mo.message.RewardMsg value) {
      hasConsumeMsg = true;
      memoizedSerializedSize = -1;
      consumeMsg_ = value;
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
        // Example: with RetCode set to 0 and a ConsumeMsg whose SerializedSize returns 0, the
        // total is (1 + 1) + (1 + 1 + 0) = 4 bytes.
        int msgSize = ConsumeMsg.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      // Computing the total first stores it in memoizedSerializedSize when it is not already
      // cached, so later calls return it from the cache.
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) ConsumeMsg.SerializedSize());
      ConsumeMsg.WriteTo(output);
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCBuyClearNum message = (SCBuyClearNum) extensionRegistry;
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
          // Field 2 is length-delimited: the body is read into a new RewardMsg, which replaces
          // ConsumeMsg and sets HasConsumeMsg.
          case 18: {
            global::com.elvitix.mo.message.RewardMsg subBuilder = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(subBuilder);
            message.ConsumeMsg = subBuilder;
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // ConsumeMsg's own check runs only after it has been assigned; the default instance is never
      // tested.
      if (HasConsumeMsg) {
        if (!ConsumeMsg.IsInitialized()) return false;
      }
      return true;
    }
  }
}
