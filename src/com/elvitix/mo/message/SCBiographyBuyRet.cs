/*
 * Protobuf reply with an optional int result code (field 1) and an embedded RewardMsg (field 2),
 * plus read-only alias properties over both. The size is computed once and cached until a setter
 * runs. WriteTo writes field 1 only when it is set but always writes field 2, and MergeFrom fills
 * a passed-in instance until tag 0.
 */
namespace com.elvitix.mo.message {
[System.Serializable]
public class SCBiographyBuyRet : PacketDistributed {
public const int RetCodeFieldNumber = 1;
public const int RewardMsgFieldNumber = 2;
private bool hasRetCode_;
private int retCode_;
private bool hasRewardMsg_;
/// <summary>
/// Empty instance by default rather than null, so field 2 can always be sized and written.
/// </summary>
private RewardMsg rewardMsg_ = new RewardMsg();
private int memoizedSerializedSize = -1;
public SCBiographyBuyRet () {}
				
				public bool hasRetCode {
get {return hasRetCode_;}
}
/// <summary>
/// mErrorCode, isReward and Reward are read-only aliases that forward to RetCode, hasRewardMsg and
/// RewardMsg, so they always reflect the same state.
/// </summary>
public int mErrorCode { get { return RetCode; } }
public int RetCode {
get { return  retCode_; }
set { SetRetCode(value); }
}
public void SetRetCode(int value) {
				    hasRetCode_ = true;
				    memoizedSerializedSize = -1;
retCode_ = value;
				    }
public bool isReward { get { return hasRewardMsg; } }
public bool hasRewardMsg {
get {return hasRewardMsg_;}
}
public RewardMsg Reward { get { return RewardMsg; } }
public RewardMsg RewardMsg {
get { return  rewardMsg_; }
set { SetRewardMsg(value); }
}
public void SetRewardMsg(RewardMsg value) {
				    hasRewardMsg_ = true;
				    memoizedSerializedSize = -1;
rewardMsg_ = value;
				    }
				
				public override int SerializedSize () {
				      int size = memoizedSerializedSize;
if (size != -1) return size;
 
size = 0;
if (hasRetCode) {
size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
}
{
int msgSize = RewardMsg.SerializedSize();
size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
}
memoizedSerializedSize = size;
return size;
				    }
public override void WriteTo (Google.ProtocolBuffers.CodedOutputStream output) {
				      int size = SerializedSize();
					if (hasRetCode) {
						output.WriteInt32(1, RetCode);
					}
					// Written regardless of hasRewardMsg, so a reader decoding this output sees
					// field 2 as present.
					output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
					output.WriteRawVarint32((uint) RewardMsg.SerializedSize());
					RewardMsg.WriteTo(output);
				}
public override PacketDistributed MergeFrom (Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
SCBiographyBuyRet thisMessage = (SCBiographyBuyRet) extensionRegistry;
while (true) {
uint tag = input.ReadTag();
switch (tag) {
case 0: return thisMessage;
case 8: {
thisMessage.RetCode = input.ReadInt32();
break;
}
case 18: {
RewardMsg element = new RewardMsg();
					              input.ReadMessage(element);
// Tag 18 is field 2, length-delimited; a later occurrence replaces the earlier reward instead of
// merging.
thisMessage.RewardMsg = element;
break;
}
// Unknown tags are skipped and dropped; SkipField's result is not checked.
default: { input.SkipField(tag); break; }
}
}
}
public override bool IsInitialized () {
// Only the reward is checked, and only when it is marked present; RetCode is optional.
if (hasRewardMsg) {
if (!RewardMsg.IsInitialized()) return false;
} 					    return true;
				    }
}
}
