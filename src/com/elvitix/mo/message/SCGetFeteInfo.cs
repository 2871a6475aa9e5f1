/*
 * Carries a return code, one integer and a nested RewardMsg for the fete reply. The two integers
 * are emitted only when flagged. The nested message at field 3 is counted and written on every
 * call, as a tag, a varint length and the sub-message's own bytes, so SerializedSize and WriteTo
 * must keep handling it the same way. MergeFrom builds a fresh RewardMsg for each tag 26 and hands
 * it to the setter.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using System;
using com.elvitix.mo.message;

namespace com.elvitix.mo.message {
	/**
	 * 仙女封赏信息
	 *
	 */
	[Serializable]
	public class SCGetFeteInfo : PacketDistributed {
		
		  private int memoizedSerializedSize = -1;
		public	SCGetFeteInfo(){
		}
		
		public	const	int		 RET_CODE = 1;
public	const	int		 BUFF = 2;
public	const	int		 REWARD_LIST = 3;
  private bool hasRetCode;
  private int retCode_ = 0;
  private bool hasBuff;
  private int buff_ = 0;
  private bool hasConsumeMsg;
  /// <summary>
  /// Starts as an empty RewardMsg, so ConsumeMsg can be sized and written before any reply has been
  /// read.
  /// </summary>
  private RewardMsg consumeMsg_ = new RewardMsg();
		
		public bool HasRetCode {
			get { return hasRetCode; }
		}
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
		
		
		public bool HasBuff {
			get { return hasBuff; }
		}
		public int cself { get { return Buff; } set { Buff = value; } }
		public int Buff {
			get { return buff_; }
			set { SetBuff (value); }
		}
		public void SetBuff (int			 value) {
			hasBuff = true;
			memoizedSerializedSize = -1;
			buff_ = value;
		}
		
		public bool HasConsumeMsg {
			get { return hasConsumeMsg; }
		}
		/// <summary>
		/// Alias of ConsumeMsg that goes through the setter.
		/// </summary>
		public RewardMsg itemGain { get { return ConsumeMsg; } set { ConsumeMsg = value; } }
		public RewardMsg ConsumeMsg {
			get { return consumeMsg_; }
			set { SetConsumeMsg (value); }
		}
		public void SetConsumeMsg (RewardMsg value) {
			hasConsumeMsg = true;
			memoizedSerializedSize = -1;
			consumeMsg_ = value;
		}
		
		public override int SerializedSize() {
				  int size = memoizedSerializedSize;
				  if (size != -1) return size;
				
				  size = 0;
				if (HasRetCode) {
					size += CodedOutputStream.ComputeInt32Size(1, RetCode);
				}
				if (HasBuff) {
					size += CodedOutputStream.ComputeInt32Size(2, Buff);
				}
				{
				  // A 10-byte sub-message adds 1 tag byte + 1 length byte + 10 = 12. Lengths of
				  // 128 and over take two length bytes.
				  int _rewardListSize = ConsumeMsg.SerializedSize();
				  size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint) _rewardListSize) + _rewardListSize;
				}
				memoizedSerializedSize = size;
				return size;
		}
		
		public override void WriteTo (CodedOutputStream output) {
			int i = SerializedSize();
			if (HasRetCode) {
				output.WriteInt32(1, RetCode);
			}
			if (HasBuff) {
				output.WriteInt32(2, Buff);
			}
			  // The length written here must equal what SerializedSize counted, since the reader
			  // uses it to find where the sub-message ends.
			  output.WriteTag(3, WireFormat.WireType.LengthDelimited);
			  output.WriteRawVarint32((uint)ConsumeMsg.SerializedSize());
			ConsumeMsg.WriteTo(output);
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input,PacketDistributed _packetDistributed) {
			SCGetFeteInfo _packet = (SCGetFeteInfo)_packetDistributed;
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
			          case 16: {
			            _packet.Buff = input.ReadInt32();
			            break;
			        }
			          // Tag 26 is field 3, length-delimited. A second occurrence replaces the
			          // first RewardMsg instead of merging into it.
			          case 26: {
			            RewardMsg subMsg = new RewardMsg();
			            input.ReadMessage(subMsg);
			            _packet.ConsumeMsg = subMsg;
			            break;
			        }
			          default: { input.SkipField(tag); break; }
				   }
			 }
		}
		
		public override bool IsInitialized() {
			  // The nested message is checked only when it has been set; the default one is not
			  // consulted.
			  if (hasConsumeMsg) {
			    if (!ConsumeMsg.IsInitialized()) return false;
			  }
			  return true;
		}
		
		
	}
}
