/*
 * Holds a reply with an optional int result code and a RewardMsg, and converts it to and from the
 * protocol buffer wire format. The reward field starts as a new RewardMsg, so SerializedSize and
 * WriteTo emit field 2 whether or not HasReward is set. Each setter marks its has-flag and clears
 * the cached size. IsInitialized requires a result code and, when a reward was set, an initialized
 * reward.
 */
using System;
using Google.ProtocolBuffers;
using com.elvitix.mo.common;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[System.Serializable]	public class SCGetSalary : PacketDistributed{  
		
		public SCGetSalary() {}
		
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
		/// reward_list is another name for Reward; assigning it goes through SetReward and marks
		/// HasReward.
		/// </summary>
		public RewardMsg reward_list { get { return Reward; } set { Reward = value; } }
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
			// Field 2 is counted without checking HasReward: tag, varint length and body, so an
			// empty reward still adds 1 + 1 + 0 = 2 bytes.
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
			// Written even when HasReward is false, matching the size count above, so a default
			// reward goes out as an empty message.
			output.WriteTag(2, WireFormat.WireType.LengthDelimited);
			output.WriteRawVarint32((uint) Reward.SerializedSize());
			Reward.WriteTo(output);
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed x) {
			SCGetSalary result = (SCGetSalary)x;
            uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch (tag) {
					
					case 8: {
						result.RetCode = input.ReadInt32();
						break;
					}
					
					// Each occurrence replaces the reward with a freshly read one, so when field 2
					// appears twice only the last is kept.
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
			// The result code is required; an unset code fails even when the reward is
			// initialized.
			if (!hasRetCode) return false;
			if (HasReward) {
				if (!Reward.IsInitialized())
					return false;
			}
			return true;
		}
	}

}
