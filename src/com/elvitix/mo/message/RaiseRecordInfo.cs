/*
 * Carries one record of a player id, a type, a time and a name, and converts it to and from the
 * protocol-buffer wire format. Fields 1 to 3 use Set methods and carry alias properties that share
 * their storage, while field 4 has its own flag and backing field. Each change clears the cached
 * size that SerializedSize fills. WriteTo and MergeFrom handle the fields in number order.
 */
using System;
using Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
	[Serializable]
	public class RaiseRecordInfo : PacketDistributed {
		#region Fields

		public const int PidFieldNumber = 1;
		private bool hasPid;
		private int pid_;

		public const int TypeFieldNumber = 2;
		private bool hasType;
		private int type_;

		public const int TimeFieldNumber = 3;
		private bool hasTime;
		private long time_;
		/// <summary>
		/// Caches the serialized size, -1 until the first computation, and is cleared by the setters.
		/// </summary>
		private int memoizedSerializedSize = -1;
		#endregion

		#region 构造体
		public RaiseRecordInfo() {}

		#endregion

		#region Properties
		public bool HasPid {
			get {
				return hasPid;
			}
		}

		/// <summary>
		/// roleId and guid both forward to Pid, so all three names read and set the same field 1.
		/// </summary>
		public int roleId { get { return Pid; } set { Pid = value; } }
		public int guid { get { return Pid; } set { Pid = value; } }
		public int Pid {
			get {
				return pid_;
			}
			
			set {
				this.SetPid(value);
			}
		}
		
		public void SetPid(int value) {
			this.hasPid = true;
			memoizedSerializedSize = -1;
			this.pid_ = value;
		}

		public bool HasType {
			get {
				return hasType;
			}
		}

		/// <summary>
		/// displayType forwards to Type, so setting it marks field 2 present.
		/// </summary>
		public int displayType { get { return Type; } set { Type = value; } }
		public int Type {
			get {
				return type_;
			}
			
			set {
				this.SetType(value);
			}
		}
		
		public void SetType(int value) {
			this.hasType = true;
			memoizedSerializedSize = -1;
			this.type_ = value;
		}

		public bool HasTime {
			get {
				return hasTime;
			}
		}

		/// <summary>
		/// startTime and time both forward to Time, field 3, which is sized and written as a 64-bit
		/// varint.
		/// </summary>
		public long startTime { get { return Time; } set { Time = value; } }
		public long time { get { return Time; } set { Time = value; } }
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
		#endregion

		#region Methods
		private bool hasName_;
		private string name_ = string.Empty;
		/// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
		public string name { get { return name_; } set { hasName_ = true; name_ = value; memoizedSerializedSize = -1; } }
		public override int SerializedSize() {
			int num = memoizedSerializedSize;
			if (num != -1) {
				return num;
			}

			num = 0;
			if (HasPid) {
				num += CodedOutputStream.ComputeInt32Size(1, Pid);
			}

			if (HasType) {
				num += CodedOutputStream.ComputeInt32Size(2, Type);
			}

			if (HasTime) {
				num += CodedOutputStream.ComputeInt64Size(3, Time);
			}

			// The name is counted only once its flag is set, at a tag byte plus its length prefix
			// and bytes.
			if (hasName_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(4, name_);
			memoizedSerializedSize = num;
			return num;
		}

		public override void WriteTo(CodedOutputStream output) {
			int _ = this.SerializedSize();
			if (HasPid) {
				output.WriteInt32(1, Pid);
			}

			if (HasType) {
				output.WriteInt32(2, Type);
			}

			if (HasTime) {
				output.WriteInt64(3, Time);
			}
			if (hasName_) output.WriteString(4, name_);
		}

		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry) {
			RaiseRecordInfo ret = (RaiseRecordInfo)extensionRegistry;
			// Resetting the cache here matters for tag 34, which writes name_ directly and so
			// skips the name setter's own reset.
			ret.memoizedSerializedSize = -1;
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0: {
						return ret;
					}

					case 8: {
						ret.Pid = input.ReadInt32();
						break;
					}

					case 16: {
						ret.Type = input.ReadInt32();
						break;
					}

					case 24: {
						ret.Time = input.ReadInt64();
						break;
					}
					// Tag 34 is field 4 (32) plus wire type 2 for a length-delimited string.
					case 34: { ret.hasName_ = true; ret.name_ = input.ReadString(); break; }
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
