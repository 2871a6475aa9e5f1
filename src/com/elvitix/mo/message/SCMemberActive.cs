/*
 * Carries an ActiveInfo sub-message, two flagged integers and a flag stored as an int at field 4.
 * The ActiveInfo at field 1 is sized and written on every call, before the integers. The other
 * fields appear only when flagged. MergeFrom reads into the packet passed to it, replacing Info
 * with a fresh ActiveInfo for each tag 10.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using System;
using com.elvitix.mo.message;

namespace com.elvitix.mo.message {
	/**
	 * VIP才能进去的云 - 特殊的人物活跃度 该属性的变化
	 */
	[Serializable]
	public class SCMemberActive : PacketDistributed {
		
		
		public	const	int		 INFO = 1;
public	const	int		 ACTIVITY_LEVEL = 2;
public	const	int		 ACTIVITY_EXPER = 3;
		  private bool hasInfo;
  /// <summary>
  /// Starts as an empty ActiveInfo, so Info can be sized and written before any has been set.
  /// </summary>
  private ActiveInfo info_ = new ActiveInfo();
  private bool hasActivityLevel;
  private int activityLevel_ = 0;
  private bool hasActivityExper;
  private int activityExper_ = 0;
		  private int memoizedSerializedSize = -1;
		public	SCMemberActive(){
		}
		
		
		public bool HasInfo {
			get { return hasInfo; }
		}
		/// <summary>
		/// Property named after its type; it aliases Info, and writing through it raises hasInfo.
		/// </summary>
		public ActiveInfo ActiveInfo { get { return Info; } set { Info = value; } }
		public ActiveInfo Info {
			get { return info_; }
			set { SetInfo (value); }
		}
		public void SetInfo (ActiveInfo value) {
			hasInfo = true;
			memoizedSerializedSize = -1;
			info_ = value;
		}
		
		
		/**
		 * 当前的活动等级
		 *
		 */
		public bool HasActivityLevel {
			get { return hasActivityLevel; }
		}
		public int ActiveLv { get { return ActivityLevel; } set { ActivityLevel = value; } }
		public int ActivityLevel {
			get { return activityLevel_; }
			set { SetActivityLevel (value); }
		}
		public void SetActivityLevel (int			 value) {
			hasActivityLevel = true;
			memoizedSerializedSize = -1;
			activityLevel_ = value;
		}
		
		
		/**
		 * 现在有的活动经验值
		 *
		 */
		public bool HasActivityExper {
			get { return hasActivityExper; }
		}
		public int ActivityExper {
			get { return activityExper_; }
			set { SetActivityExper (value); }
		}
		public void SetActivityExper (int			 value) {
			hasActivityExper = true;
			memoizedSerializedSize = -1;
			activityExper_ = value;
		}
		
		
		private bool hasIsSendSelf_;
		/// <summary>
		/// Holds 0 or 1 when set through isSendSelf, but MergeFrom stores whatever int32 arrives.
		/// The getter treats any nonzero value as true, so a parsed 2 reads as true and becomes 1
		/// if the property is assigned again.
		/// </summary>
		private int isSendSelf_;
		/// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
		public bool isSendSelf { get { return isSendSelf_ != 0; } set { hasIsSendSelf_ = true; isSendSelf_ = (value ? 1 : 0); memoizedSerializedSize = -1; } }
		public override int SerializedSize() {
				  int size = memoizedSerializedSize;
				  if (size != -1) return size;
				
				  size = 0;
				  {
				  // A 4-byte ActiveInfo adds 1 tag + 1 length + 4 = 6 bytes, even when hasInfo is
				  // false.
				  int _infoSize = Info.SerializedSize();
				  size += CodedOutputStream.ComputeTagSize(1) + CodedOutputStream.ComputeRawVarint32Size((uint) _infoSize) + _infoSize;
				}
				if (HasActivityLevel) {
					size += CodedOutputStream.ComputeInt32Size(2, ActivityLevel);
				}
				if (HasActivityExper) {
					size += CodedOutputStream.ComputeInt32Size(3, ActivityExper);
				}
				// With isSendSelf true this adds 1 tag byte + 1 value byte = 2.
				if (hasIsSendSelf_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, isSendSelf_);
				memoizedSerializedSize = size;
				return size;
		}
		
		
		public override void WriteTo (CodedOutputStream output) {
			int i = SerializedSize();
			  output.WriteTag(1, WireFormat.WireType.LengthDelimited);
			  output.WriteRawVarint32((uint)Info.SerializedSize());
			Info.WriteTo(output);
			if (HasActivityLevel) {
				output.WriteInt32(2, ActivityLevel);
			}
			if (HasActivityExper) {
				output.WriteInt32(3, ActivityExper);
			}
			if (hasIsSendSelf_) output.WriteInt32(4, isSendSelf_);
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input,PacketDistributed _packetDistributed) {
			SCMemberActive _packet = (SCMemberActive)_packetDistributed;
			// Needed because case 32 assigns the backing fields directly, bypassing the setter
			// that would otherwise clear a size cached before the merge.
			_packet.memoizedSerializedSize = -1;
			  while (true) {
			    uint tag = input.ReadTag();
			    switch(tag) {
			    	case 0: {	
				      return _packet;
				    }
			          // Tag 10 is field 1, length-delimited; each occurrence replaces the previous
			          // ActiveInfo instead of merging into it.
			          case 10: {
			            ActiveInfo subMsg = new ActiveInfo();
			            input.ReadMessage(subMsg);
			            _packet.Info = subMsg;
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
			    	case 32: { _packet.hasIsSendSelf_ = true; _packet.isSendSelf_ = input.ReadInt32(); break; }
			    	default: { input.SkipField(tag); break; }
				   }
			 }
		}
		
		/// <summary>
		/// Only an Info that has been set is checked; the default empty one is not.
		/// </summary>
		public override bool IsInitialized() {
			  if (hasInfo) {
			    if (!Info.IsInitialized()) return false;
			  }
			  return true;
		}
		
		
	}
}
