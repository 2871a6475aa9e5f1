/*
 * Holds one gang news entry of four optional fields and converts it to and from the
 * protocol-buffer wire format. Each setter marks its field present and clears the cached size.
 * SerializedSize sums only the present fields and caches the total, WriteTo emits the present
 * fields in field-number order, and MergeFrom fills a caller-supplied instance by reading tags
 * until tag 0. A field never set is neither counted nor written, so a receiver sees it as absent
 * rather than as zero.
 */
using System;
using Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
	[Serializable]
	public class GangNewsInfo : PacketDistributed {
		#region Fields

		public const int UniqueIDFieldNumber = 1;
		private bool hasUniqueID;
		private long uniqueID_;

		public const int DicIDFieldNumber = 2;
		private bool hasDicID;
		private int dicID_;

		public const int TimeFieldNumber = 3;
		private bool hasTime;
		private long time_;

		public const int ParamFieldNumber = 4;
		private bool hasParam;
		private string param_ = string.Empty;

		/// <summary>
		/// -1 means "not computed yet". Each setter resets it.
		/// </summary>
		private int memoizedSerializedSize = -1;

		#endregion

		#region 构造体

		public GangNewsInfo() {}

		#endregion

		#region Properties
		public bool HasUniqueID {
			get {
				return hasUniqueID;
			}
		}

		public long UniqueID {
			get {
				return uniqueID_;
			}

			set {
				this.SetUniqueID(value);
			}
		}

		public void SetUniqueID(long value) {
			this.hasUniqueID = true;
			memoizedSerializedSize = -1;
			this.uniqueID_ = value;
		}

		public bool HasDicID {
			get {
				return hasDicID;
			}
		}

		public int DicID {
			get {
				return dicID_;
			}

			set {
				this.SetDicID(value);
			}
		}

		public void SetDicID(int value) {
			this.hasDicID = true;
			memoizedSerializedSize = -1;
			this.dicID_ = value;
		}

		public bool HasTime {
			get {
				return hasTime;
			}
		}

		public long Time {
			get {
				return time_;
			}

			set {
				this.SetTime(value);
			}
		}

		public void SetTime(long value) {
			this.hasTime = true;
			memoizedSerializedSize = -1;
			this.time_ = value;
		}

		public bool HasParam {
			get {
				return hasParam;
			}
		}

		public string Param {
			get {
				return param_;
			}

			set {
				this.SetParam(value);
			}
		}

		public void SetParam(string value) {
			this.hasParam = true;
			memoizedSerializedSize = -1;
			this.param_ = value;
		}
		#endregion

		#region Methods
		public override int SerializedSize() {
			int num = memoizedSerializedSize;
			if (num != -1) {
				return num;
			}

			num = 0;
			if (HasUniqueID) {
				// ComputeInt64Size counts the one-byte tag for field 1 plus the varint of the
				// value; UniqueID 300 takes 1 + 2 = 3 bytes, while a negative long takes the full
				// 10-byte varint plus the tag.
				num += CodedOutputStream.ComputeInt64Size(1, UniqueID);
			}

			if (HasDicID) {
				num += CodedOutputStream.ComputeInt32Size(2, DicID);
			}

			if (HasTime) {
				num += CodedOutputStream.ComputeInt64Size(3, Time);
			}

			if (HasParam) {
				// A string costs its tag byte, a varint length prefix and its UTF-8 bytes, so
				// "abc" gives 1 + 1 + 3 = 5.
				num += CodedOutputStream.ComputeStringSize(4, Param);
			}

			memoizedSerializedSize = num;
			return num;
		}

		public override void WriteTo(CodedOutputStream output) {
			// Calling SerializedSize first fills the cached size, so later size queries on this
			// instance reuse it instead of summing again.
			int _ = this.SerializedSize();
			if (HasUniqueID) {
				output.WriteInt64(1, UniqueID);
			}

			if (HasDicID) {
				output.WriteInt32(2, DicID);
			}

			if (HasTime) {
				output.WriteInt64(3, Time);
			}

			if (HasParam) {
				output.WriteString(4, Param);
			}
		}

		/// <summary>
		/// Fills the instance passed in as extensionRegistry, which must be a GangNewsInfo or the
		/// cast throws. Tags that match no case are skipped by default.
		/// </summary>
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry) {
			GangNewsInfo ret = (GangNewsInfo)extensionRegistry;
			while (true) {
				uint tag = input.ReadTag();
				// A tag is the field number shifted left three bits plus the wire type: 8, 16 and
				// 24 are fields 1 to 3 as varints, and 34 is field 4 (32) plus wire type 2 for a
				// length-delimited string.
				switch (tag) {
					case 0: {
						return ret;
					}

					case 8: {
						// Assigning through the property sets the presence flag and clears the
						// cached size, so a merged value is written back out; a field repeated in
						// the input keeps the last value read.
						ret.UniqueID = input.ReadInt64();
						break;
					}

					case 16: {
						ret.DicID = input.ReadInt32();
						break;
					}

					case 24: {
						ret.Time = input.ReadInt64();
						break;
					}

					case 34: {
						ret.Param = input.ReadString();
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
