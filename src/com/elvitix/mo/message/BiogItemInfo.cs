/*
 * Holds one biography item entry: an optional int ItemID (field 1) and an optional int State
 * (field 2). Each setter marks its field present and clears the cached size, which SerializedSize
 * rebuilds from the present fields only. MergeFrom reads varint tags 8 and 16 into the message
 * passed in and stops at tag 0.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
	[global::System.Serializable]
	public class BiogItemInfo : PacketDistributed
	{
		public const int kItemIDFieldNumber = 1;
		private bool hasItemID;
		private int itemID_;
		public const int kStateFieldNumber = 2;
		private bool hasState;
		private int state_;
		private int memoizedSerializedSize = -1;
		
		public BiogItemInfo() {}
		
		public bool HasItemID {
			get { return hasItemID; }
		}
		/// <summary>
		/// nItemId is another name for ItemID; writing it goes through SetItemID, so it also marks
		/// field 1 present.
		/// </summary>
		public int nItemId { get { return ItemID; } set { ItemID = value; } }
		public int ItemID {
			get { return itemID_; }
			set { SetItemID(value); }
		}
		public void SetItemID(int value) {
			hasItemID = true;
			memoizedSerializedSize = -1;
			itemID_ = value;
		}
		
		public bool HasState {
			get { return hasState; }
		}
		/// <summary>
		/// nState reads and writes State, and setting it marks field 2 present.
		/// </summary>
		public int nState { get { return State; } set { State = value; } }
		public int State {
			get { return state_; }
			set { SetState(value); }
		}
		public void SetState(int value) {
			hasState = true;
			memoizedSerializedSize = -1;
			state_ = value;
		}
		
		/// <summary>
		/// With ItemID = 5 and State = 1, each field costs one tag byte and one value byte, so the
		/// total is 4. A negative int32 is sign-extended to a 10-byte varint, giving 11 bytes for
		/// that field.
		/// </summary>
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			if (HasItemID) {
				size += pb::CodedOutputStream.ComputeInt32Size(1, ItemID);
			}
			if (HasState) {
				size += pb::CodedOutputStream.ComputeInt32Size(2, State);
			}
			
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(pb::CodedOutputStream output) {
			int size = SerializedSize();
			if (HasItemID) {
				output.WriteInt32(1, ItemID);
			}
			if (HasState) {
				output.WriteInt32(2, State);
			}
		}
		
		/// <summary>
		/// Fills the message passed in, cast to BiogItemInfo; a repeated tag leaves the last value
		/// read.
		/// </summary>
		public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
			BiogItemInfo builderResultMessage = (BiogItemInfo)extensionRegistry;
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0:
					{
						return builderResultMessage;
					}
					case 8:
					{
						builderResultMessage.ItemID = input.ReadInt32();
						break;
					}
					// Tag 16 is field 2, varint (2 << 3 | 0).
					case 16:
					{
						builderResultMessage.State = input.ReadInt32();
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
		}
		
		/// <summary>
		/// Neither field is required, so this is always true.
		/// </summary>
		public override bool IsInitialized() {
			return true;
		}
	}
	
}
