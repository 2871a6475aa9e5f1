/*
 * Holds one entry of a daily reward as a protobuf-style message: an optional int SetID (field 1),
 * plus repeated ItemInfo (field 2) and EquipmentInfo (field 3) sub-messages. Setters and Add
 * methods mark the field present and clear the cached size. SerializedSize sums the encoded length
 * of each present field and caches it, and WriteTo emits the same fields in field-number order,
 * each nested message prefixed by its length. MergeFrom reads tags until tag 0 and fills the
 * message passed in as its second argument, appending list entries and overwriting SetID.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
	[global::System.Serializable]
	public class AbyssDailyRewardMsg : PacketDistributed
	{
		public const int kSetIDFieldNumber = 1;
		private bool hasSetID;
		private int setID_;
		public const int kItemListFieldNumber = 2;
		/// <summary>
		/// The backing list is only exposed through a read-only wrapper and the Add method, so the
		/// Add method is the route that also clears the cached size.
		/// </summary>
		private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.ItemInfo> itemList_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.ItemInfo>();
		public const int kEquipListFieldNumber = 3;
		private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.EquipmentInfo> equipList_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.EquipmentInfo>();
		/// <summary>
		/// Cached encoded size; -1 means not yet computed. Each setter resets it, so a change is counted
		/// in later sizes and length prefixes.
		/// </summary>
		private int memoizedSerializedSize = -1;
		
		public AbyssDailyRewardMsg() {}
		
		public bool HasSetID {
			get { return hasSetID; }
		}
		public int SetID {
			get { return setID_; }
			set { SetSetID(value); }
		}
		public void SetSetID(int value) {
			hasSetID = true;
			memoizedSerializedSize = -1;
			setID_ = value;
		}
		
		/// <summary>
		/// Returns a read-only view over itemList_; callers cannot add through it, which keeps
		/// every change going through AddItemList.
		/// </summary>
		public System.Collections.Generic.IList<global::com.elvitix.mo.message.ItemInfo> ItemListList {
			get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(itemList_); }
		}
		public int ItemListCount {
			get { return itemList_.Count; }
		}
		/// <summary>
		/// Indexes straight into the list, so an index outside 0..ItemListCount-1 throws the list's
		/// out-of-range exception.
		/// </summary>
		public global::com.elvitix.mo.message.ItemInfo GetItemList(int index) {
			return itemList_[index];
		}
		/// <summary>
		/// Appends in call order, and that order is kept on the wire; adding the same instance
		/// twice writes it twice.
		/// </summary>
		public void AddItemList(global::com.elvitix.mo.message.ItemInfo value) {
			itemList_.Add(value);
			memoizedSerializedSize = -1;
		}
		
		public System.Collections.Generic.IList<global::com.elvitix.mo.message.EquipmentInfo> EquipListList {
			get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(equipList_); }
		}
		public int EquipListCount {
			get { return equipList_.Count; }
		}
		public global::com.elvitix.mo.message.EquipmentInfo GetEquipList(int index) {
			return equipList_[index];
		}
		public void AddEquipList(global::com.elvitix.mo.message.EquipmentInfo value) {
			equipList_.Add(value);
			memoizedSerializedSize = -1;
		}
		
		/// <summary>
		/// Returns the cached value when it is not -1. Otherwise it adds the size of each present
		/// field and stores the total, so repeat calls cost nothing until a setter or Add clears
		/// the cache.
		/// </summary>
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			if (HasSetID) {
				// Counted only when SetID was set; an unset SetID contributes 0 bytes even though
				// the getter returns 0.
				size += pb::CodedOutputStream.ComputeInt32Size(1, SetID);
			}
			foreach (com.elvitix.mo.message.ItemInfo element in ItemListList) {
				int messageSize = element.SerializedSize();
				// Each entry costs one tag byte, a varint length and the body: an ItemInfo of 5
				// bytes adds 1 + 1 + 5 = 7, and one of 200 bytes adds 1 + 2 + 200 = 203.
				size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSize) + messageSize;
			}
			foreach (com.elvitix.mo.message.EquipmentInfo element in EquipListList) {
				int messageSize = element.SerializedSize();
				size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSize) + messageSize;
			}
			
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(pb::CodedOutputStream output) {
			// Computing the size first fills this message's cache and each nested element's cache
			// before any bytes go out.
			int size = SerializedSize();
			if (HasSetID) {
				output.WriteInt32(1, SetID);
			}
			foreach (com.elvitix.mo.message.ItemInfo element in ItemListList) {
				output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
				// The length prefix comes from the element's SerializedSize, so it matches the
				// byte count of the element's WriteTo only while that element is not changed
				// between the two calls.
				output.WriteRawVarint32((uint) element.SerializedSize());
				element.WriteTo(output);
			}
			foreach (com.elvitix.mo.message.EquipmentInfo element in EquipListList) {
				output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
				output.WriteRawVarint32((uint) element.SerializedSize());
				element.WriteTo(output);
			}
		}
		
		/// <summary>
		/// The second argument is the message being filled, not a registry; it is cast to
		/// AbyssDailyRewardMsg, so any other PacketDistributed type throws InvalidCastException.
		/// </summary>
		public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
			AbyssDailyRewardMsg builderResultMessage = (AbyssDailyRewardMsg)extensionRegistry;
			while (true) {
				uint tag = input.ReadTag();
				// Unrecognised tags have their payload skipped by default.
				switch (tag) {
					case 0:
					{
						return builderResultMessage;
					}
					// Tag 8 is field 1 with wire type 0 (1 << 3 | 0); a repeated field 1 in the
					// input leaves the last value.
					case 8:
					{
						builderResultMessage.SetID = input.ReadInt32();
						break;
					}
					// Tag 18 is field 2 with wire type 2 (2 << 3 | 2); each occurrence reads one
					// length-delimited ItemInfo and appends it.
					case 18:
					{
						com.elvitix.mo.message.ItemInfo subBuilder = new com.elvitix.mo.message.ItemInfo();
						input.ReadMessage(subBuilder);
						builderResultMessage.AddItemList(subBuilder);
						break;
					}
					// Tag 26 is field 3, length-delimited (3 << 3 | 2); each occurrence appends
					// one EquipmentInfo.
					case 26:
					{
						com.elvitix.mo.message.EquipmentInfo subBuilder = new com.elvitix.mo.message.EquipmentInfo();
						input.ReadMessage(subBuilder);
						builderResultMessage.AddEquipList(subBuilder);
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
		}
		
		/// <summary>
		/// SetID is not required; the result is false only if some nested item or equipment reports
		/// not initialized, and empty lists give true.
		/// </summary>
		public override bool IsInitialized() {
			foreach (com.elvitix.mo.message.ItemInfo element in ItemListList) {
				if (!element.IsInitialized()) return false;
			}
			foreach (com.elvitix.mo.message.EquipmentInfo element in EquipListList) {
				if (!element.IsInitialized()) return false;
			}
			return true;
		}
	}
	
}
