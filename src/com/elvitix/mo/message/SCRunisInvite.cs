/*
 * Holds a reply with an optional result code, an optional string id and a repeated list of ints,
 * and converts it to and from the protocol buffer wire format. The ints are written one tag-value
 * pair each under field 3, and MergeFrom reads them one at a time under tag 24, appending each.
 * The byte count stays cached until a setter or AddPids resets it. IsInitialized returns true in
 * every case.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using com.elvitix.mo.common;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[System.Serializable]	public class SCRunisInvite : PacketDistributed{  
		
		public SCRunisInvite() {}
		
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

		public const int RUNISUID_FIELD_NUMBER = 2;
		private bool hasRunisUID;
		private string runisUID_ = string.Empty;
		public bool HasRunisUID {
			get { return hasRunisUID; }
		}
		/// <summary>
		/// type reads and writes RunisUID through SetRuinisUID, which marks HasRunisUID.
		/// </summary>
		public string type { get { return RunisUID; } set { RunisUID = value; } }
		public string RunisUID {
			get { return runisUID_; }
			set { SetRuinisUID(value); }
		}
		public void SetRuinisUID(string value) {
			hasRunisUID = true;
			memoizedSerializedSize = -1;
			runisUID_ = value;
		}

		public const int PIDS_FIELD_NUMBER = 3;
		/// <summary>
		/// Field 3, repeated int values; order of AddPids is wire order.
		/// </summary>
		private PopsicleList<int> pids_ = new PopsicleList<int>();
		// The invited ids as the longs the ruins data keeps.
		public IList<long> id_list { get { var ids = new List<long>(); foreach (int pid in PidsList) ids.Add(pid); return ids; } }
		public IList<int> PidsList {
			get { return Lists.AsReadOnly(pids_); }
		}
		public int PidsCount {
			get { return pids_.Count; }
		}
		public int GetPids(int index) {
			return pids_[index];
		}
		public void AddPids(int value) {
			pids_.Add(value);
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
			if (HasRunisUID) {
				hash += CodedOutputStream.ComputeStringSize(2, RunisUID);
			}
			{ 
				// Each pid costs its varint plus one tag byte, since field 3's tag fits in a byte;
				// pids 5 and 300 give 1 + 2 data bytes plus 2 tag bytes, 5 in all.
				int dataSize = 0;
				foreach (int element in PidsList) {
					dataSize += CodedOutputStream.ComputeInt32SizeNoTag(element);
				}
				hash += dataSize;
				hash += 1 * pids_.Count;
			}
			memoizedSerializedSize = hash;
			return hash;
		}
		
		public override void WriteTo(CodedOutputStream output) {
			int hash = SerializedSize();
			if (HasRetCode) {
				output.WriteInt32(1, RetCode);
			}
			if (HasRunisUID) {
				output.WriteString(2, RunisUID);
			}
			// With an empty list nothing is written for field 3.
			if (pids_.Count > 0) {
				foreach (int element in PidsList) {
					output.WriteInt32(3, element);
				}
			}
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed x) {
			SCRunisInvite result = (SCRunisInvite)x;
            uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					
					case 8: {
						result.RetCode = input.ReadInt32();
						break;
					}
					
					case 18: {
						result.RunisUID = input.ReadString();
						break;
					}
					
					// Tag 24 is field 3 as a varint; each occurrence appends one pid, so
					// duplicates are kept.
					case 24: {
						result.AddPids(input.ReadInt32());
						break;
					}
					// A packed field 3 would arrive as tag 26, land here and be skipped, so only
					// the one-per-tag form is read.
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
