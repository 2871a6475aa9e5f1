/*
 * Defines a message with no fields: its size is always 0, WriteTo emits nothing, and MergeFrom
 * only skips input until tag 0.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
	[global::System.Serializable]
	public class CSBiographySync : PacketDistributed
	{
		private int memoizedSerializedSize = -1;
		
		public CSBiographySync() {}
		
		/// <summary>
		/// No field is ever counted, so the value computed and cached is always 0.
		/// </summary>
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			
			memoizedSerializedSize = size;
			return size;
		}
		
		/// <summary>
		/// Nothing is written, so a sent CSBiographySync consists only of whatever framing the
		/// caller adds.
		/// </summary>
		public override void WriteTo(pb::CodedOutputStream output) {
			int size = SerializedSize();
		}
		
		public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
			CSBiographySync builderResultMessage = (CSBiographySync)extensionRegistry;
			// Any nonzero tag has its payload skipped and loops; only end of input
			// (tag 0) returns.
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
		/// With no fields there is nothing to check, so this is always true.
		/// </summary>
		public override bool IsInitialized() {
			return true;
		}
	}
	
}
