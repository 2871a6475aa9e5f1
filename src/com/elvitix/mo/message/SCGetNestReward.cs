/*
 * Carries a return code, a RewardMsg and a nest index for the nest-reward reply. Fields 1 and 3
 * are emitted only when flagged. The RewardMsg at field 2 is sized and written on every call,
 * between them, as tag, varint length and body. MergeFrom reads into the packet passed to it and
 * builds a new RewardMsg for each tag 18.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using System;
using com.elvitix.mo.message;

namespace com.elvitix.mo.message {
	/**
	 * 顽怪巢奖励领取返回
	 */
	[Serializable]
	public class SCGetNestReward : PacketDistributed {
		
		  private int memoizedSerializedSize = -1;
		public	SCGetNestReward(){
		}
		
		public	const	int		 RET_CODE = 1;
public	const	int		 REWARD = 2;
public	const	int		 NEST_INDEX = 3;
  private bool hasRetCode;
  private int retCode_ = 0;
  private bool hasReward;
  private RewardMsg reward_ = new RewardMsg();
  private bool hasNestIndex;
  private int nestIndex_ = 0;
		
		public bool HasRetCode {
			get { return hasRetCode; }
		}
		/// <summary>
		/// Get-only alias of RetCode.
		/// </summary>
		public int result { get { return RetCode; } }
		public int RetCode {
			get { return retCode_; }
			set { SetRetCode (value); }
		}
		public void SetRetCode (int			 value) {
			hasRetCode = true;
			memoizedSerializedSize = -1;
			retCode_ = value;
		}
		
		
		public bool HasReward {
			get { return hasReward; }
		}
		/// <summary>
		/// Get-only alias of Reward; assign through Reward or SetReward.
		/// </summary>
		public RewardMsg taskReward { get { return Reward; } }
		public RewardMsg Reward {
			get { return reward_; }
			set { SetReward (value); }
		}
		public void SetReward (RewardMsg value) {
			hasReward = true;
			memoizedSerializedSize = -1;
			reward_ = value;
		}
		
		
		public bool HasNestIndex {
			get { return hasNestIndex; }
		}
		/// <summary>
		/// Get-only alias of NestIndex.
		/// </summary>
		public int level { get { return NestIndex; } }
		public int NestIndex {
			get { return nestIndex_; }
			set { SetNestIndex (value); }
		}
		public void SetNestIndex (int			 value) {
			hasNestIndex = true;
			memoizedSerializedSize = -1;
			nestIndex_ = value;
		}
		
		
		public override int SerializedSize() {
				  int size = memoizedSerializedSize;
				  if (size != -1) return size;
				
				  size = 0;
				if (HasRetCode) {
					size += CodedOutputStream.ComputeInt32Size(1, RetCode);
				}
				{
				  // A 5-byte reward adds 1 + 1 + 5 = 7. WriteTo asks Reward for its size again to
				  // write the length prefix.
				  int _rewardListSize = Reward.SerializedSize();
				  size += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint) _rewardListSize) + _rewardListSize;
				}
				if (HasNestIndex) {
					size += CodedOutputStream.ComputeInt32Size(3, NestIndex);
				}
				memoizedSerializedSize = size;
				return size;
		}
		
		public override void WriteTo (CodedOutputStream output) {
			int i = SerializedSize();
			if (HasRetCode) {
				output.WriteInt32(1, RetCode);
			}
			  // Written between fields 1 and 3 to keep field-number order, matching the order in
			  // which SerializedSize sums.
			  output.WriteTag(2, WireFormat.WireType.LengthDelimited);
			  output.WriteRawVarint32((uint)Reward.SerializedSize());
			Reward.WriteTo(output);
			if (HasNestIndex) {
				output.WriteInt32(3, NestIndex);
			}
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input,PacketDistributed _packetDistributed) {
			SCGetNestReward _packet = (SCGetNestReward)_packetDistributed;
			  while (true) {
			    uint tag = input.ReadTag();
			    switch(tag) {
			    	case 0: {	
				      return _packet;
				    }
			          case 8: {
			            _packet.RetCode = input.ReadInt32();
			            break;
			        }
			          // Tag 18 is field 2 with wire type 2. ReadMessage reads the length prefix
			          // and parses that many bytes into subMsg.
			          case 18: {
			            RewardMsg subMsg = new RewardMsg();
			            input.ReadMessage(subMsg);
			            _packet.Reward = subMsg;
			            break;
			        }
			          case 24: {
			            _packet.NestIndex = input.ReadInt32();
			            break;
			        }
			          default: { input.SkipField(tag); break; }
				   }
			 }
		}
		
		/// <summary>
		/// Only a Reward that has been set is checked, so a packet without one passes.
		/// </summary>
		public override bool IsInitialized() {
			  if (hasReward) {
			    if (!Reward.IsInitialized()) return false;
			  }
			  return true;
		}
		
		
	}
}
