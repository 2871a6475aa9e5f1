/*
 * Holds a reply with an optional result code, an optional revive count and a repeated list of
 * AttStruct messages, and converts it to and from the protocol buffer wire format. Fields go out
 * in number order 1, 2, 3. Setters and AddCostedAtt clear the cached size, and SerializedSize
 * recomputes it on the next call. MergeFrom appends costed atts to the given instance, and
 * IsInitialized requires the result code and every costed att to be initialized.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using com.elvitix.mo.common;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[System.Serializable]	public class SCRevive : PacketDistributed{  
		
		public SCRevive() {}
		
		public const int RET_CODE_FIELD_NUMBER = 1;
		private bool hasRetCode;
		private int retCode_;
		public bool HasRetCode {
			get { return hasRetCode; }
		}
		public int RetCode {
			get { return retCode_; }
			set { SetRetCode(value); }
		}
		public void SetRetCode(int value) {
			hasRetCode = true;
			memoizedSerializedSize = -1;
			retCode_ = value;
		}

		public const int REVIVE_COUNT_FIELD_NUMBER = 2;
		private bool hasReviveCount;
		private int reviveCount_;
		public bool HasReviveCount {
			get { return hasReviveCount; }
		}
		public int ReviveCount {
			get { return reviveCount_; }
			set { SetReviveCount(value); }
		}
		public void SetReviveCount(int value) {
			hasReviveCount = true;
			memoizedSerializedSize = -1;
			reviveCount_ = value;
		}

		public const int COSTED_ATT_FIELD_NUMBER = 3;
		/// <summary>
		/// Field 3, repeated; the public list is read-only, so additions go through AddCostedAtt.
		/// </summary>
		private PopsicleList<AttStruct> costedAtt_ = new PopsicleList<AttStruct>();
		public IList<AttStruct> CostedAttList {
			get { return Lists.AsReadOnly(costedAtt_); }
		}
		public int CostedAttCount {
			get { return costedAtt_.Count; }
		}
		/// <summary>
		/// The index must lie from 0 to CostedAttCount - 1.
		/// </summary>
		public AttStruct GetCostedAtt(int index) {
			return costedAtt_[index];
		}
		public void AddCostedAtt(AttStruct value) {
			costedAtt_.Add(value);
			memoizedSerializedSize = -1;
		}
		
		private int memoizedSerializedSize = -1;
		
		public override int SerializedSize() {
			int hash = memoizedSerializedSize;
			if (hash != -1) { return hash; }
			
			hash = 0;
			if (HasRetCode) {
				hash += CodedOutputStream.ComputeInt32Size(1, RetCode);
			}
			if (HasReviveCount) {
				hash += CodedOutputStream.ComputeInt32Size(2, ReviveCount);
			}
			// Field 3 also has a one-byte tag; an att of 10 bytes adds 1 + 1 + 10 = 12.
			foreach (AttStruct element in CostedAttList) {
				int msgSize = element.SerializedSize();
				hash += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
			}
			memoizedSerializedSize = hash;
			return hash;
		}
		
		public override void WriteTo(CodedOutputStream output) {
			// Computing the size first caches every att's size before its length prefix is
			// written.
			int hash = SerializedSize();
			if (HasRetCode) {
				output.WriteInt32(1, RetCode);
			}
			if (HasReviveCount) {
				output.WriteInt32(2, ReviveCount);
			}
			foreach (AttStruct element in CostedAttList) {
				output.WriteTag(3, WireFormat.WireType.LengthDelimited);
				output.WriteRawVarint32((uint) element.SerializedSize());
				element.WriteTo(output);
			}
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed x) {
			SCRevive result = (SCRevive)x;
            uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					
					case 8: {
						result.RetCode = input.ReadInt32();
						break;
					}
					
					// Tag 16 is field 2 as a varint; a later occurrence overwrites the count.
					case 16: {
						result.ReviveCount = input.ReadInt32();
						break;
					}
					
					// Tag 26 is field 3 length-delimited (3 << 3 | 2); each occurrence appends a
					// new AttStruct.
					case 26: {
						AttStruct result1 = new AttStruct();
						input.ReadMessage(result1);
						result.AddCostedAtt(result1);
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
			return result;
		}
		
		public override bool IsInitialized() {
			if (!hasRetCode) return false;
			// An empty list passes once the result code is set.
			foreach (AttStruct element in CostedAttList) {
				if (!element.IsInitialized())
					return false;
			}
			return true;
		}
	}

}
