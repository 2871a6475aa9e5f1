/*
 * Carries no fields: its size is always 0 and WriteTo emits no bytes. MergeFrom skips any field in
 * the input until ReadTag returns 0 at the end, then returns the target as it was.
 */
namespace com.elvitix.mo.message
{
	[global::System.Serializable]
	public class CSPing : PacketDistributed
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
			CSPing cs = (CSPing) target;
			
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
