/*
 * Has no fields, so SerializedSize caches and returns 0 and WriteTo writes nothing. MergeFrom
 * still reads the whole input, passing every tag other than 0 to SkipField. It returns the target
 * unchanged once ReadTag reports the end with 0.
 */
namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public class CSRefreshGodsWarsEneInfo : PacketDistributed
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
			CSRefreshGodsWarsEneInfo cs = (CSRefreshGodsWarsEneInfo) target;
			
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
