/*
 * Combines one CopyRewardDataMsg (field 1) with a repeated list of AbyssDailyRewardMsg entries
 * (field 2), sized, written and parsed in the same protobuf style as its nested messages. Field 1
 * always holds an instance, and it is counted and written on every call whether or not it was set.
 * The daily entries are written in list order after it, each prefixed with its length. MergeFrom
 * fills the message passed in, replacing field 1 and appending daily entries until tag 0.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
	[global::System.Serializable]
	public class AbyssRewardDataMsg : PacketDistributed
	{
		public const int kComonRewardFieldNumber = 1;
		private bool hasComonReward;
		/// <summary>
		/// Starts as a fresh instance, so ComonReward returns an object before any setter runs and
		/// SerializedSize can call into it.
		/// </summary>
		private com.elvitix.mo.message.CopyRewardDataMsg comonReward_ = new com.elvitix.mo.message.CopyRewardDataMsg();
		public const int kDailyRewardFieldNumber = 2;
		/// <summary>
		/// Daily entries keep their insertion order, and WriteTo emits them in that order.
		/// </summary>
		private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.AbyssDailyRewardMsg> dailyReward_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.AbyssDailyRewardMsg>();
		private int memoizedSerializedSize = -1;
		
		public AbyssRewardDataMsg() {}
		
		public bool HasComonReward {
			get { return hasComonReward; }
		}
		public com.elvitix.mo.message.CopyRewardDataMsg ComonReward {
			get { return comonReward_; }
			set { SetComonReward(value); }
		}
		/// <summary>
		/// Replaces the reference outright rather than merging into the existing nested message.
		/// </summary>
		public void SetComonReward(com.elvitix.mo.message.CopyRewardDataMsg value) {
			hasComonReward = true;
			memoizedSerializedSize = -1;
			comonReward_ = value;
		}
		
		public System.Collections.Generic.IList<global::com.elvitix.mo.message.AbyssDailyRewardMsg> DailyRewardList {
			get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(dailyReward_); }
		}
		public int DailyRewardCount {
			get { return dailyReward_.Count; }
		}
		public global::com.elvitix.mo.message.AbyssDailyRewardMsg GetDailyReward(int index) {
			return dailyReward_[index];
		}
		public void AddDailyReward(global::com.elvitix.mo.message.AbyssDailyRewardMsg value) {
			dailyReward_.Add(value);
			memoizedSerializedSize = -1;
		}
		
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			{
				int messageSize = ComonReward.SerializedSize();
				size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSize) + messageSize;
			}
			foreach (com.elvitix.mo.message.AbyssDailyRewardMsg element in DailyRewardList) {
				int messageSize = element.SerializedSize();
				size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSize) + messageSize;
			}
			
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(pb::CodedOutputStream output) {
			int size = SerializedSize();
			// Written unconditionally to match the unconditional count in SerializedSize; adding a
			// presence check in one place but not the other would make the total disagree with the
			// bytes written.
			output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
			output.WriteRawVarint32((uint) ComonReward.SerializedSize());
			ComonReward.WriteTo(output);
			foreach (com.elvitix.mo.message.AbyssDailyRewardMsg element in DailyRewardList) {
				output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
				output.WriteRawVarint32((uint) element.SerializedSize());
				element.WriteTo(output);
			}
		}
		
		public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
			AbyssRewardDataMsg builderResultMessage = (AbyssRewardDataMsg)extensionRegistry;
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0:
					{
						return builderResultMessage;
					}
					// Tag 10 is field 1, length-delimited (1 << 3 | 2). A second field 1 in the
					// input replaces the first object rather than merging into it.
					case 10:
					{
						com.elvitix.mo.message.CopyRewardDataMsg subBuilder = new com.elvitix.mo.message.CopyRewardDataMsg();
						input.ReadMessage(subBuilder);
						builderResultMessage.ComonReward = subBuilder;
						break;
					}
					// Tag 18 is field 2, length-delimited; each occurrence appends one
					// AbyssDailyRewardMsg.
					case 18:
					{
						com.elvitix.mo.message.AbyssDailyRewardMsg subBuilder = new com.elvitix.mo.message.AbyssDailyRewardMsg();
						input.ReadMessage(subBuilder);
						builderResultMessage.AddDailyReward(subBuilder);
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
		}
		
		public override bool IsInitialized() {
			// Field 1 is checked only when it was flagged present, so the default instance is not
			// inspected even though WriteTo still writes it.
			if (HasComonReward && !ComonReward.IsInitialized()) return false;
			foreach (com.elvitix.mo.message.AbyssDailyRewardMsg element in DailyRewardList) {
				if (!element.IsInitialized()) return false;
			}
			return true;
		}
	}
	
}
