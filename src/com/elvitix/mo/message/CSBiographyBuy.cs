/*
 * Carries one optional int CostDiam under field 1, also reachable as score, with the same cached
 * size, conditional write and tag-8 parse as the other messages.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
	[global::System.Serializable]
	public class CSBiographyBuy : PacketDistributed
	{
		public const int kCostDiamFieldNumber = 1;
		private bool hasCostDiam;
		private int costDiam_;
		private int memoizedSerializedSize = -1;
		
		public CSBiographyBuy() {}
		
		public bool HasCostDiam {
			get { return hasCostDiam; }
		}
		/// <summary>
		/// score reads and writes CostDiam, so setting it marks field 1 present and clears the
		/// cached size.
		/// </summary>
		public int score { get { return CostDiam; } set { CostDiam = value; } }
		public int CostDiam {
			get { return costDiam_; }
			set { SetCostDiam(value); }
		}
		public void SetCostDiam(int value) {
			hasCostDiam = true;
			memoizedSerializedSize = -1;
			costDiam_ = value;
		}
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			// Unset, the message encodes to 0 bytes; CostDiam = 50 gives 1 tag byte + 1 value byte
			// = 2.
			if (HasCostDiam) {
				size += pb::CodedOutputStream.ComputeInt32Size(1, CostDiam);
			}
			
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(pb::CodedOutputStream output) {
			int size = SerializedSize();
			if (HasCostDiam) {
				output.WriteInt32(1, CostDiam);
			}
		}
		
		public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
			CSBiographyBuy builderResultMessage = (CSBiographyBuy)extensionRegistry;
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0:
					{
						return builderResultMessage;
					}
					// Tag 8 is field 1, varint; a repeated field 1 leaves the last value read.
					case 8:
					{
						builderResultMessage.CostDiam = input.ReadInt32();
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
		}
		
		public override bool IsInitialized() {
			return true;
		}
	}
	
}
