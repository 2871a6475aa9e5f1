/*
 * Holds a reply with an optional int result code and an optional string, and converts it to and
 * from the protocol buffer wire format. Each field is written only when its has-flag is set, and
 * the byte count stays cached until a setter resets it. MergeFrom overwrites fields on the given
 * instance, and IsInitialized requires only the result code.
 */
using System;
using Google.ProtocolBuffers;
using com.elvitix.mo.common;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[System.Serializable]	public class SCJoinGang : PacketDistributed{  
		
		public SCJoinGang() {}
		
		public const int RET_CODE_FIELD_NUMBER = 1;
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

		public const int RET_MSG_FIELD_NUMBER = 2;
		private bool hasRetMsg;
		/// <summary>
		/// RetMsg starts empty with HasRetMsg false, so it is not sent; assigning "" sets the flag
		/// and sends a field with zero length.
		/// </summary>
		private string retMsg_ = string.Empty;
		public bool HasRetMsg {
			get { return hasRetMsg; }
		}
		/// <summary>
		/// cold_time reads and writes RetMsg, field 2, through SetRetMsg.
		/// </summary>
		public string cold_time { get { return RetMsg; } set { RetMsg = value; } }
		public string RetMsg {
			get { return retMsg_; }
			set { SetRetMsg(value); }
		}
		public void SetRetMsg(string value) {
			hasRetMsg = true;
			memoizedSerializedSize = -1;
			retMsg_ = value;
		}
		
		private int memoizedSerializedSize = -1;
		
		public override int SerializedSize() {
			int hash = memoizedSerializedSize;
			if (hash != -1) { return hash; }
			
			hash = 0;
			if (HasRetCode) {
				hash += CodedOutputStream.ComputeInt32Size(1, RetCode);
			}
			if (HasRetMsg) {
				// A string costs its tag, a varint length and its UTF-8 bytes; "ab" gives 1 + 1 +
				// 2 = 4.
				hash += CodedOutputStream.ComputeStringSize(2, RetMsg);
			}
			memoizedSerializedSize = hash;
			return hash;
		}
		
		public override void WriteTo(CodedOutputStream output) {
			int hash = SerializedSize();
			if (HasRetCode) {
				output.WriteInt32(1, RetCode);
			}
			if (HasRetMsg) {
				output.WriteString(2, RetMsg);
			}
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed x) {
			SCJoinGang result = (SCJoinGang)x;
            uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					
					case 8: {
						result.RetCode = input.ReadInt32();
						break;
					}
					
					// Tag 18 is field 2 length-delimited; a later occurrence overwrites an earlier
					// one.
					case 18: {
						result.RetMsg = input.ReadString();
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
			return result;
		}
		
		public override bool IsInitialized() {
			// Only the result code is required; the string may be absent.
			if (!hasRetCode) return false;
			return true;
		}
	}

}
