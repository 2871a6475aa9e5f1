/*
 * Carries a return code and one integer for the nest-clear reply, each with a presence flag raised
 * by its setter. SerializedSize and WriteTo cover only flagged fields, in field order. MergeFrom
 * refills the packet passed to it through those same setters.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using System;
using com.elvitix.mo.message;

namespace com.elvitix.mo.message {
	/**
	 * 获取顽怪巢的消灭状态
	 *
	 */
	[Serializable]
	public class SCGetClearNestInfo : PacketDistributed {
		
		
		public	const	int		 RET_CODE = 1;
public	const	int		 BUFF = 2;
		  private bool hasRetCode;
  private int retCode_ = 0;
  private bool hasBuff;
  private int buff_ = 0;
		  /// <summary>
		  /// -1 marks the size as not yet computed; setters reset the cached value.
		  /// </summary>
		  private int memoizedSerializedSize = -1;
		public	SCGetClearNestInfo(){
		}
		
		
		/**
		 * 返回码0-成功
		 *
		 */
		public bool HasRetCode {
			get { return hasRetCode; }
		}
		/// <summary>
		/// Get-only alias of RetCode; assign through RetCode or SetRetCode.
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
		
		
		public bool HasBuff {
			get { return hasBuff; }
		}
		/// <summary>
		/// Alias of Buff that also raises its flag when written.
		/// </summary>
		public int cleangrade { get { return Buff; } set { Buff = value; } }
		public int Buff {
			get { return buff_; }
			set { SetBuff (value); }
		}
		public void SetBuff (int			 value) {
			hasBuff = true;
			memoizedSerializedSize = -1;
			buff_ = value;
		}
		
		
		/// <summary>
		/// With RetCode 0 and Buff 300 set, the total is (1 + 1) + (1 + 2) = 5, since 300 needs two
		/// varint bytes.
		/// </summary>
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
		}
		
		/// <summary>
		/// Tag 8 is field 1 and tag 16 is field 2, both varints. Reading ends at tag 0, and a tag
		/// not listed here has its payload skipped.
		/// </summary>
		public override PacketDistributed MergeFrom(CodedInputStream input,PacketDistributed _packetDistributed) {
			SCGetClearNestInfo _packet = (SCGetClearNestInfo)_packetDistributed;
			  // The cached size needs no reset here because every case assigns through a setter,
			  // which clears it.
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
			          default: { input.SkipField(tag); break; }
				   }
			 }
		}
		
		/// <summary>
		/// No field is required, so an empty packet passes this check.
		/// </summary>
		public override bool IsInitialized() {
			  return true;
		}
		
		
	}
}
