/*
 * Holds a reply with one optional int field and converts it to and from the protocol buffer wire
 * format. The field is written only when HasRetCode is set, and IsInitialized requires it.
 */
using System;
using Google.ProtocolBuffers;
using com.elvitix.mo.common;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[System.Serializable]	public class SCSetBossDif : PacketDistributed{  
		
		public SCSetBossDif() {}
		
		public const int RETCODE_FIELD_NUMBER = 1;
		private bool hasRetCode;
		private int retCode_;
		public bool HasRetCode {
			get { return hasRetCode; }
		}
		/// <summary>
		/// boss_id returns the same value as RetCode and has no setter, so it changes only through
		/// RetCode or SetRetCode.
		/// </summary>
		public int boss_id { get { return RetCode; } }
		public int RetCode {
			get { return retCode_; }
			set { SetRetCode(value); }
		}
		public void SetRetCode(int value) {
			hasRetCode = true;
			memoizedSerializedSize = -1;
			retCode_ = value;
		}
		
		private int memoizedSerializedSize = -1;
		
		public override int SerializedSize() {
			int hash = memoizedSerializedSize;
			// The cached size is reused on later calls. Setting RetCode resets it.
			if (hash != -1) { return hash; }
			
			hash = 0;
			if (HasRetCode) {
				// Field 1 costs a tag byte plus its varint: a value of 3 gives 2 bytes.
				hash += CodedOutputStream.ComputeInt32Size(1, RetCode);
			}
			memoizedSerializedSize = hash;
			return hash;
		}
		
		public override void WriteTo(CodedOutputStream output) {
			int hash = SerializedSize();
			if (HasRetCode) {
				output.WriteInt32(1, RetCode);
			}
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed x) {
			SCSetBossDif result = (SCSetBossDif)x;
            uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					
					// Tag 8 is field 1 as a varint; a later occurrence overwrites an earlier one.
					case 8: {
						result.RetCode = input.ReadInt32();
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
			return result;
		}
		
		public override bool IsInitialized() {
			// Stays false after MergeFrom when the input held no tag 8.
			if (!hasRetCode) return false;
			return true;
		}
	}

}
