/*
 * Protobuf reply with seven fields: an optional int result code, an embedded RewardMsg, a repeated
 * int list written unpacked, a repeated SDataStruct list, an embedded RandCopyInfo, an optional
 * int Time, and an optional int at field 7 held in newTowerLayer_. Every public setter and Add
 * method marks presence and clears the cached size. SerializedSize, WriteTo and MergeFrom each
 * handle fields 1 to 7 in the same order, and MergeFrom resets the cache up front because field 7
 * is assigned directly rather than through a setter.
 */
namespace com.elvitix.mo.message {
[System.Serializable]
public class SCCopyPayoffRet : PacketDistributed {
public const int RetCodeFieldNumber = 1;
public const int RewardFieldNumber = 2;
public const int UnlockCopyListFieldNumber = 3;
public const int SDatasFieldNumber = 4;
public const int RandCopyFieldNumber = 5;
public const int TimeFieldNumber = 6;
private bool hasRetCode_;
private int retCode_;
private bool hasReward_;
private bool hasRandCopy_;
private bool hasTime_;
private int time_;
private RewardMsg reward_ = new RewardMsg();
/// <summary>
/// Stores the field 3 values; callers read them through the read-only UnlockCopyListList and add
/// through AddUnlockCopyList.
/// </summary>
private Google.ProtocolBuffers.Collections.PopsicleList<int> unlockCopyList_ = new Google.ProtocolBuffers.Collections.PopsicleList<int>();
private Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> sDatas_ = new Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct>();
private RandCopyInfo randCopy_ = new RandCopyInfo();
private int memoizedSerializedSize = -1;
public SCCopyPayoffRet () {}
				
				public bool hasRetCode {
get {return hasRetCode_;}
}
/// <summary>
/// Result, reward, UnCopyNum, ResSummary and jingjiInfo are aliases. The read-write ones route
/// through the real setters, so presence flags and the cache update the same way.
/// </summary>
public int Result { get { return RetCode; } set { RetCode = value; } }
public int RetCode {
get { return  retCode_; }
set { SetRetCode(value); }
}
public void SetRetCode(int value) {
				    hasRetCode_ = true;
				    memoizedSerializedSize = -1;
retCode_ = value;
				    }
public bool hasReward {
get {return hasReward_;}
}
public RewardMsg reward { get { return Reward; } set { Reward = value; } }
public RewardMsg Reward {
get { return  reward_; }
set { SetReward(value); }
}
public void SetReward(RewardMsg value) {
				    hasReward_ = true;
				    memoizedSerializedSize = -1;
reward_ = value;
				    }
public System.Collections.Generic.IList<int> UnlockCopyListList {
get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(unlockCopyList_); }
}
public int UnCopyNum { get { return UnlockCopyListCount; } }
public int UnlockCopyListCount {
get { return unlockCopyList_.Count; }
}
public int GetUnlockCopyList (int index) {
				      return unlockCopyList_[index];                          }
public void AddUnlockCopyList (int value) {
				      unlockCopyList_.Add(value); memoizedSerializedSize = -1;               }
public System.Collections.Generic.IList<SDataStruct> ResSummary { get { return SDatasList; } }
public System.Collections.Generic.IList<SDataStruct> SDatasList {
get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(sDatas_); }
}
public int SDatasCount {
get { return sDatas_.Count; }
}
public SDataStruct GetSDatas (int index) {
				      return sDatas_[index];                          }
public void AddSDatas (SDataStruct value) {
				      sDatas_.Add(value); memoizedSerializedSize = -1;               }
public bool hasRandCopy {
get {return hasRandCopy_;}
}
public RandCopyInfo jingjiInfo { get { return RandCopy; } set { RandCopy = value; } }
public RandCopyInfo RandCopy {
get { return  randCopy_; }
set { SetRandCopy(value); }
}
public void SetRandCopy(RandCopyInfo value) {
				    hasRandCopy_ = true;
				    memoizedSerializedSize = -1;
randCopy_ = value;
				    }
