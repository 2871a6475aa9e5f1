/*
 * Carries no fields. SerializedSize caches and returns 0, and WriteTo emits nothing. MergeFrom
 * skips every field it meets until ReadTag returns 0 at the end of input, then returns the target
 * unchanged.
 */
namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public class CSGetMRankInfo : PacketDistributed
	{
		
		private int memoizedSerializedSize = -1;
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream sw) {
			int size = SerializedSize();
		}
		
		public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream read, PacketDistributed target) {
			CSGetMRankInfo cs = (CSGetMRankInfo) target;
			
			while (true) {
			  uint tag = read.ReadTag();
			  switch (tag) {
			    case 0x00: {  //0000
			      return cs;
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
