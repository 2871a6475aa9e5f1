/*
 * Holds one reply of eight numbered fields plus a ninth string field, and converts it to and from
 * the protocol buffer wire format. Each scalar has a presence flag that its setter raises.
 * SerializedSize and WriteTo emit only fields whose flag is set, in field-number order. MergeFrom
 * fills the flags back in, mostly through the same setters. Every setter clears the cached size,
 * so SerializedSize recomputes after any change and reuses the total until the next one.
 * IsInitialized reports ready only once field 1 has been set.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using System;
using com.elvitix.mo.message;

namespace com.elvitix.mo.message {
	/**
	 * 获取我的特戒任务信息
	 *
	 */
	[Serializable]
	public class SCGetActivityInfo : PacketDistributed {
		
		
		/// <summary>
		/// These are the field numbers on the wire. A tag is the field number shifted left three
		/// bits, ORed with the wire type, so field 7 as a length-delimited string becomes tag 58
		/// and field 8 as a varint becomes tag 64.
		/// </summary>
		public	const	int		 ACTIVITY_STATE = 1;
public	const	int		 ACTIVITY_LEVEL = 2;
public	const	int		 ACTIVITY_EXPER = 3;
public	const	int		 ACTIVITY_MY_EXPER = 4;
public	const	int		 ACTIVITY_GET_REWARD = 5;
public	const	int		 ACTIVITY_MY_GET_REWARD = 6;
public	const	int		 BTN_COOLLING_TIME = 7;
public	const	int		 RET_CODE = 8;
		  private bool hasActivityState;
  private int activityState_ = 0;
  private bool hasActivityLevel;
  private int activityLevel_ = 0;
  private bool hasActivityExper;
  private int activityExper_ = 0;
  private bool hasActivityMyExper;
  private int activityMyExper_ = 0;
  private bool hasActivityGetReward;
  private int activityGetReward_ = 0;
  private bool hasActivityMyGetReward;
  private int activityMyGetReward_ = 0;
  private bool hasBtnCoollingTime;
  private string btnCoollingTime_ = "";
  private bool hasRetCode;
  private int retCode_ = 0;
		  /// <summary>
		  /// Cached byte count; -1 means not yet computed. Each setter resets it.
		  /// </summary>
		  private int memoizedSerializedSize = -1;
		public	SCGetActivityInfo(){
		}
		
		
		/**
		 * 当前活动状态(0不可领取，1活动未开始，2进行中，3结束)
		 *
		 */
		public bool HasActivityState {
			get { return hasActivityState; }
		}
		/// <summary>
		/// Alias for ActivityState; writing through it also raises the presence flag and clears the
		/// cached size.
		/// </summary>
		public int ActiveIntegral { get { return ActivityState; } set { ActivityState = value; } }
		public int ActivityState {
			get { return activityState_; }
			set { SetActivityState (value); }
		}
		/// <summary>
		/// All three steps are needed. Without the flag the value is never written, and without the
		/// reset SerializedSize would go on returning the total it cached before this change.
		/// </summary>
		public void SetActivityState (int			 value) {
			hasActivityState = true;
			memoizedSerializedSize = -1;
			activityState_ = value;
		}
		
		
		public bool HasActivityLevel {
			get { return hasActivityLevel; }
		}
		public int ActiveLevel { get { return ActivityLevel; } set { ActivityLevel = value; } }
		public int ActivityLevel {
			get { return activityLevel_; }
			set { SetActivityLevel (value); }
		}
		public void SetActivityLevel (int			 value) {
			hasActivityLevel = true;
			memoizedSerializedSize = -1;
			activityLevel_ = value;
		}
		
		
		public bool HasActivityExper {
			get { return hasActivityExper; }
		}
		public int ActiveValue { get { return ActivityExper; } set { ActivityExper = value; } }
		public int ActivityExper {
			get { return activityExper_; }
			set { SetActivityExper (value); }
		}
		public void SetActivityExper (int			 value) {
			hasActivityExper = true;
			memoizedSerializedSize = -1;
			activityExper_ = value;
		}
		
		
		public bool HasActivityMyExper {
			get { return hasActivityMyExper; }
		}
		public int MyActiveCount { get { return ActivityMyExper; } set { ActivityMyExper = value; } }
		public int ActivityMyExper {
			get { return activityMyExper_; }
			set { SetActivityMyExper (value); }
		}
		public void SetActivityMyExper (int			 value) {
			hasActivityMyExper = true;
			memoizedSerializedSize = -1;
			activityMyExper_ = value;
		}
		
		
		public bool HasActivityGetReward {
			get { return hasActivityGetReward; }
		}
		public int ActivityReward { get { return ActivityGetReward; } set { ActivityGetReward = value; } }
		public int ActivityGetReward {
			get { return activityGetReward_; }
			set { SetActivityGetReward (value); }
		}
		public void SetActivityGetReward (int			 value) {
			hasActivityGetReward = true;
			memoizedSerializedSize = -1;
			activityGetReward_ = value;
		}
		
		
		public bool HasActivityMyGetReward {
			get { return hasActivityMyGetReward; }
		}
		public int MyActivityReward { get { return ActivityMyGetReward; } set { ActivityMyGetReward = value; } }
		public int ActivityMyGetReward {
			get { return activityMyGetReward_; }
			set { SetActivityMyGetReward (value); }
		}
		public void SetActivityMyGetReward (int			 value) {
			hasActivityMyGetReward = true;
			memoizedSerializedSize = -1;
			activityMyGetReward_ = value;
		}
		
		
		public bool HasBtnCoollingTime {
			get { return hasBtnCoollingTime; }
		}
		public string BtnCoollingTime {
			get { return btnCoollingTime_; }
			set { SetBtnCoollingTime (value); }
		}
		public void SetBtnCoollingTime (string			 value) {
			hasBtnCoollingTime = true;
			memoizedSerializedSize = -1;
			btnCoollingTime_ = value;
		}
		
		
		public bool HasRetCode {
			get { return hasRetCode; }
		}
		/// <summary>
		/// Alias for RetCode, field 8.
		/// </summary>
		public int ret { get { return RetCode; } set { RetCode = value; } }
		public int RetCode {
			get { return retCode_; }
			set { SetRetCode (value); }
		}
		public void SetRetCode (int			 value) {
			hasRetCode = true;
			memoizedSerializedSize = -1;
			retCode_ = value;
		}
		
		
		private bool hasActivityTaskNum_;
		/// <summary>
		/// Defaults to empty and is written only after its flag is raised, whatever its content.
		/// </summary>
		private string ActivityTaskNum_ = string.Empty;
		/// <summary>Field 9, which the client reads and no other field of this message holds.</summary>
		public string ActivityTaskNum { get { return ActivityTaskNum_; } set { hasActivityTaskNum_ = true; ActivityTaskNum_ = value; memoizedSerializedSize = -1; } }
		/// <summary>
		/// Returns the cached total unless it is -1; otherwise it sums tag plus varint bytes for
		/// each present field. ActivityState 2 alone gives 1 tag byte + 1 value byte = 2. A
		/// negative int32 is sign-extended to ten value bytes, so ActivityState -1 alone gives 11.
		/// </summary>
		public override int SerializedSize() {
				  int size = memoizedSerializedSize;
				  if (size != -1) return size;
				
				  size = 0;
				if (HasActivityState) {
					size += CodedOutputStream.ComputeInt32Size(1, ActivityState);
				}
				if (HasActivityLevel) {
					size += CodedOutputStream.ComputeInt32Size(2, ActivityLevel);
				}
				if (HasActivityExper) {
					size += CodedOutputStream.ComputeInt32Size(3, ActivityExper);
				}
				if (HasActivityMyExper) {
					size += CodedOutputStream.ComputeInt32Size(4, ActivityMyExper);
				}
				if (HasActivityGetReward) {
					size += CodedOutputStream.ComputeInt32Size(5, ActivityGetReward);
				}
				if (HasActivityMyGetReward) {
					size += CodedOutputStream.ComputeInt32Size(6, ActivityMyGetReward);
				}
				if (HasBtnCoollingTime) {
					// A string costs its tag byte, a varint of its UTF-8 byte length, and the
					// bytes themselves, so "abc" adds 1 + 1 + 3 = 5.
					size += CodedOutputStream.ComputeStringSize(7, BtnCoollingTime);
				}
				if (HasRetCode) {
					size += CodedOutputStream.ComputeInt32Size(8, RetCode);
				}
				if (hasActivityTaskNum_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(9, ActivityTaskNum_);
				memoizedSerializedSize = size;
				return size;
		}
		
		
		/// <summary>
		/// Writes the same fields that SerializedSize counted, in the same order, so a field added
		/// to one must be added to the other.
		/// </summary>
		public override void WriteTo (CodedOutputStream output) {
			int i = SerializedSize();
			if (HasActivityState) {
				output.WriteInt32(1, ActivityState);
			}
			if (HasActivityLevel) {
				output.WriteInt32(2, ActivityLevel);
			}
			if (HasActivityExper) {
				output.WriteInt32(3, ActivityExper);
			}
			if (HasActivityMyExper) {
				output.WriteInt32(4, ActivityMyExper);
			}
			if (HasActivityGetReward) {
				output.WriteInt32(5, ActivityGetReward);
			}
			if (HasActivityMyGetReward) {
				output.WriteInt32(6, ActivityMyGetReward);
			}
			if (HasBtnCoollingTime) {
				output.WriteString(7, BtnCoollingTime);
			}
			if (HasRetCode) {
				output.WriteInt32(8, RetCode);
			}
			if (hasActivityTaskNum_) output.WriteString(9, ActivityTaskNum_);
		}
		
		/// <summary>
		/// Parses into the packet passed in, not into this instance, and returns it. Fields already
		/// set on that packet keep their values unless the stream carries them again. A scalar tag
		/// that repeats leaves the last value read.
		/// </summary>
		public override PacketDistributed MergeFrom(CodedInputStream input,PacketDistributed _packetDistributed) {
			SCGetActivityInfo _packet = (SCGetActivityInfo)_packetDistributed;
			// Needed because case 74 assigns the backing fields directly instead of through a
			// setter, so nothing else would clear a size cached before the merge.
			_packet.memoizedSerializedSize = -1;
			  // Reads tags until the stream reports 0, which means end of input. A tag not listed
			  // here is skipped by default.
			  while (true) {
			    uint tag = input.ReadTag();
			    switch(tag) {
			    	case 0: {	
				      return _packet;
				    }
			          case 8: {
			            _packet.ActivityState = input.ReadInt32();
			            break;
			        }
			          case 16: {
			            _packet.ActivityLevel = input.ReadInt32();
			            break;
			        }
			          case 24: {
			            _packet.ActivityExper = input.ReadInt32();
			            break;
			        }
			          case 32: {
			            _packet.ActivityMyExper = input.ReadInt32();
			            break;
			        }
			          case 40: {
			            _packet.ActivityGetReward = input.ReadInt32();
			            break;
			        }
			          case 48: {
			            _packet.ActivityMyGetReward = input.ReadInt32();
			            break;
			        }
			          case 58: {
			            _packet.BtnCoollingTime = input.ReadString();
			            break;
			        }
			          case 64: {
			            _packet.RetCode = input.ReadInt32();
			            break;
			        }
			    	// Tag 74 is field 9 with wire type 2 (9 << 3 | 2).
			    	case 74: { _packet.hasActivityTaskNum_ = true; _packet.ActivityTaskNum_ = input.ReadString(); break; }
			    	default: { input.SkipField(tag); break; }
				   }
			 }
		}
		
		/// <summary>
		/// A packet without field 1 fails this check even when every other field is present.
		/// </summary>
		public override bool IsInitialized() {
			  if (!hasActivityState) return false;
			  return true;
		}
		
		
	}
}
