/*
 * Carries two optional int32 fields, RankType as field 1 and Page as field 2. Each has a presence
 * flag that its setter sets while also clearing the shared cached size. SerializedSize and WriteTo
 * include a field only when its flag is set, and always in the order field 1, then field 2.
 * MergeFrom reads tags 0x08 and 0x10 into the target through the properties, so a field repeated
 * in the input keeps its last value.
 */
namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public class CSNGetRank : PacketDistributed
	{
		public const int RANKTYPE_FIELD_NUMBER = 1;
		private bool hasRankType;
		private int rankType_;
		public int RankType {
			get { return rankType_; }
			set { SetRankType(value); }
		}
		public const int PAGE_FIELD_NUMBER = 2;
		private bool hasPage;
		private int page_;
		public int Page {
			get { return page_; }
			set { SetPage(value); }
		}
		
		public void SetRankType(int ab) {
			hasRankType = true;
			memoizedSerializedSize = -1;
			rankType_ = ab;
		}
		
		
		public void SetPage(int ab) {
			hasPage = true;
			memoizedSerializedSize = -1;
			page_ = ab;
		}
		
		private int memoizedSerializedSize = -1;
	    public bool HasRankType {
	        get { return hasRankType; }
	    }
	    public bool HasPage {
	        get { return hasPage; }
	    }
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			if (HasRankType) {
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RankType);
			}
			// Presence decides, not the value: RankType 2 with Page 0 set gives 2 + 2 = 4 bytes,
			// while leaving Page unset gives 2.
			if (HasPage) {
			  size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, Page);
			}
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			int size = SerializedSize();
			if (HasRankType) {
				sw.WriteInt32(1, RankType);
			}
			if (HasPage) {
				sw.WriteInt32(2, Page);
			}
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
			CSNGetRank cs = (CSNGetRank) target;
			
			while (true) {
			  uint tag = read.ReadTag();
			  switch (tag) {
			    case 0x00: {  //0000
			      return cs;
			    }
			    // 0x08 is field 1 as a varint (1 << 3 | 0 = 8).
			    case 0x08: {  //1000
				  cs.RankType = read.ReadInt32();
				  break;
				}
			    // Tag 0x10 is field 2 with varint wire type. Any other tag matches no case and its
			    // payload is skipped by default.
			    case 0x10: {  //10000
				  cs.Page = read.ReadInt32();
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
