/*
 * Holds a reply with two optional int fields, a result code and FirstKiller, and converts it to
 * and from the protocol buffer wire format. Each field is sent only when its has-flag is set, and
 * the size stays cached until a setter clears it. IsInitialized returns true in every case, so a
 * message with neither field still counts as complete.
 */
using System;
using Google.ProtocolBuffers;
using com.elvitix.mo.common;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[System.Serializable]	public class SCLeaveGrave : PacketDistributed{  
		
		public SCLeaveGrave() {}
		
		public const int RET_CODE_FIELD_NUMBER = 1;
		private bool hasRetCode;
		private int retCode_;
		public bool HasRetCode {
			get { return hasRetCode; }
		}
		/// <summary>
		/// err_code is read-only while ret can also write; both reach RetCode, so writing ret marks
		/// HasRetCode.
		/// </summary>
		public int err_code { get { return RetCode; } }
		public int ret { get { return RetCode; } set { RetCode = value; } }
		public int RetCode {
			get { return retCode_; }
			set { SetRetCode(value); }
		}
		public void SetRetCode(int value) {
			hasRetCode = true;
			memoizedSerializedSize = -1;
			retCode_ = value;
		}

		public const int FIRST_KILLER_FIELD_NUMBER = 2;
		private bool hasFirstKiller;
		private int firstKiller_;
		public bool HasFirstKiller {
			get { return hasFirstKiller; }
		}
		/// <summary>
		/// firstDead reads and writes FirstKiller, field 2.
		/// </summary>
		public int firstDead { get { return FirstKiller; } set { FirstKiller = value; } }
		public int FirstKiller {
			get { return firstKiller_; }
			set { SetFirstKiller(value); }
		}
		public void SetFirstKiller(int value) {
			hasFirstKiller = true;
			memoizedSerializedSize = -1;
			firstKiller_ = value;
		}
		
		private int memoizedSerializedSize = -1;
		
		public override int SerializedSize() {
			int hash = memoizedSerializedSize;
			if (hash != -1) { return hash; }
			
			hash = 0;
			if (HasRetCode) {
				hash += CodedOutputStream.ComputeInt32Size(1, RetCode);
			}
			if (HasFirstKiller) {
				// An int32 costs a tag byte plus its varint: 7 gives 2 bytes, while a negative
				// value takes a ten-byte varint, 11 bytes in all.
				hash += CodedOutputStream.ComputeInt32Size(2, FirstKiller);
			}
			memoizedSerializedSize = hash;
			return hash;
		}
		
		public override void WriteTo(CodedOutputStream output) {
			int hash = SerializedSize();
			if (HasRetCode) {
				output.WriteInt32(1, RetCode);
			}
			if (HasFirstKiller) {
				output.WriteInt32(2, FirstKiller);
			}
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed x) {
			SCLeaveGrave result = (SCLeaveGrave)x;
            uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					
					case 8: {
						result.RetCode = input.ReadInt32();
						break;
					}
					
					// Tag 16 is field 2 as a varint (2 << 3 | 0).
					case 16: {
						result.FirstKiller = input.ReadInt32();
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
			return result;
		}
		
		public override bool IsInitialized() {
			return true;
		}
	}

}