public bool hasTime {
get {return hasTime_;}
}
public int Time {
get { return  time_; }
set { SetTime(value); }
}
public void SetTime(int value) {
				    hasTime_ = true;
				    memoizedSerializedSize = -1;
time_ = value;
				    }
				  
				  /// <summary>
				  /// Field 7 state, set either by the newTowerLayer setter or directly by MergeFrom
				  /// for tag 56. There is no public presence getter. The value reaches the wire
				  /// only when the flag is true, so a 0 that was set is still written.
				  /// </summary>
				  private bool hasNewTowerLayer_;
				  private int newTowerLayer_;
				  /// <summary>Field 7, which the client reads and no other field of this message holds.</summary>
				  public int newTowerLayer { get { return newTowerLayer_; } set { hasNewTowerLayer_ = true; newTowerLayer_ = value; memoizedSerializedSize = -1; } }
				  public override int SerializedSize () {
				      int size = memoizedSerializedSize;
if (size != -1) return size;
 
size = 0;
if (hasRetCode) {
size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
}
{
int msgSize = Reward.SerializedSize();
size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
}
				{
				  // Unpacked repeated int: each value costs its varint plus a 1-byte tag, and the
				  // tags are added as 1 * Count. For the values 5 and 300 that is (1 + 2) + 2 × 1
				  // = 5 bytes; a negative value costs 10 bytes plus its tag.
				  int dataSize = 0;
					foreach (int element in UnlockCopyListList) {
						dataSize += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
					}
					size += dataSize;
					size += 1 * unlockCopyList_.Count;
				}
foreach (SDataStruct element in SDatasList) {
int msgSize = element.SerializedSize();
size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(4) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
}
{
int msgSize = RandCopy.SerializedSize();
size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(5) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
}
// Time and field 7 are counted only when set, matching WriteTo.
if (hasTime) {
size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, Time);
}
if (hasNewTowerLayer_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(7, newTowerLayer_);
memoizedSerializedSize = size;
return size;
				    }
public override void WriteTo (Google.ProtocolBuffers.CodedOutputStream output) {
				      int size = SerializedSize();
					if (hasRetCode) {
						output.WriteInt32(1, RetCode);
					}
					output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
					output.WriteRawVarint32((uint) Reward.SerializedSize());
					Reward.WriteTo(output);
					// Each value is written as its own tag-24 record, matching the
					// 1-byte-per-element tag cost counted in SerializedSize. The Count check only
					// skips the loop for an empty list.
					if (unlockCopyList_.Count > 0) {
						foreach (int element in UnlockCopyListList) {
							output.WriteInt32(3, element);
						}
					}
					foreach (SDataStruct element in SDatasList) {
						output.WriteTag(4, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
						output.WriteRawVarint32((uint) element.SerializedSize());
						element.WriteTo(output);
					}
					output.WriteTag(5, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
					output.WriteRawVarint32((uint) RandCopy.SerializedSize());
					RandCopy.WriteTo(output);
					if (hasTime) {
						output.WriteInt32(6, Time);
					}
				      // Field 7 is written last, after Time, keeping the fields in ascending
				      // order.
				      if (hasNewTowerLayer_) output.WriteInt32(7, newTowerLayer_);
				}
public override PacketDistributed MergeFrom (Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
SCCopyPayoffRet thisMessage = (SCCopyPayoffRet) extensionRegistry;
// Field 7 is stored below without a setter, so the cached size is cleared here; otherwise a
// previously computed size would leave field 7 out.
thisMessage.memoizedSerializedSize = -1;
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
thisMessage.Reward = element;
break;
}
// Tag 24 is field 3 as a varint, and each occurrence appends one int. A packed encoding of field 3
// would arrive as tag 26 and fall to the default branch.
case 24: {
				              thisMessage.AddUnlockCopyList(input.ReadInt32());
				              break;
				            }
case 34: {
				              SDataStruct element = new SDataStruct();
					              input.ReadMessage(element);
					              thisMessage.AddSDatas(element);
					              break;
				            }
case 42: {
RandCopyInfo element = new RandCopyInfo();
					              input.ReadMessage(element);
thisMessage.RandCopy = element;
break;
}
// Tag 48 is field 6 as a varint.
case 48: {
thisMessage.Time = input.ReadInt32();
break;
}
default: {
// A false result from SkipField ends decoding and returns what has been read so far.
if (!input.SkipField(tag)) return thisMessage;
break;
}
// Tag 56 is field 7 as a varint. C# matches case labels regardless of their position after
// default.
case 56: { thisMessage.hasNewTowerLayer_ = true; thisMessage.newTowerLayer_ = input.ReadInt32(); break; }
}
}
}
public override bool IsInitialized () {
// Only nested messages are checked; Time, field 7 and the int list need no check.
if (hasReward) {
if (!Reward.IsInitialized()) return false;
} 					    foreach (SDataStruct element in SDatasList) {
if (!element.IsInitialized()) return false;
}
if (hasRandCopy) {
if (!RandCopy.IsInitialized()) return false;
} 					    return true;
				    }
}
}
