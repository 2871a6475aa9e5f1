/*
 * Carries a result code, a count, a repeated list of AttStruct messages and a time, and converts
 * them to and from the protocol-buffer wire format. The scalar fields go through Set methods that
 * mark presence and clear the cached size. List entries are appended with AddCostedAtt and read
 * through a read-only view. Serialization writes the nested entries as length-prefixed messages
 * between fields 2 and 4, and IsInitialized requires the result code plus every nested entry to be
 * initialized.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[Serializable]
	public class SCAdvanceATK : PacketDistributed {
		#region Fields

		public const int RetCodeFieldNumber = 1;
		private bool hasRetCode;
		private int retCode_;

		public const int AddAtkCountFieldNumber = 2;
		private bool hasAddAtkCount;
		private int addAtkCount_;

		public const int CostedAttFieldNumber = 3;
		/// <summary>
		/// Entries can only be appended, one per AddCostedAtt call or per tag 26 read, so the list
		/// keeps insertion order and any duplicates.
		/// </summary>
		private PopsicleList<com.elvitix.mo.message.AttStruct> costedAtt_ = new PopsicleList<com.elvitix.mo.message.AttStruct>();

		public const int CanAddAtkTimeFieldNumber = 4;
		private bool hasCanAddAtkTime;
		private long canAddAtkTime_;
		private int memoizedSerializedSize = -1;
		#endregion

		#region 构造体

		public SCAdvanceATK() {}

		#endregion

		#region Properties
		public bool HasRetCode {
			get {
				return hasRetCode;
			}
		}

		public int RetCode {
			get {
				return retCode_;
			}

			set {
				this.SetRetCode(value);
			}
		}

		public void SetRetCode(int value) {
			this.hasRetCode = true;
			memoizedSerializedSize = -1;
			this.retCode_ = value;
		}

		public bool HasAddAtkCount {
			get {
				return hasAddAtkCount;
			}
		}

		public int AddAtkCount {
			get {
				return addAtkCount_;
			}

			set {
				this.SetAddAtkCount(value);
			}
		}

		public void SetAddAtkCount(int value) {
			this.hasAddAtkCount = true;
			memoizedSerializedSize = -1;
			this.addAtkCount_ = value;
		}

		public IList<com.elvitix.mo.message.AttStruct> CostedAttList {
			get {
				return Lists.AsReadOnly(this.costedAtt_);
			}
		}

		public int CostedAttCount {
			get {
				return this.costedAtt_.Count;
			}
		}

		public com.elvitix.mo.message.AttStruct GetCostedAtt(int index) {
			return this.costedAtt_[index];
		}
		public void AddCostedAtt(com.elvitix.mo.message.AttStruct value) {
			this.costedAtt_.Add(value);
			memoizedSerializedSize = -1;
		}

		public bool HasCanAddAtkTime {
			get {
				return hasCanAddAtkTime;
			}
		}

		public long CanAddAtkTime {
			get {
				return canAddAtkTime_;
			}

			set {
				this.SetCanAddAtkTime(value);
			}
		}

		public void SetCanAddAtkTime(long value) {
			this.hasCanAddAtkTime = true;
			memoizedSerializedSize = -1;
			this.canAddAtkTime_ = value;
		}
		#endregion

		#region 方法
		public override int SerializedSize() {
			int num = memoizedSerializedSize;
			if (num != -1) {
				return num;
			}

			num = 0;
			if (HasRetCode) {
				num += CodedOutputStream.ComputeInt32Size(1, RetCode);
			}

			if (HasAddAtkCount) {
				num += CodedOutputStream.ComputeInt32Size(2, AddAtkCount);
			}

			foreach (com.elvitix.mo.message.AttStruct current in CostedAttList) {
				int value = current.SerializedSize();
				// Each entry adds a one-byte tag for field 3, the varint length and the body; a
				// 200-byte entry needs a 2-byte length, so it adds 1 + 2 + 200 = 203.
				num += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint)value) + value;
			}

			if (HasCanAddAtkTime) {
				// The time is a long, so it is sized as a 64-bit varint after all the list
				// entries.
				num += CodedOutputStream.ComputeInt64Size(4, CanAddAtkTime);
			}

			memoizedSerializedSize = num;
			return num;
		}

		public override void WriteTo(CodedOutputStream output) {
			int _ = this.SerializedSize();
			if (HasRetCode) {
				output.WriteInt32(1, RetCode);
			}

			if (HasAddAtkCount) {
				output.WriteInt32(2, AddAtkCount);
			}

			// Entries are written between fields 2 and 4 so the output stays in field-number
			// order, matching the order SerializedSize sums in.
			foreach (com.elvitix.mo.message.AttStruct current in CostedAttList) {
				output.WriteTag(3, WireFormat.WireType.LengthDelimited);
				output.WriteRawVarint32((uint)current.SerializedSize());
				current.WriteTo(output);
			}

			if (HasCanAddAtkTime) {
				output.WriteInt64(4, CanAddAtkTime);
			}
		}

		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry) {
			SCAdvanceATK ret = (SCAdvanceATK)extensionRegistry;
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0:
					{
						return ret;
					}

					case 8:
					{
						ret.RetCode = input.ReadInt32();
						break;
					}

					case 16:
					{
						ret.AddAtkCount = input.ReadInt32();
						break;
					}

					// Tag 26 is field 3 (24) plus wire type 2; each one becomes a fresh AttStruct,
					// which ReadMessage fills and which is then appended.
					case 26:
					{
						com.elvitix.mo.message.AttStruct att = new com.elvitix.mo.message.AttStruct();
						input.ReadMessage(att);
						ret.AddCostedAtt(att);
						break;
					}

					case 32:
					{
						ret.CanAddAtkTime = input.ReadInt64();
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
		}

		public override bool IsInitialized() {
			// RetCode is the only required field here, so a message never given a result code
			// reports uninitialized even if every entry is valid.
			if (!this.hasRetCode) {
				return false;
			}

			foreach (com.elvitix.mo.message.AttStruct current in this.CostedAttList) {
				if (!current.IsInitialized()) {
					return false;
				}
			}

			return true;
		}
		#endregion
	}
}
