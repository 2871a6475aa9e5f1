/*
 * Carries one optional int32 RType as protobuf field 1. The RType setter routes through SetType,
 * which marks the field present and clears the cached size. SerializedSize and WriteTo include the
 * field only when that flag is set. MergeFrom reads it back from tag 0x08 and keeps the last value
 * if the field repeats.
 */
namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public class CSGetReward : PacketDistributed
	{
		public const int RTYPE_FIELD_NUMBER = 1;
		private bool hasRType;
		private int rType_;
		public int RType {
			get { return rType_; }
			set { SetType(value); }
		}
		
		public void SetType(int a) {
			hasRType = true;
			memoizedSerializedSize = -1;
			rType_ = a;
		}
		
		private int memoizedSerializedSize = -1;
	    public bool HasRType {
	        get { return hasRType; }
	    }
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			if (HasRType) {
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RType);
			}
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			int size = SerializedSize();
			if (HasRType) {
				sw.WriteInt32(1, RType);
			}
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
			CSGetReward cs = (CSGetReward) target;
			
			while (true) {
			  uint tag = read.ReadTag();
			  switch (tag) {
			    case 0x00: {  //0000
			      return cs;
			    }
			    case 0x08: {  //1000
				  // Assigning through the property sets the presence flag, so a field read from
				  // input is written again by WriteTo.
				  cs.RType = read.ReadInt32();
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
