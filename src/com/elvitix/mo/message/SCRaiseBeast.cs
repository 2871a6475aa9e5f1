/*
 * Holds a reply with an optional int result code and a RewardMsg, and converts it to and from the
 * protocol buffer wire format. reward_ starts as a new RewardMsg, so field 2 is counted and
 * written even when HasReward is false. The byte count is cached in memoizedSerializedSize, and
 * each setter resets it. IsInitialized requires the result code and checks the reward only when
 * one was set.
 */
using System;
using Google.ProtocolBuffers;
using com.elvitix.mo.common;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[System.Serializable]	public class SCRaiseBeast : PacketDistributed{  
		
		public SCRaiseBeast() {}
		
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

		public const int REWARD_FIELD_NUMBER = 2;
		private bool hasReward;
		private RewardMsg reward_ = new RewardMsg();
		public bool HasReward {
			get { return hasReward; }
		}
		/// <summary>
		/// rewards reads and writes Reward, field 2, through SetReward.
		/// </summary>
		public RewardMsg rewards { get { return Reward; } set { Reward = value; } }
		public RewardMsg Reward {
			get { return reward_; }
			set { SetReward(value); }
		}
		public void SetReward(RewardMsg value) {
			hasReward = true;
			memoizedSerializedSize = -1;
			reward_ = value;
		}
		
		private int memoizedSerializedSize = -1;
		
		public override int SerializedSize() {
			int hash = memoizedSerializedSize;
			if (hash != -1) { return hash; }
			
			hash = 0;
			if (HasRetCode) {
				hash += CodedOutputStream.ComputeInt32Size(1, RetCode);
			}
			// Counted without checking HasReward: a reward body of 5 bytes adds 1 + 1 + 5 = 7.
			int msgSize1 = Reward.SerializedSize();
			hash += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize1) + msgSize1;;
			memoizedSerializedSize = hash;
			return hash;
		}
		
		public override void WriteTo(CodedOutputStream output) {
			int hash = SerializedSize();
			if (HasRetCode) {
				output.WriteInt32(1, RetCode);
			}
			// Written in every case, so an unset reward still goes out as an empty message.
			output.WriteTag(2, WireFormat.WireType.LengthDelimited);
			output.WriteRawVarint32((uint) Reward.SerializedSize());
			Reward.WriteTo(output);
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed x) {
			SCRaiseBeast result = (SCRaiseBeast)x;
            uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					
					case 8: {
						result.RetCode = input.ReadInt32();
						break;
					}
					
					// Each field 2 occurrence replaces the reward with a newly read RewardMsg.
					case 18: {
						RewardMsg subBuilder = new RewardMsg();
						input.ReadMessage(subBuilder);
						result.Reward = subBuilder;
						break;
					}
					default: { input.SkipField(tag); break; }
				}
			}
			return result;
		}
		
		public override bool IsInitialized() {
			// Without a result code the message is not initialized, whatever the reward holds.
			if (!hasRetCode) return false;
			if (HasReward) {
				if (!Reward.IsInitialized())
					return false;
			}
			return true;
		}
	}

}
