/*
 * Carries a nested GBossChgInfo and a 64-bit value, and converts them to and from the
 * protocol-buffer wire format. The nested message starts as a new empty instance, and
 * SerializedSize and WriteTo include it as field 1 whether or not it was set; field 2 is written
 * only once set. MergeFrom replaces the nested instance wholesale when tag 10 appears.
 */
using System;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[Serializable]
	public class SCAtkBoss : PacketDistributed {
		#region Fields

		public const int AttackerFieldNumber = 1;
		private bool hasAttacker;
		/// <summary>
		/// Starting with a new instance keeps Attacker non-null, so the size and write code can
		/// call into it before any value is set.
		/// </summary>
		private com.elvitix.mo.message.GBossChgInfo attacker_ = new com.elvitix.mo.message.GBossChgInfo();

		public const int CurBloodFieldNumber = 2;
		private bool hasCurBlood;
		private long curBlood_;
		private int memoizedSerializedSize = -1;
		#endregion

		#region 构造体

		public SCAtkBoss() {}

		#endregion

		#region Properties
		public bool HasAttacker {
			get {
				return hasAttacker;
			}
		}

		public com.elvitix.mo.message.GBossChgInfo Attacker {
			get {
				return attacker_;
			}
			
			set {
				this.SetAttacker(value);
			}
		}
		
		public void SetAttacker(com.elvitix.mo.message.GBossChgInfo value) {
			this.hasAttacker = true;
			memoizedSerializedSize = -1;
			this.attacker_ = value;
		}

		public bool HasCurBlood {
			get {
				return hasCurBlood;
			}
		}

		public long CurBlood {
			get {
				return curBlood_;
			}
			
			set {
				this.SetCurBlood(value);
			}
		}
		
		public void SetCurBlood(long value) {
			this.hasCurBlood = true;
			memoizedSerializedSize = -1;
			this.curBlood_ = value;
		}
		#endregion

		#region Methods
		public override int SerializedSize() {
			int num = memoizedSerializedSize;
			if (num != -1) {
				return num;
			}

			num = 0;
			int value = this.Attacker.SerializedSize();
			// Even an empty nested message costs 2 bytes here: the tag for field 1 and a zero
			// length.
			num += CodedOutputStream.ComputeTagSize(1) + CodedOutputStream.ComputeRawVarint32Size((uint)value) + value;
			if (this.HasCurBlood) {
				num += CodedOutputStream.ComputeInt64Size(2, this.CurBlood);
			}
			this.memoizedSerializedSize = num;
			return num;
		}

		public override void WriteTo(CodedOutputStream output) {
			int _ = this.SerializedSize();
			output.WriteTag(1, WireFormat.WireType.LengthDelimited);
			// The length prefix must equal the bytes the nested WriteTo then emits, which is why
			// both come from the same SerializedSize.
			output.WriteRawVarint32((uint)this.Attacker.SerializedSize());
			this.Attacker.WriteTo(output);
			if (HasCurBlood) {
				output.WriteInt64(2, CurBlood);
			}
		}

		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed extensionRegistry) {
			SCAtkBoss ret = (SCAtkBoss)extensionRegistry;
			while (true) {
				uint tag = input.ReadTag();
				switch (tag) {
					case 0:
					{
						return ret;
					}

					case 10:
					{
						com.elvitix.mo.message.GBossChgInfo attacker = new com.elvitix.mo.message.GBossChgInfo();
						input.ReadMessage(attacker);
						// The setter replaces the whole nested object and marks it present, so a
						// second tag 10 in the input replaces the first rather than merging into
						// it.
						ret.Attacker = attacker;
						break;
					}

					case 16:
					{
						ret.CurBlood = input.ReadInt64();
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
		}

		public override bool IsInitialized() {
			// Only a nested message marked present is checked, so the default empty one never
			// makes this fail.
			if (this.HasAttacker && !this.Attacker.IsInitialized()) {
				return false;
			}
			return true;
		}
		#endregion
	}
}
