/*
 * An empty message with nothing to size or write, so SerializedSize and WriteTo both produce 0
 * bytes. MergeFrom consumes its input by skipping each field and returns the cast target when
 * ReadTag gives 0. A target of another type throws InvalidCastException.
 */
namespace com.elvitix.mo.message
{
  [global::System.Serializable]
	public class CSRestoreBattle : PacketDistributed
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
			CSRestoreBattle cs = (CSRestoreBattle) target;
			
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
