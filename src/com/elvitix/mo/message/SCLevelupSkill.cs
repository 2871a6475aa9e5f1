/*
 * Holds a reply with an optional result code, a repeated list of AttStruct messages and an
 * optional skill id, and converts it to and from the protocol buffer wire format. Fields go out in
 * number order 1, 2, 3, each att as a length-prefixed message. Setters and AddAtts clear the
 * cached size so the next SerializedSize recounts. MergeFrom appends atts to the given instance,
 * and IsInitialized requires the result code and every att to be initialized.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using com.elvitix.mo.common;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[System.Serializable]	public class SCLevelupSkill : PacketDistributed{  
		
		public SCLevelupSkill() {}
		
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

		public const int ATTS_FIELD_NUMBER = 2;
		private PopsicleList<AttStruct> atts_ = new PopsicleList<AttStruct>();
		/// <summary>
		/// att is the read-only list of field 2, and times returns its count rather than a field of
		/// its own, so times changes only when atts are added.
		/// </summary>
		public IList<AttStruct> att { get { return AttsList; } }
		public IList<AttStruct> AttsList {
			get { return Lists.AsReadOnly(atts_); }
		}
		public int times { get { return AttsCount; } }
		public int AttsCount {
			get { return atts_.Count; }
		}
		public AttStruct GetAtts(int index) {
			return atts_[index];
		}
		/// <summary>
		/// Clearing the cache makes the next SerializedSize count the new element.
		/// </summary>
		public void AddAtts(AttStruct value) {
			atts_.Add(value);
			memoizedSerializedSize = -1;
		}

		public const int SKILL_ID_FIELD_NUMBER = 3;
		private bool hasSkillID;
		private int skillID_;
		public bool HasSkillID {
			get { return hasSkillID; }
		}
		public int sid { get { return SkillID; } set { SkillID = value; } }
		public int SkillID {
			get { return skillID_; }
			set { SetSkillID(value); }
		}
		public void SetSkillID(int value) {
			hasSkillID = true;
			memoizedSerializedSize = -1;
			skillID_ = value;
		}
		
		private int memoizedSerializedSize = -1;
		
		public override int SerializedSize() {
			int hash = memoizedSerializedSize;
			if (hash != -1) { return hash; }
			
			hash = 0;
			if (HasRetCode) {
				hash += CodedOutputStream.ComputeInt32Size(1, RetCode);
			}
			// Each att costs a tag byte, a varint length and its body; two atts of 4 and 6 bytes
			// add (1 + 1 + 4) + (1 + 1 + 6) = 14.
			foreach (AttStruct element in AttsList) {
				int msgSize = element.SerializedSize();
				hash += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
			}
			if (HasSkillID) {
				hash += CodedOutputStream.ComputeInt32Size(3, SkillID);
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
			foreach (AttStruct element in AttsList) {
				output.WriteTag(2, WireFormat.WireType.LengthDelimited);
				output.WriteRawVarint32((uint) element.SerializedSize());
				element.WriteTo(output);
			}
			if (HasSkillID) {
				output.WriteInt32(3, SkillID);
			}
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed x) {
			SCLevelupSkill result = (SCLevelupSkill)x;
            uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					
					case 8: {
						result.RetCode = input.ReadInt32();
						break;
					}
					
					// Tag 18 is field 2 length-delimited; each occurrence reads into a new
					// AttStruct and appends it.
					case 18: {
						AttStruct result1 = new AttStruct();
						input.ReadMessage(result1);
						result.AddAtts(result1);
						break;
					}
					
					// Tag 24 is field 3 as a varint; a later occurrence overwrites the skill id.
					case 24: {
						result.SkillID = input.ReadInt32();
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
			return result;
		}
		
		public override bool IsInitialized() {
			if (!hasRetCode) return false;
			// An empty att list passes once the result code is set.
			foreach (AttStruct element in AttsList) {
				if (!element.IsInitialized())
					return false;
			}
			return true;
		}
	}

}
