/*
 * Protobuf reply carrying an optional int result code plus two repeated embedded-message lists:
 * AttStruct entries as field 2 and BiographyInfo entries as field 3. The lists grow only through
 * AddAtt and AddBiogInfoList, which clear the cached size. SerializedSize sums each element's tag,
 * length prefix and body, and WriteTo emits the elements in list order under the same field
 * numbers. MergeFrom appends decoded elements to the instance it is given, so decoding into a
 * non-empty instance adds to the existing entries.
 */
namespace com.elvitix.mo.message {
[System.Serializable]
public class SCBiographySyncRet : PacketDistributed {
public const int RetCodeFieldNumber = 1;
public const int AttFieldNumber = 2;
public const int BiogInfoListFieldNumber = 3;
private bool hasRetCode_;
private int retCode_;
/// <summary>
/// Backing stores that outside code sees only as read-only views.
/// </summary>
private Google.ProtocolBuffers.Collections.PopsicleList<AttStruct> att_ = new Google.ProtocolBuffers.Collections.PopsicleList<AttStruct>();
private Google.ProtocolBuffers.Collections.PopsicleList<BiographyInfo> biogInfoList_ = new Google.ProtocolBuffers.Collections.PopsicleList<BiographyInfo>();
private int memoizedSerializedSize = -1;
public SCBiographySyncRet () {}
				
				public bool hasRetCode {
get {return hasRetCode_;}
}
/// <summary>
/// retCode, attrs and biogInfoCount are aliases over RetCode, AttList and BiogInfoListCount; the
/// retCode setter goes through SetRetCode, so the presence flag and cache update.
/// </summary>
public int retCode { get { return RetCode; } set { RetCode = value; } }
public int RetCode {
get { return  retCode_; }
set { SetRetCode(value); }
}
public void SetRetCode(int value) {
				    hasRetCode_ = true;
				    memoizedSerializedSize = -1;
retCode_ = value;
				    }
public System.Collections.Generic.IList<AttStruct> attrs { get { return AttList; } }
public System.Collections.Generic.IList<AttStruct> AttList {
get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(att_); }
}
public int AttCount {
get { return att_.Count; }
}
/// <summary>
/// The index must be in 0..AttCount-1; an out-of-range index throws from the list.
/// </summary>
public AttStruct GetAtt (int index) {
				      return att_[index];                          }
public void AddAtt (AttStruct value) {
				      att_.Add(value); memoizedSerializedSize = -1;               }
public System.Collections.Generic.IList<BiographyInfo> BiogInfoListList {
get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(biogInfoList_); }
}
public int biogInfoCount { get { return BiogInfoListCount; } }
public int BiogInfoListCount {
get { return biogInfoList_.Count; }
}
public BiographyInfo GetBiogInfoList (int index) {
				      return biogInfoList_[index];                          }
public void AddBiogInfoList (BiographyInfo value) {
				      biogInfoList_.Add(value); memoizedSerializedSize = -1;               }
				
				public override int SerializedSize () {
				      int size = memoizedSerializedSize;
if (size != -1) return size;
 
size = 0;
if (hasRetCode) {
size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
}
// Each element adds 1 tag byte, its length varint and its body, so three 4-byte elements add 3 ×
// (1 + 1 + 4) = 18. An empty list adds nothing and writes nothing.
foreach (AttStruct element in AttList) {
int msgSize = element.SerializedSize();
size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
}
foreach (BiographyInfo element in BiogInfoListList) {
int msgSize = element.SerializedSize();
size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
}
memoizedSerializedSize = size;
return size;
				    }
public override void WriteTo (Google.ProtocolBuffers.CodedOutputStream output) {
				      int size = SerializedSize();
					if (hasRetCode) {
						output.WriteInt32(1, RetCode);
					}
					// Elements are written in insertion order, each as its own field-2 record
					// rather than packed.
					foreach (AttStruct element in AttList) {
						output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
						output.WriteRawVarint32((uint) element.SerializedSize());
						element.WriteTo(output);
					}
					foreach (BiographyInfo element in BiogInfoListList) {
						output.WriteTag(3, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
						output.WriteRawVarint32((uint) element.SerializedSize());
						element.WriteTo(output);
					}
				}
public override PacketDistributed MergeFrom (Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
SCBiographySyncRet thisMessage = (SCBiographySyncRet) extensionRegistry;
while (true) {
uint tag = input.ReadTag();
switch (tag) {
case 0: return thisMessage;
case 8: {
thisMessage.RetCode = input.ReadInt32();
break;
}
case 18: {
				              AttStruct element = new AttStruct();
					              input.ReadMessage(element);
					              // Tag 18 appends one AttStruct per occurrence, so repeated
					              // records build the list in stream order.
					              thisMessage.AddAtt(element);
					              break;
				            }
case 26: {
				              BiographyInfo element = new BiographyInfo();
					              input.ReadMessage(element);
					              thisMessage.AddBiogInfoList(element);
					              break;
				            }
// Unknown tags are skipped and dropped.
default: { input.SkipField(tag); break; }
}
}
}
public override bool IsInitialized () {
// There is no singular nested message here, so only list elements are checked; a message with
// empty lists is initialized.
foreach (AttStruct element in AttList) {
if (!element.IsInitialized()) return false;
}
foreach (BiographyInfo element in BiogInfoListList) {
if (!element.IsInitialized()) return false;
}
				    return true;
				    }
}
}
