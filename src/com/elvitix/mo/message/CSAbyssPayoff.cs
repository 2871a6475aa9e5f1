/*
 * Carries a result report with an int CopyID (field 1), an int Result (field 2), repeated
 * SDataStruct entries (field 3) and an int Lyljlv (field 4). Each scalar is counted and written
 * only when its setter has run, and the entries follow in list order, each with a length prefix.
 * The cached size is cleared by every setter and by AddSData. MergeFrom fills the message passed
 * in until tag 0, overwriting scalars and appending entries.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
	[global::System.Serializable]
	public class CSAbyssPayoff : PacketDistributed
	{
		public const int kCopyIDFieldNumber = 1;
		private bool hasCopyID;
		private int copyID_;
		public const int kResultFieldNumber = 2;
		private bool hasResult;
		private int result_;
		public const int kSDataFieldNumber = 3;
		/// <summary>
		/// Entries are appended only through AddSData, which also clears the cached size; SDataList
		/// returns a read-only view.
		/// </summary>
		private Google.ProtocolBuffers.Collections.PopsicleList<com.elvitix.mo.message.SDataStruct> sData_ = new Google.ProtocolBuffers.Collections.PopsicleList<com.elvitix.mo.message.SDataStruct>();
		public const int klyljlvFieldNumber = 4;
		/// <summary>
		/// The presence flag for field 4, read by HasLyljlv and set by SetLyljlv.
		/// </summary>
		private bool haslyljlv;
		private int lyljlv_;
		private int memoizedSerializedSize = -1;
		
		public CSAbyssPayoff() {}
		
		public bool HasCopyID {
			get { return hasCopyID; }
		}
		public int CopyID {
			get { return copyID_; }
			set { SetCopyID(value); }
		}
		public void SetCopyID(int value) {
			hasCopyID = true;
			memoizedSerializedSize = -1;
			copyID_ = value;
		}
		
		public bool HasResult {
			get { return hasResult; }
		}
		public int Result {
			get { return result_; }
			set { SetResult(value); }
		}
		public void SetResult(int value) {
			hasResult = true;
			memoizedSerializedSize = -1;
			result_ = value;
		}
		
		public System.Collections.Generic.IList<global::com.elvitix.mo.message.SDataStruct> SDataList {
			get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(sData_); }
		}
		public int SDataCount {
			get { return sData_.Count; }
		}
		public global::com.elvitix.mo.message.SDataStruct GetSData(int index) {
			return sData_[index];
		}
		public void AddSData(global::com.elvitix.mo.message.SDataStruct value) {
			sData_.Add(value);
			memoizedSerializedSize = -1;
		}
		
		public bool HasLyljlv {
			get { return haslyljlv; }
		}
		public int Lyljlv {
			get { return lyljlv_; }
			set { SetLyljlv(value); }
		}
		public void SetLyljlv(int value) {
			haslyljlv = true;
			memoizedSerializedSize = -1;
			lyljlv_ = value;
		}
		
		/// <summary>
		/// With CopyID = 10, Result = 1, no entries and Lyljlv = 3, each scalar takes 1 tag byte +
		/// 1 value byte, so the total is 6.
		/// </summary>
		public override int SerializedSize() {
			int size = memoizedSerializedSize;
			if (size != -1) return size;
			
			size = 0;
			if (HasCopyID) {
				size += pb::CodedOutputStream.ComputeInt32Size(1, CopyID);
			}
			if (HasResult) {
				size += pb::CodedOutputStream.ComputeInt32Size(2, Result);
			}
			foreach (com.elvitix.mo.message.SDataStruct element in SDataList) {
				int messageSize = element.SerializedSize();
				// Each entry adds 1 tag byte, a varint length and its body; an entry of 130 bytes
				// adds 1 + 2 + 130 = 133.
				size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSize) + messageSize;
			}
			if (HasLyljlv) {
				size += pb::CodedOutputStream.ComputeInt32Size(4, Lyljlv);
			}
			
			memoizedSerializedSize = size;
			return size;
		}
		
		public override void WriteTo(pb::CodedOutputStream output) {
			// Filling the cache here also fills each entry's cache, so the length prefixes below
			// are read from the cache.
			int size = SerializedSize();
			if (HasCopyID) {
				output.WriteInt32(1, CopyID);
			}
			if (HasResult) {
				output.WriteInt32(2, Result);
			}
			foreach (com.elvitix.mo.message.SDataStruct element in SDataList) {
				output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
				output.WriteRawVarint32((uint) element.SerializedSize());
				element.WriteTo(output);
			}
			// Field 4 is written after the entries, in field-number order, matching the order in
			// which SerializedSize counts it.
			if (HasLyljlv) {
				output.WriteInt32(4, Lyljlv);
			}
		}
		
		/// <summary>
		/// Fills the message passed in, cast to CSAbyssPayoff; entries already present are kept and
		/// parsed ones follow them.
		/// </summary>
		public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
			CSAbyssPayoff builderResultMessage = (CSAbyssPayoff)extensionRegistry;
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0:
					{
						return builderResultMessage;
					}
					case 8:
					{
						builderResultMessage.CopyID = input.ReadInt32();
						break;
					}
					case 16:
					{
						builderResultMessage.Result = input.ReadInt32();
						break;
					}
					// Tag 26 is field 3, length-delimited (3 << 3 | 2); each occurrence appends
					// one SDataStruct.
					case 26:
					{
						com.elvitix.mo.message.SDataStruct subBuilder = new com.elvitix.mo.message.SDataStruct();
						input.ReadMessage(subBuilder);
						builderResultMessage.AddSData(subBuilder);
						break;
					}
					// Tag 32 is field 4, varint (4 << 3 | 0).
					case 32:
					{
						builderResultMessage.Lyljlv = input.ReadInt32();
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
		}
		
		/// <summary>
		/// The scalars are optional; the result is false only if some entry reports not
		/// initialized.
		/// </summary>
		public override bool IsInitialized() {
			foreach (com.elvitix.mo.message.SDataStruct element in SDataList) {
				if (!element.IsInitialized()) return false;
			}
			return true;
		}
	}
	
}
