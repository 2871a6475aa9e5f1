/*
 * Defines a message with no fields: it always sizes to 0, writes no bytes, and parsing skips every
 * field until tag 0.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
	[global::System.Serializable]
	public class CSCheckRunis : PacketDistributed
	{
		private int memoizedSerializedSize = -1;
		
		public CSCheckRunis() {}
		
		/// <summary>
		/// With no fields the cached size is always 0 once computed.
		/// </summary>
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			
			memoizedSerializedSize = size;
			return size;
		}
		
		/// <summary>
		/// Writes no bytes, which matches the size of 0.
		/// </summary>
		public override void WriteTo(pb::CodedOutputStream output) {
			int size = SerializedSize();
		}
		
		public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
			CSCheckRunis builderResultMessage = (CSCheckRunis)extensionRegistry;
			// Only tag 0 ends the loop; any other tag is ignored and its data skipped.
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0:
					{
						return builderResultMessage;
					}
					default: { input.SkipField(tag); break; }
				}
			}
		}
		
		/// <summary>
		/// There are no fields to require, so this always returns true.
		/// </summary>
		public override bool IsInitialized() {
			return true;
		}
	}
	
}
