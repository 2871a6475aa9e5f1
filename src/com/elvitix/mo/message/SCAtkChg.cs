/*
 * Carries a repeated list of int ids and an optional 64-bit time, and converts them to and from
 * the protocol-buffer wire format. Ids are appended only through AddPids, read through a read-only
 * view, and written as one tagged varint per id. The time follows the ids when it is present.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[Serializable]
	public class SCAtkChg : PacketDistributed {
		#region Fields

		public const int PidsFieldNumber = 1;
		private PopsicleList<int> pids_ = new PopsicleList<int>();

		public const int AtkTimeFieldNumber = 2;
		private bool hasAtkTime;
		private long atkTime_;
		private int memoizedSerializedSize = -1;
		#endregion

		#region 构造体

		public SCAtkChg() {}

		#endregion

		#region Properties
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

		public bool HasAtkTime {
			get {
				return hasAtkTime;
			}
		}

		public long AtkTime {
			get {
				return atkTime_;
			}

			set {
				this.SetAtkTime(value);
			}
		}

		public void SetAtkTime(long value) {
			this.hasAtkTime = true;
			memoizedSerializedSize = -1;
			this.atkTime_ = value;
		}
		#endregion

		#region 方法
		public override int SerializedSize() {
			int num = memoizedSerializedSize;
			if (num != -1) {
				return num;
			}

			num = 0;
			int num2 = 0;
			foreach (int current in PidsList) {
				num2 += CodedOutputStream.ComputeInt32SizeNoTag(current);
			}
			num += num2;
			// Each id carries its own one-byte tag for field 1, so three ids 1, 2 and 3 give 3
			// varint bytes plus 3 tag bytes, 6 in all.
			num += 1 * this.pids_.Count;
			if (HasAtkTime) {
				num += CodedOutputStream.ComputeInt64Size(2, AtkTime);
			}

			memoizedSerializedSize = num;
			return num;
		}

		public override void WriteTo(CodedOutputStream output) {
			int _ = this.SerializedSize();
			// With no ids nothing is written for field 1, matching the zero that SerializedSize
			// adds for an empty list.
			if (this.pids_.Count > 0) {
				foreach (int current in PidsList) {
					output.WriteInt32(1, current);
				}
			}
			if (HasAtkTime) {
				output.WriteInt64(2, AtkTime);
			}
		}

		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry) {
			SCAtkChg ret = (SCAtkChg)extensionRegistry;
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0:
					{
						return ret;
					}

					case 8:
					{
						// Every tag 8 appends one id, so the list keeps input order and any
						// repeats.
						ret.AddPids(input.ReadInt32());
						break;
					}

					case 16:
					{
						// Tag 16 is field 2 as a varint, and a later occurrence overwrites the
						// earlier time.
						ret.AtkTime = input.ReadInt64();
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
		}

		public override bool IsInitialized() {
			return true;
		}
		#endregion
	}
}
