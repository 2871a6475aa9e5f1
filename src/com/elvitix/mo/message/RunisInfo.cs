/*
 * Groups an initiator id, a repeated list of RunisRecord messages and a repeated list of int ids,
 * and converts them to and from the protocol-buffer wire format. The lists grow only through
 * AddRecord and AddPids, which also clear the cached size, while the public list properties hand
 * out read-only views. SerializedSize and WriteTo treat each record as a nested length-prefixed
 * message and each id as its own tagged varint. IsInitialized asks every nested record in turn.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[Serializable]
	public class RunisInfo : PacketDistributed {
		#region Fields

		public const int InitiatorFieldNumber = 1;
		private bool hasInitiator;
		private int initiator_;

		public const int RecordFieldNumber = 2;
		private PopsicleList<com.elvitix.mo.message.RunisRecord> record_ = new PopsicleList<com.elvitix.mo.message.RunisRecord>();

		public const int PidsFieldNumber = 3;
		private PopsicleList<int> pids_ = new PopsicleList<int>();
		private int memoizedSerializedSize = -1;
		#endregion

		#region 构造体
		public RunisInfo() {}
		#endregion

		#region Properties
		public bool HasInitiator {
			get {
				return hasInitiator;
			}
		}

		/// <summary>
		/// leaderId forwards to Initiator, so setting it marks field 1 present.
		/// </summary>
		public int leaderId { get { return Initiator; } set { Initiator = value; } }
		public int Initiator {
			get {
				return initiator_;
			}

			set {
				this.SetInitiator(value);
			}
		}

		public void SetInitiator(int value) {
			this.hasInitiator = true;
			memoizedSerializedSize = -1;
			this.initiator_ = value;
		}

		/// <summary>
		/// challenge returns the same read-only view as RecordList, so records cannot be added
		/// through it.
		/// </summary>
		public IList<com.elvitix.mo.message.RunisRecord> challenge { get { return RecordList; } }
		public IList<com.elvitix.mo.message.RunisRecord> RecordList {
			get {
				return Lists.AsReadOnly(this.record_);
			}
		}

		public int RecordCount {
			get {
				return this.record_.Count;
			}
		}

		public com.elvitix.mo.message.RunisRecord GetRecord(int index) {
			return this.record_[index];
		}

		public void AddRecord(com.elvitix.mo.message.RunisRecord value) {
			this.record_.Add(value);
			memoizedSerializedSize = -1;
		}

		// The member ids as the longs the ruins data keeps.
		public IList<long> memberIds { get { var ids = new List<long>(); foreach (int pid in PidsList) ids.Add(pid); return ids; } }
		public IList<int> PidsList {
			get {
				return Lists.AsReadOnly(this.pids_);
			}
		}

		public int PidsCount {
			get {
				return this.pids_.Count;
			}
		}

		public int GetPids(int index) {
			return this.pids_[index];
		}

		public void AddPids(int value) {
			this.pids_.Add(value);
			memoizedSerializedSize = -1;
		}
		#endregion

		#region Methods
		public override int SerializedSize() {
			int num = memoizedSerializedSize;
			if (num != -1) {
				return num;
			}

			num = 0;
			if (HasInitiator) {
				num += CodedOutputStream.ComputeInt32Size(1, Initiator);
			}

			foreach (com.elvitix.mo.message.RunisRecord current in RecordList) {
				int value = current.SerializedSize();
				// Each record costs its tag byte, a varint length prefix and its body, so a 7-byte
				// record adds 1 + 1 + 7 = 9.
				num += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint)value) + value;
			}
			{
				int num2 = 0;
				foreach (int current2 in PidsList) {
					num2 += CodedOutputStream.ComputeInt32SizeNoTag(current2);
				}
				num += num2;
				// Every id is written with its own one-byte tag for field 3, so one byte is added
				// per element; ids 5 and 300 take 1 + 2 varint bytes plus 2 tag bytes, 5 in all.
				num += 1 * this.pids_.Count;
				memoizedSerializedSize = num;
				return num;
			}
		}

		public override void WriteTo(CodedOutputStream output) {
			int _ = this.SerializedSize();
			if (HasInitiator) {
				output.WriteInt32(1, this.Initiator);
			}

			foreach (com.elvitix.mo.message.RunisRecord current in this.RecordList) {
				output.WriteTag(2, WireFormat.WireType.LengthDelimited);
				// The nested size is written before the body so a reader knows where the record
				// ends; the record's own cache makes this second size call cheap.
				output.WriteRawVarint32((uint)current.SerializedSize());
				current.WriteTo(output);
			}

			if (this.pids_.Count > 0) {
				foreach (int current in this.PidsList) {
					output.WriteInt32(3, current);
				}
			}
		}

		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry) {
			RunisInfo ret = (RunisInfo)extensionRegistry;
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0:
					{
						return ret;
					}

					case 8:
					{
						ret.Initiator = input.ReadInt32();
						break;
					}

					case 18:
					{
						// Each tag 18 starts a fresh record, which ReadMessage fills from its
						// length-delimited bytes and which is then appended, so records keep input
						// order.
						com.elvitix.mo.message.RunisRecord record = new com.elvitix.mo.message.RunisRecord();
						input.ReadMessage(record);
						ret.AddRecord(record);
						break;
					}

					case 24:
					{
						// Tag 24 is one id of field 3 as a varint; every occurrence appends, so
						// duplicates are kept.
						ret.AddPids(input.ReadInt32());
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
		}

		public override bool IsInitialized() {
			// An empty record list passes, but any one uninitialized record makes the whole
			// message report uninitialized.
			foreach (com.elvitix.mo.message.RunisRecord current in this.RecordList) {
				if (!current.IsInitialized()) {
					return false;
				}
			}
			return true;
		}
		#endregion
	}
}
