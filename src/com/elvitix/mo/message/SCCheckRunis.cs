/*
 * Protobuf reply with an optional int result code (field 1), an embedded RandCopyInfo (field 2)
 * and a repeated SDataStruct list (field 3), also exposed through the aliases err_code, cItemUnion
 * and tasks. Setters and AddSDatas mark presence and clear the cached size. SerializedSize and
 * WriteTo cover the fields in number order, and MergeFrom decodes into a caller-supplied instance
 * until tag 0.
 */
namespace com.elvitix.mo.message {
[System.Serializable]
public class SCCheckRunis : PacketDistributed {
public const int RetCodeFieldNumber = 1;
public const int RandCopyFieldNumber = 2;
public const int SDatasFieldNumber = 3;
private bool hasRetCode_;
private int retCode_;
private bool hasRandCopy_;
/// <summary>
/// Non-null from the start, so field 2 is always sized and written, even when hasRandCopy is false.
/// </summary>
private RandCopyInfo randCopy_ = new RandCopyInfo();
private Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> sDatas_ = new Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct>();
private int memoizedSerializedSize = -1;
public SCCheckRunis () {}
				
				public bool hasRetCode {
get {return hasRetCode_;}
}
/// <summary>
/// Read-only alias of RetCode.
/// </summary>
public int err_code { get { return RetCode; } }
public int RetCode {
get { return  retCode_; }
set { SetRetCode(value); }
}
public void SetRetCode(int value) {
				    hasRetCode_ = true;
				    memoizedSerializedSize = -1;
retCode_ = value;
				    }
public bool hasRandCopy {
get {return hasRandCopy_;}
}
/// <summary>
/// Returns the same object as RandCopy, so changes to its contents bypass SetRandCopy; hasRandCopy
/// and the cached size stay as they were.
/// </summary>
public RandCopyInfo cItemUnion { get { return RandCopy; } }
public RandCopyInfo RandCopy {
get { return  randCopy_; }
set { SetRandCopy(value); }
}
public void SetRandCopy(RandCopyInfo value) {
				    hasRandCopy_ = true;
				    memoizedSerializedSize = -1;
randCopy_ = value;
				    }
/// <summary>
/// The same read-only view as SDatasList.
/// </summary>
public System.Collections.Generic.IList<SDataStruct> tasks { get { return SDatasList; } }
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
				
				public override int SerializedSize () {
				      int size = memoizedSerializedSize;
if (size != -1) return size;
 
size = 0;
if (hasRetCode) {
size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
}
{
// Field 2 costs tag + length varint + body. A 130-byte RandCopyInfo adds 1 + 2 + 130 = 133,
// because lengths over 127 need two varint bytes.
int msgSize = RandCopy.SerializedSize();
size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
}
foreach (SDataStruct element in SDatasList) {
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
					// Written unconditionally, in line with SerializedSize, so the computed size
					// and the bytes written agree.
					output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
					output.WriteRawVarint32((uint) RandCopy.SerializedSize());
					RandCopy.WriteTo(output);
					foreach (SDataStruct element in SDatasList) {
						output.WriteTag(3, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
						output.WriteRawVarint32((uint) element.SerializedSize());
						element.WriteTo(output);
					}
				}
public override PacketDistributed MergeFrom (Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
SCCheckRunis thisMessage = (SCCheckRunis) extensionRegistry;
while (true) {
uint tag = input.ReadTag();
switch (tag) {
case 0: return thisMessage;
case 8: {
thisMessage.RetCode = input.ReadInt32();
break;
}
// Tag 18 here is field 2 (RandCopyInfo); a later occurrence replaces the earlier one.
case 18: {
RandCopyInfo element = new RandCopyInfo();
					              input.ReadMessage(element);
thisMessage.RandCopy = element;
break;
}
// Tag 26 is field 3, length-delimited; each occurrence appends one SDataStruct.
case 26: {
				              SDataStruct element = new SDataStruct();
					              input.ReadMessage(element);
					              thisMessage.AddSDatas(element);
					              break;
				            }
default: { input.SkipField(tag); break; }
}
}
}
public override bool IsInitialized () {
// RandCopy is checked only when marked present, while every list entry is always checked.
if (hasRandCopy) {
if (!RandCopy.IsInitialized()) return false;
} 					    foreach (SDataStruct element in SDatasList) {
if (!element.IsInitialized()) return false;
}
				    return true;
				    }
}
}
