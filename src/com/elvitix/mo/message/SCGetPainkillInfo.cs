/*
 * Holds the fete and clear state reply: six flagged integers and three repeated lists, two of
 * integers and one of strings. Setters and Add methods clear the cached size. The lists have no
 * presence flag; each is written only when non-empty, with one tag per element. MergeFrom appends
 * each list element it reads, so merging into a packet that already holds entries adds to them
 * instead of replacing them. SerializedSize and WriteTo walk the fields in number order and must
 * cover the same fields.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.Collections;
using System;
using System.Collections.Generic;
using com.elvitix.mo.message;

namespace com.elvitix.mo.message {
	/**
	 * 获取封赏和肃清的状态
	 *
	 */
	[Serializable]
	public class SCGetPainkillInfo : PacketDistributed {
		
		
		public	const	int		 RET_CODE = 1;
public	const	int		 MY_FETE_NUM = 2;
public	const	int		 BUFF = 3;
public	const	int		 MY_CLEAR_NUM = 4;
public	const	int		 YET_CLEAR_NEST_INDEX = 5;
public	const	int		 CLEARING_NEST_INDEX = 6;
public	const	int		 MY_YET_GET_REWARD_INDEX = 7;
public	const	int		 MY_YET_CLEAR_INDEX = 8;
public	const	int		 NAME = 9;
		  private bool hasRetCode;
  private int retCode_ = 0;
  private bool hasMyFeteNum;
  private int myFeteNum_ = 0;
  private bool hasBuff;
  private int buff_ = 0;
  private bool hasMyClearNum;
  private int myClearNum_ = 0;
  private bool hasYetClearNestIndex;
  private int yetClearNestIndex_ = 0;
  private bool hasClearingNestIndex;
  private int clearingNestIndex_ = 0;
  /// <summary>
  /// The repeated fields are exposed only as read-only views, counts and indexed getters. Their Add
  /// methods are the one way to grow them, and nothing here removes entries.
  /// </summary>
  private PopsicleList<int> myYetGetRewardIndex_ = new PopsicleList<int>();
  private PopsicleList<int> myYetClearIndex_ = new PopsicleList<int>();
  private PopsicleList<string> name_ = new PopsicleList<string>();
		  private int memoizedSerializedSize = -1;
		public	SCGetPainkillInfo(){
		}
		
		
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
		
		
		/**
		 * 我封赏的次数
		 *
		 */
		public bool HasMyFeteNum {
			get { return hasMyFeteNum; }
		}
		/// <summary>
		/// Alias of MyFeteNum, field 2.
		/// </summary>
		public int painkilled { get { return MyFeteNum; } set { MyFeteNum = value; } }
		public int MyFeteNum {
			get { return myFeteNum_; }
			set { SetMyFeteNum (value); }
		}
		public void SetMyFeteNum (int			 value) {
			hasMyFeteNum = true;
			memoizedSerializedSize = -1;
			myFeteNum_ = value;
		}
		
		
		public bool HasBuff {
			get { return hasBuff; }
		}
		/// <summary>
		/// Alias of Buff, field 3.
		/// </summary>
		public int juejing { get { return Buff; } set { Buff = value; } }
		public int Buff {
			get { return buff_; }
			set { SetBuff (value); }
		}
		public void SetBuff (int			 value) {
			hasBuff = true;
			memoizedSerializedSize = -1;
			buff_ = value;
		}
		
		
		/**
		 * 我消灭的次数
		 *
		 */
		public bool HasMyClearNum {
			get { return hasMyClearNum; }
		}
		/// <summary>
		/// Alias of MyClearNum, field 4.
		/// </summary>
		public int tollgateclclear { get { return MyClearNum; } set { MyClearNum = value; } }
		public int MyClearNum {
			get { return myClearNum_; }
			set { SetMyClearNum (value); }
		}
		public void SetMyClearNum (int			 value) {
			hasMyClearNum = true;
			memoizedSerializedSize = -1;
			myClearNum_ = value;
		}
		
		
		public bool HasYetClearNestIndex {
			get { return hasYetClearNestIndex; }
		}
		/// <summary>
		/// Alias of YetClearNestIndex, field 5.
		/// </summary>
		public int layerindex { get { return YetClearNestIndex; } set { YetClearNestIndex = value; } }
		public int YetClearNestIndex {
			get { return yetClearNestIndex_; }
			set { SetYetClearNestIndex (value); }
		}
		public void SetYetClearNestIndex (int			 value) {
			hasYetClearNestIndex = true;
			memoizedSerializedSize = -1;
			yetClearNestIndex_ = value;
		}
		
		
		public bool HasClearingNestIndex {
			get { return hasClearingNestIndex; }
		}
		public int ClearingNestIndex {
			get { return clearingNestIndex_; }
			set { SetClearingNestIndex (value); }
		}
		public void SetClearingNestIndex (int			 value) {
			hasClearingNestIndex = true;
			memoizedSerializedSize = -1;
			clearingNestIndex_ = value;
		}
		
		
		/**
		 * 我消灭当前层时已领取的奖励序号
		 *
		 */
		public IList<int> nestRewardindex { get { return MyYetGetRewardIndexList; } }
		public IList<int> MyYetGetRewardIndexList {
			get { return Lists.AsReadOnly(myYetGetRewardIndex_); }
		}
		/// <summary>
		/// Alias of MyYetGetRewardIndexCount.
		/// </summary>
		public int GetNestRewardindexLength { get { return MyYetGetRewardIndexCount; } }
		public int MyYetGetRewardIndexCount {
			get { return myYetGetRewardIndex_.Count; }
		}
		/// <summary>
		/// The index must lie in 0 to MyYetGetRewardIndexCount - 1.
		/// </summary>
		public int GetMyYetGetRewardIndex(int index) {
			return myYetGetRewardIndex_[index];
		}
		public void AddMyYetGetRewardIndex(int value) {
			myYetGetRewardIndex_.Add(value);
			memoizedSerializedSize = -1;
		}
		
		
		public IList<int> MyYetClearIndexList {
			get { return Lists.AsReadOnly(myYetClearIndex_); }
		}
		public int MyYetClearIndexCount {
			get { return myYetClearIndex_.Count; }
		}
		public int GetMyYetClearIndex(int index) {
			return myYetClearIndex_[index];
		}
		public void AddMyYetClearIndex(int value) {
			myYetClearIndex_.Add(value);
			memoizedSerializedSize = -1;
		}
		
		
		/// <summary>
		/// items and itemlength alias NameList and NameCount.
		/// </summary>
		public IList<string> items { get { return NameList; } }
		public IList<string> NameList {
			get { return Lists.AsReadOnly(name_); }
		}
		public int itemlength { get { return NameCount; } }
		public int NameCount {
			get { return name_.Count; }
		}
		public string GetName(int index) {
			return name_[index];
		}
		public void AddName(string value) {
			name_.Add(value);
			memoizedSerializedSize = -1;
		}
		
		
		public override int SerializedSize() {
				  int size = memoizedSerializedSize;
				  if (size != -1) return size;
				
				  size = 0;
				if (HasRetCode) {
					size += CodedOutputStream.ComputeInt32Size(1, RetCode);
				}
				if (HasMyFeteNum) {
					size += CodedOutputStream.ComputeInt32Size(2, MyFeteNum);
				}
				if (HasBuff) {
					size += CodedOutputStream.ComputeInt32Size(3, Buff);
				}
				if (HasMyClearNum) {
					size += CodedOutputStream.ComputeInt32Size(4, MyClearNum);
				}
				if (HasYetClearNestIndex) {
					size += CodedOutputStream.ComputeInt32Size(5, YetClearNestIndex);
				}
				if (HasClearingNestIndex) {
					size += CodedOutputStream.ComputeInt32Size(6, ClearingNestIndex);
				}
				  {
				    // Each element costs its varint bytes plus one tag byte; the 1 * count term is
				    // that tag byte, which holds because tags 56 and 64 fit in a single byte.
				    // Elements 3 and 200 give 1 + 2 data bytes plus 2 tag bytes, 5 in all.
				    int dataSize = 0;
				    foreach (int element in MyYetGetRewardIndexList)
				    {
				      dataSize += CodedOutputStream.ComputeInt32SizeNoTag(element);
				    }
				    size += dataSize;
				    size += 1 * myYetGetRewardIndex_.Count;
				  }
				  {
				    int dataSize = 0;
				    foreach (int element in MyYetClearIndexList)
				    {
				      dataSize += CodedOutputStream.ComputeInt32SizeNoTag(element);
				    }
				    size += dataSize;
				    size += 1 * myYetClearIndex_.Count;
				  }
				  {
				    // The 1 * count term below adds one tag byte per name, since tag 74 also fits
				    // in a single byte.
				    int dataSize = 0;
				    foreach (string element in NameList)
				    {
				      dataSize += CodedOutputStream.ComputeStringSize(element);
				    }
				    size += dataSize;
				    size += 1 * name_.Count;
				  }
				memoizedSerializedSize = size;
				return size;
		}
		
		
		public override void WriteTo (CodedOutputStream output) {
			int i = SerializedSize();
			if (HasRetCode) {
				output.WriteInt32(1, RetCode);
			}
			if (HasMyFeteNum) {
				output.WriteInt32(2, MyFeteNum);
			}
			if (HasBuff) {
				output.WriteInt32(3, Buff);
			}
			if (HasMyClearNum) {
				output.WriteInt32(4, MyClearNum);
			}
			if (HasYetClearNestIndex) {
				output.WriteInt32(5, YetClearNestIndex);
			}
			if (HasClearingNestIndex) {
				output.WriteInt32(6, ClearingNestIndex);
			}
			// Each element gets its own tag 56 and varint, so an empty list writes nothing and
			// reads back as empty.
			if (myYetGetRewardIndex_.Count > 0) {
			  foreach (int element in MyYetGetRewardIndexList) {
			    output.WriteInt32(7, element);
			  }
			}
			if (myYetClearIndex_.Count > 0) {
			  foreach (int element in MyYetClearIndexList) {
			    output.WriteInt32(8, element);
			  }
			}
			if (name_.Count > 0) {
			  foreach (string element in NameList) {
			    output.WriteString(9, element);
			  }
			}
		}
		
		public override PacketDistributed MergeFrom(CodedInputStream input,PacketDistributed _packetDistributed) {
			SCGetPainkillInfo _packet = (SCGetPainkillInfo)_packetDistributed;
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
			            _packet.MyFeteNum = input.ReadInt32();
			            break;
			        }
			          case 24: {
			            _packet.Buff = input.ReadInt32();
			            break;
			        }
			          case 32: {
			            _packet.MyClearNum = input.ReadInt32();
			            break;
			        }
			          case 40: {
			            _packet.YetClearNestIndex = input.ReadInt32();
			            break;
			        }
			          case 48: {
			            _packet.ClearingNestIndex = input.ReadInt32();
			            break;
			        }
			          // Each tag 56 appends one element. A packed encoding of this field, with tag
			          // 58, is not matched here and goes to SkipField.
			          case 56: {
			            _packet.AddMyYetGetRewardIndex(input.ReadInt32());
			            break;
			        }
			          case 64: {
			            _packet.AddMyYetClearIndex(input.ReadInt32());
			            break;
			        }
			          // Tag 74 is field 9, length-delimited; each occurrence appends one string,
			          // keeping stream order.
			          case 74: {
			            _packet.AddName(input.ReadString());
			            break;
			        }
			          default: { input.SkipField(tag); break; }
				   }
			 }
		}
		
		/// <summary>
		/// No field is required, so any parsed packet passes.
		/// </summary>
		public override bool IsInitialized() {
			  return true;
		}
		
		
	}
}
