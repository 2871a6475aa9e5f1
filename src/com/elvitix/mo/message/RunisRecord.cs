/*
 * Holds one record of up to seven optional int or long fields and converts it to and from the
 * protocol-buffer wire format; RunisInfo nests these as its repeated field 2. Fields 1 to 4 go
 * through Set methods and have lowercase aliases that share their storage, while fields 5 to 7
 * keep their own backing fields and flags. SerializedSize caches a sum over the present fields,
 * WriteTo emits them in number order, and MergeFrom reads tags into a passed instance until tag 0.
 */
using System;
using Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
	[Serializable]
	public class RunisRecord : PacketDistributed {
		#region Fields

		public const int CopySNFieldNumber = 1;
		private bool hasCopySN;
		private int copySN_;

		public const int ChgIDFieldNumber = 2;
		private bool hasChgID;
		private int chgID_;

		public const int ChgTimeFieldNumber = 3;
		private bool hasChgTime;
		private long chgTime_;

		public const int StateFieldNumber = 4;
		private bool hasState;
		private int state_;
		/// <summary>
		/// A value of -1 marks the size as not yet computed; every setter and MergeFrom reset it so
		/// that a stale total is not reused.
		/// </summary>
		private int memoizedSerializedSize = -1;
		#endregion

		#region 构造体

		public RunisRecord() {}

		#endregion

		#region Properties
		public bool HasCopySN {
			get {
				return hasCopySN;
			}
		}

		/// <summary>
		/// id forwards to CopySN, so setting it marks field 1 present and clears the cache.
		/// </summary>
		public int id { get { return CopySN; } set { CopySN = value; } }
		public int CopySN {
			get {
				return copySN_;
			}
			
			set {
				this.SetCopySN(value);
			}
		}
		
		public void SetCopySN(int value) {
			this.hasCopySN = true;
			memoizedSerializedSize = -1;
			this.copySN_ = value;
		}

		public bool HasChgID {
			get {
				return hasChgID;
			}
		}

		/// <summary>
		/// playerId forwards to ChgID, field 2.
		/// </summary>
		public int playerId { get { return ChgID; } set { ChgID = value; } }
		public int ChgID {
			get {
				return chgID_;
			}
			
			set {
				this.SetChgID(value);
			}
		}
		
		public void SetChgID(int value) {
			this.hasChgID = true;
			memoizedSerializedSize = -1;
			this.chgID_ = value;
		}

		public bool HasChgTime {
			get {
				return hasChgTime;
			}
		}

		/// <summary>
		/// index is a long that reads and sets ChgTime, field 3.
		/// </summary>
		public long index { get { return ChgTime; } set { ChgTime = value; } }
		public long ChgTime {
			get {
				return chgTime_;
			}
			
			set {
				this.SetChgTime(value);
			}
		}
		
		public void SetChgTime(long value) {
			this.hasChgTime = true;
			memoizedSerializedSize = -1;
			this.chgTime_ = value;
		}

		public bool HasState {
			get {
				return hasState;
			}
		}

		/// <summary>
		/// state differs from State only in case and shares field 4's value and flag.
		/// </summary>
		public int state { get { return State; } set { State = value; } }
		public int State {
			get {
				return state_;
			}
			
			set {
				this.SetState(value);
			}
		}
		
		public void SetState(int value) {
			this.hasState = true;
			memoizedSerializedSize = -1;
			this.state_ = value;
		}
		#endregion

		#region Methods
		private bool hasForever_;
		private int forever_;
		/// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
		public int forever { get { return forever_; } set { hasForever_ = true; forever_ = value; memoizedSerializedSize = -1; } }
		private bool hasWave_;
		private int wave_;
		/// <summary>Field 6, which the client reads and no other field of this message holds.</summary>
		public int wave { get { return wave_; } set { hasWave_ = true; wave_ = value; memoizedSerializedSize = -1; } }
		private bool hasResult_;
		private int result_;
		/// <summary>Field 7, which the client reads and no other field of this message holds.</summary>
		public int result { get { return result_; } set { hasResult_ = true; result_ = value; memoizedSerializedSize = -1; } }
		public override int SerializedSize() {
			int num = memoizedSerializedSize;
			if (num != -1) {
				return num;
			}

			num = 0;
			if (HasCopySN) {
				num += CodedOutputStream.ComputeInt32Size(1, CopySN);
			}

			if (HasChgID) {
				num += CodedOutputStream.ComputeInt32Size(2, ChgID);
			}

			if (HasChgTime) {
				// Each further 7 bits of a value's magnitude adds a varint byte, so a time below
				// 128 takes 1 byte plus the tag, and larger values take up to 10.
				num += CodedOutputStream.ComputeInt64Size(3, ChgTime);
			}

			if (HasState) {
				num += CodedOutputStream.ComputeInt32Size(4, State);
			}

			// Fields 5 to 7 are summed from their backing fields and counted only while their
			// flags are set.
			if (hasForever_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, forever_);
			if (hasWave_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, wave_);
			if (hasResult_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(7, result_);
			memoizedSerializedSize = num;
			return num;
		}

		public override void WriteTo(CodedOutputStream output) {
			int _ = this.SerializedSize();
			if (HasCopySN) {
				output.WriteInt32(1, CopySN);
			}

			if (HasChgID) {
				output.WriteInt32(2, ChgID);
			}

			if (HasChgTime) {
				output.WriteInt64(3, ChgTime);
			}

			if (HasState) {
				output.WriteInt32(4, State);
			}
			// These follow field 4 so the output stays in ascending field-number order.
			if (hasForever_) output.WriteInt32(5, forever_);
			if (hasWave_) output.WriteInt32(6, wave_);
			if (hasResult_) output.WriteInt32(7, result_);
		}

		/// <summary>
		/// Reads into the passed instance until tag 0. Tags 8 to 32 are fields 1 to 4 as varints,
		/// and unknown tags are skipped by default.
		/// </summary>
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry) {
			RunisRecord ret = (RunisRecord)extensionRegistry;
			// Resetting the cache covers tags 40 to 56, which assign backing fields directly
			// without the setters' reset.
			ret.memoizedSerializedSize = -1;
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0: {
						return ret;
					}

					case 8: {
						ret.CopySN = input.ReadInt32();
						break;
					}

					case 16: {
						ret.ChgID = input.ReadInt32();
						break;
					}

					case 24: {
						ret.ChgTime = input.ReadInt64();
						break;
					}

					case 32: {
						ret.State = input.ReadInt32();
						break;
					}
					// Tags 40, 48 and 56 are fields 5, 6 and 7 as varints (5 × 8 = 40).
					case 40: { ret.hasForever_ = true; ret.forever_ = input.ReadInt32(); break; }
					case 48: { ret.hasWave_ = true; ret.wave_ = input.ReadInt32(); break; }
					case 56: { ret.hasResult_ = true; ret.result_ = input.ReadInt32(); break; }
					default: { input.SkipField(tag); break; }
				}
			}
		}

		/// <summary>
		/// No field is required, so any record, including an empty one, passes.
		/// </summary>
		public override bool IsInitialized() {
			return true;
		}
		#endregion
	}
}
