/*
 * Holds a reply with an optional result code, string id, RewardMsg and int state, plus two more
 * int fields 5 and 6 reached through win and isOver, and converts it to and from the protocol
 * buffer wire format. Fields 1, 2, 4, 5 and 6 are written only when their has-flags are set, while
 * the reward, field 3, is counted and written in every case because reward_ starts as a new
 * RewardMsg. MergeFrom assigns fields 5 and 6 straight to their backing fields, so it clears the
 * cached size before reading. IsInitialized requires no field and checks the reward only when one
 * was set.
 */
using System;
using Google.ProtocolBuffers;
using com.elvitix.mo.common;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
	[System.Serializable]	public class SCRunisPayOff : PacketDistributed{  
		
		public SCRunisPayOff() {}
		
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
		/// type reads and writes RunisUID, field 2, through SetRunisUID.
		/// </summary>
		public string type { get { return RunisUID; } set { RunisUID = value; } }
		public string RunisUID {
			get { return runisUID_; }
			set { SetRunisUID(value); }
		}
		public void SetRunisUID(string value) {
			hasRunisUID = true;
			memoizedSerializedSize = -1;
			runisUID_ = value;
		}

		public const int REWARD_FIELD_NUMBER = 3;
		private bool hasReward;
		private RewardMsg reward_ = new RewardMsg();
		public bool HasReward {
			get { return hasReward; }
		}
		/// <summary>
		/// rewards reads and writes Reward, field 3, through SetReward.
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

		public const int STATE_FIELD_NUMBER = 4;
		private bool hasState;
		private int state_;
		public bool HasState {
			get { return hasState; }
		}
		public int State {
			get { return state_; }
			set { SetState(value); }
		}
		public void SetState(int value) {
			hasState = true;
			memoizedSerializedSize = -1;
			state_ = value;
		}
		
		private int memoizedSerializedSize = -1;
		
		/// <summary>
		/// hasWin_ decides whether field 5 is sent; win_ holds 1 or 0 when set through win, but any
		/// int when read from input.
		/// </summary>
		private bool hasWin_;
		private int win_;
		/// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
		public bool win { get { return win_ != 0; } set { hasWin_ = true; win_ = (value ? 1 : 0); memoizedSerializedSize = -1; } }
		private bool hasIsOver_;
		private int isOver_;
		/// <summary>Field 6, which the client reads and no other field of this message holds.</summary>
		public int isOver { get { return isOver_; } set { hasIsOver_ = true; isOver_ = value; memoizedSerializedSize = -1; } }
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
			// The reward is counted without checking HasReward: a 4-byte body adds 1 + 1 + 4 = 6.
			int msgSize1 = Reward.SerializedSize();
			hash += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize1) + msgSize1;;
			if (HasState) {
				hash += CodedOutputStream.ComputeInt32Size(4, State);
			}
			// A false win with hasWin_ set is still counted: tag plus a zero varint, 2 bytes.
			if (hasWin_) hash += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, win_);
			if (hasIsOver_) hash += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, isOver_);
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
			// Written in every case, so an unset reward goes out as an empty message between
			// fields 2 and 4.
			output.WriteTag(3, WireFormat.WireType.LengthDelimited);
			output.WriteRawVarint32((uint) Reward.SerializedSize());
			Reward.WriteTo(output);
			if (HasState) {
				output.WriteInt32(4, State);
			}
			if (hasWin_) output.WriteInt32(5, win_);
			if (hasIsOver_) output.WriteInt32(6, isOver_);
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed x) {
			SCRunisPayOff result = (SCRunisPayOff)x;
			// Cases 40 and 48 below write the backing fields without clearing the cache, so
			// clearing it here keeps a size counted before the merge from being reused afterwards.
			result.memoizedSerializedSize = -1;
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
					
					case 26: {
						RewardMsg subBuilder = new RewardMsg();
						input.ReadMessage(subBuilder);
						result.Reward = subBuilder;
						break;
					}
					
					// Tag 32 is field 4 as a varint (4 << 3 | 0).
					case 32: {
						result.State = input.ReadInt32();
						break;
					}
					// Tags 40 and 48 are fields 5 and 6 as varints; values are stored as read, so
					// win_ may hold any int.
					case 40: { result.hasWin_ = true; result.win_ = input.ReadInt32(); break; }
					case 48: { result.hasIsOver_ = true; result.isOver_ = input.ReadInt32(); break; }
					default: { input.SkipField(tag); break; }
				}
			}
			return result;
		}
		
		public override bool IsInitialized() {
			// No field is required; only a set reward must itself be initialized.
			if (HasReward) {
				if (!Reward.IsInitialized())
					return false;
			}
			return true;
		}
	}

}
