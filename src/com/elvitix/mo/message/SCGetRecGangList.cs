/*
 * Holds a reply made of an optional int result code and a repeated list of GangAbstract messages,
 * and converts it to and from the protocol buffer wire format. SerializedSize computes the byte
 * count once and keeps it in memoizedSerializedSize. SetRetCode and AddGangInfo reset that cache
 * to -1. MergeFrom fills the instance passed as x rather than a new one, so list entries it reads
 * are appended to any already there.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using com.elvitix.mo.common;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[System.Serializable]	public class SCGetRecGangList : PacketDistributed{  
		
		public SCGetRecGangList() {}
		
		public const int RET_CODE_FIELD_NUMBER = 1;
		private bool hasRetCode;
		private int retCode_;
		public bool HasRetCode {
			get { return hasRetCode; }
		}
		/// <summary>
		/// err_code reads and writes the same value as RetCode, so setting either one marks
		/// HasRetCode.
		/// </summary>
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

		public const int GANGINFO_FIELD_NUMBER = 2;
		/// <summary>
		/// Field 2 is repeated; elements go to the wire in the order they were added. The public
		/// list views are read-only, so additions go through AddGangInfo, which also clears the
		/// cached size.
		/// </summary>
		private PopsicleList<GangAbstract> gangInfo_ = new PopsicleList<GangAbstract>();
		public IList<GangAbstract> gang_list { get { return GangInfoList; } }
		public IList<GangAbstract> GangInfoList {
			get { return Lists.AsReadOnly(gangInfo_); }
		}
		public int GangInfoCount {
			get { return gangInfo_.Count; }
		}
		public GangAbstract GetGangInfo(int index) {
			return gangInfo_[index];
		}
		public void AddGangInfo(GangAbstract value) {
			gangInfo_.Add(value);
			memoizedSerializedSize = -1;
		}
		
		/// <summary>
		/// -1 marks the size as not yet computed. It is cached once computed, and changing a field clears
		/// it.
		/// </summary>
		private int memoizedSerializedSize = -1;
		
		public override int SerializedSize() {
			int hash = memoizedSerializedSize;
			if (hash != -1) { return hash; }
			
			hash = 0;
			if (HasRetCode) {
				hash += CodedOutputStream.ComputeInt32Size(1, RetCode);
			}
			// Each element costs one tag byte for field 2, a varint length and its own bytes; an
			// element of 3 bytes adds 1 + 1 + 3 = 5.
			foreach (GangAbstract element in GangInfoList) {
				int msgSize = element.SerializedSize();
				hash += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
			}
			memoizedSerializedSize = hash;
			return hash;
		}
		
		public override void WriteTo(CodedOutputStream output) {
			// Computing the size first caches each element's size before its length prefix is
			// written below.
			int hash = SerializedSize();
			if (HasRetCode) {
				output.WriteInt32(1, RetCode);
			}
			foreach (GangAbstract element in GangInfoList) {
				output.WriteTag(2, WireFormat.WireType.LengthDelimited);
				output.WriteRawVarint32((uint) element.SerializedSize());
				element.WriteTo(output);
			}
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed x) {
			SCGetRecGangList result = (SCGetRecGangList)x;
            uint tag;
			// ReadTag returns 0 at the end of input, which ends the loop. Tag 8 is field 1 as a
			// varint (1 << 3 | 0) and tag 18 is field 2 length-delimited (2 << 3 | 2).
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					
					case 8: {
						result.RetCode = input.ReadInt32();
						break;
					}
					
					case 18: {
						GangAbstract result1 = new GangAbstract();
						input.ReadMessage(result1);
						result.AddGangInfo(result1);
						break;
					}
					// Fields with other tags are skipped, so input carrying extra fields still
					// parses.
					default: { input.SkipField(tag); break; }
				}
			}
			return result;
		}
		
		/// <summary>
		/// RetCode is not required here; only the elements must be initialized, and an empty list
		/// passes.
		/// </summary>
		public override bool IsInitialized() {
			foreach (GangAbstract element in GangInfoList) {
				if (!element.IsInitialized())
					return false;
			}
			return true;
		}
	}

}
