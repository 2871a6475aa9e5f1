/*
 * Carries one optional int32 CType as protobuf field 1; the property setter calls SetType, which
 * marks the field present and clears the cached size. SerializedSize counts the field only when it
 * is present and stores the result. WriteTo calls SerializedSize first and then writes tag 1 with
 * the value. MergeFrom reads tag 0x08 into the target and stops at tag 0.
 */
namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public class CSOpenStrongerPoint : PacketDistributed
	{
		public const int CTYPE_FIELD_NUMBER = 1;
		private bool hasCType;
		private int cType_;
		public int CType {
			get { return cType_; }
			set { SetType(value); }
		}
		
		public void SetType(int a) {
			hasCType = true;
			memoizedSerializedSize = -1;
			cType_ = a;
		}
		
		private int memoizedSerializedSize = -1;
	    public bool HasCType {
	        get { return hasCType; }
	    }
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			if (HasCType) {
			  // A CType of 300 gives 1 tag byte + 2 varint bytes = 3.
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, CType);
			}
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			int size = SerializedSize();
			if (HasCType) {
				sw.WriteInt32(1, CType);
			}
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
			CSOpenStrongerPoint cs = (CSOpenStrongerPoint) target;
			
			while (true) {
			  uint tag = read.ReadTag();
			  switch (tag) {
			    case 0x00: {  //0000
			      return cs;
			    }
			    case 0x08: {  //1000
				  cs.CType = read.ReadInt32();
				  break;
				}
			    default: { read.SkipField(tag); break; }
			  }
			}
		}
		
		public override bool IsInitialized() {
			return true;
		}
	}
}
