/*
 * Holds a reply with an optional int result code and an optional long begin time, and converts it
 * to and from the protocol buffer wire format. Each field is sent only when its has-flag is set,
 * and the byte count stays cached until a setter resets it. IsInitialized requires only the result
 * code.
 */
using System;
using Google.ProtocolBuffers;
using com.elvitix.mo.common;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[System.Serializable]	public class SCLockCopy : PacketDistributed{  
		
		public SCLockCopy() {}
		
		public const int RETCODE_FIELD_NUMBER = 1;
		private bool hasRetCode;
		private int retCode_;
		public bool HasRetCode {
			get { return hasRetCode; }
		}
		public int err_code { get { return RetCode; } set { RetCode = value; } }
		public int RetCode {
			get { return retCode_; }
			set { SetRetCode(value); }
		}
		public void SetRetCode(int value) {
			hasRetCode = true;
			memoizedSerializedSize = -1;
			retCode_ = value;
		}

		public const int BEGINTIME__FIELD_NUMBER = 2;
		private bool hasBeginTime_;
		private long beginTime__;
		public bool HasBeginTime_ {
			get { return hasBeginTime_; }
		}
		/// <summary>
		/// start_time reads and writes BeginTime_, field 2, through SetBeginTime.
		/// </summary>
		public long start_time { get { return BeginTime_; } set { BeginTime_ = value; } }
		public long BeginTime_ {
			get { return beginTime__; }
			set { SetBeginTime(value); }
		}
		public void SetBeginTime(long value) {
			hasBeginTime_ = true;
			memoizedSerializedSize = -1;
			beginTime__ = value;
		}
		
		private int memoizedSerializedSize = -1;
		
		public override int SerializedSize() {
			int hash = memoizedSerializedSize;
			if (hash != -1) { return hash; }
			
			hash = 0;
			if (HasRetCode) {
				hash += CodedOutputStream.ComputeInt32Size(1, RetCode);
			}
			if (HasBeginTime_) {
				// An int64 costs a tag byte plus its varint: a value below 128 gives 2 bytes, and
				// the largest values take a ten-byte varint, 11 bytes in all.
				hash += CodedOutputStream.ComputeInt64Size(2, BeginTime_);
			}
			memoizedSerializedSize = hash;
			return hash;
		}
		
		public override void WriteTo(CodedOutputStream output) {
			int hash = SerializedSize();
			if (HasRetCode) {
				output.WriteInt32(1, RetCode);
			}
			if (HasBeginTime_) {
				output.WriteInt64(2, BeginTime_);
			}
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed x) {
			SCLockCopy result = (SCLockCopy)x;
            uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					
					case 8: {
						result.RetCode = input.ReadInt32();
						break;
					}
					
					// Tag 16 is field 2 as a varint, read here as a 64-bit value.
					case 16: {
						result.BeginTime_ = input.ReadInt64();
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
			return result;
		}
		
		public override bool IsInitialized() {
			if (!hasRetCode) return false;
			return true;
		}
	}

}
