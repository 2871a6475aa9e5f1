/*
 * Protobuf reply holding an optional int result code (field 1) and a repeated list of
 * AbyssSetReward messages (field 2). AddReward and SetRetCode clear the cached size.
 * SerializedSize sums the fields once and caches the total, WriteTo emits them in field order, and
 * MergeFrom appends decoded rewards to the instance passed in until tag 0.
 */
namespace com.elvitix.mo.message {
[System.Serializable]
public class SCEnterAbyssRet : PacketDistributed {
public const int RetCodeFieldNumber = 1;
public const int RewardFieldNumber = 2;
private bool hasRetCode_;
private int retCode_;
/// <summary>
/// Backing list for field 2. Outside code reads it through RewardList and GetReward and adds to it
/// only through AddReward.
/// </summary>
private Google.ProtocolBuffers.Collections.PopsicleList<AbyssSetReward> reward_ = new Google.ProtocolBuffers.Collections.PopsicleList<AbyssSetReward>();
private int memoizedSerializedSize = -1;
public SCEnterAbyssRet () {}
				
				public bool hasRetCode {
get {return hasRetCode_;}
}
public int RetCode {
get { return  retCode_; }
set { SetRetCode(value); }
}
public void SetRetCode(int value) {
				    hasRetCode_ = true;
				    memoizedSerializedSize = -1;
retCode_ = value;
				    }
public System.Collections.Generic.IList<AbyssSetReward> RewardList {
get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(reward_); }
}
public int RewardCount {
get { return reward_.Count; }
}
public AbyssSetReward GetReward (int index) {
				      return reward_[index];                          }
public void AddReward (AbyssSetReward value) {
				      reward_.Add(value); memoizedSerializedSize = -1;               }
				
				public override int SerializedSize () {
				      int size = memoizedSerializedSize;
if (size != -1) return size;
 
size = 0;
if (hasRetCode) {
size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
}
// Per element: 1 tag byte + length varint + body, so two 10-byte rewards add 2 × 12 = 24. With no
// rewards and no RetCode, the size is 0.
foreach (AbyssSetReward element in RewardList) {
int msgSize = element.SerializedSize();
size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
}
memoizedSerializedSize = size;
return size;
				    }
public override void WriteTo (Google.ProtocolBuffers.CodedOutputStream output) {
				      int size = SerializedSize();
					// RetCode is written only after SetRetCode or the RetCode setter has run; a
					// code of 0 that was set is still written.
					if (hasRetCode) {
						output.WriteInt32(1, RetCode);
					}
					foreach (AbyssSetReward element in RewardList) {
						output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
						output.WriteRawVarint32((uint) element.SerializedSize());
						element.WriteTo(output);
					}
				}
public override PacketDistributed MergeFrom (Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
SCEnterAbyssRet thisMessage = (SCEnterAbyssRet) extensionRegistry;
while (true) {
uint tag = input.ReadTag();
switch (tag) {
case 0: return thisMessage;
case 8: {
thisMessage.RetCode = input.ReadInt32();
break;
}
// Tag 18 (field 2, length-delimited) appends one reward per record, preserving stream order.
case 18: {
				              AbyssSetReward element = new AbyssSetReward();
					              input.ReadMessage(element);
					              thisMessage.AddReward(element);
					              break;
				            }
default: { input.SkipField(tag); break; }
}
}
}
public override bool IsInitialized () {
// Every reward must report itself initialized; an empty list passes.
foreach (AbyssSetReward element in RewardList) {
if (!element.IsInitialized()) return false;
}
				    return true;
				    }
}
}
