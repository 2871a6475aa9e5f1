/*
 * Wraps a single repeated list of ItemInfo sub-messages under field 1, with the same size cache,
 * length-prefixed writing and tag-driven merging as the other messages. AddItemList appends and
 * clears the cached size. WriteTo emits the items in list order. MergeFrom appends one item per
 * tag-10 entry until tag 0.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
	[global::System.Serializable]
	public class AbyssSetReward : PacketDistributed
	{
		public const int kItemListFieldNumber = 1;
		private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.ItemInfo> itemList_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.ItemInfo>();
		private int memoizedSerializedSize = -1;
		
		public AbyssSetReward() {}
		
		public System.Collections.Generic.IList<global::com.elvitix.mo.message.ItemInfo> ItemListList {
			get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(itemList_); }
		}
		public int ItemListCount {
			get { return itemList_.Count; }
		}
		public global::com.elvitix.mo.message.ItemInfo GetItemList(int index) {
			return itemList_[index];
		}
		/// <summary>
		/// Appending clears the cached size so the next SerializedSize counts the new item.
		/// </summary>
		public void AddItemList(global::com.elvitix.mo.message.ItemInfo value) {
			itemList_.Add(value);
			memoizedSerializedSize = -1;
		}
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			foreach (com.elvitix.mo.message.ItemInfo element in ItemListList) {
				int messageSize = element.SerializedSize();
				// Each item adds one tag byte, a varint length and its body; three items of 4
				// bytes give 3 × (1 + 1 + 4) = 18.
				size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSize) + messageSize;
			}
			
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(pb::CodedOutputStream output) {
			int size = SerializedSize();
			// With no items nothing is written, which matches the size of 0.
			foreach (com.elvitix.mo.message.ItemInfo element in ItemListList) {
				output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
				output.WriteRawVarint32((uint) element.SerializedSize());
				element.WriteTo(output);
			}
		}
		
		/// <summary>
		/// Fills the message passed in, cast to AbyssSetReward; items already in it are kept and
		/// parsed ones are appended after them.
		/// </summary>
		public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
			AbyssSetReward builderResultMessage = (AbyssSetReward)extensionRegistry;
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0:
					{
						return builderResultMessage;
					}
					// Tag 10 is field 1 with wire type 2 (1 << 3 | 2).
					case 10:
					{
						com.elvitix.mo.message.ItemInfo subBuilder = new com.elvitix.mo.message.ItemInfo();
						input.ReadMessage(subBuilder);
						builderResultMessage.AddItemList(subBuilder);
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
		}
		
		/// <summary>
		/// An empty list gives true; otherwise every item must report initialized.
		/// </summary>
		public override bool IsInitialized() {
			foreach (com.elvitix.mo.message.ItemInfo element in ItemListList) {
				if (!element.IsInitialized()) return false;
			}
			return true;
		}
	}
	
}
