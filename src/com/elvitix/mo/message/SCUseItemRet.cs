/*
 * Holds a reply of an optional result code and two nested messages (a RewardMsg as field 2 and an
 * ItemInfo as field 3), and converts it to and from the protocol buffer wire format. The nested
 * fields start as new instances and are sized and written whether or not they were set; their
 * presence flags only affect IsInitialized. Setters flag presence and clear the cached size, and
 * MergeFrom replaces each nested message with a freshly decoded one.
 */
using System;

using pb = global::Google.ProtocolBuffers;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using com.elvitix.mo;

namespace com.elvitix.mo.message{
  #region Messages
  [global::System.Serializable]
  public class SCUseItemRet: PacketDistributed {

    public const int RET_CODE_FIELD_NUMBER = 1;
    private bool hasRetCode;
    private int retCode_ = 0;
    public const int REWARD_FIELD_NUMBER = 2;
    /// <summary>
    /// A public field, so it can be changed without calling SetReward. Doing so neither clears the
    /// size cache nor changes what WriteTo emits, since Reward is always written.
    /// </summary>
    public bool hasReward;
    private RewardMsg reward_ = new RewardMsg();
    public const int USED_ITEM_FIELD_NUMBER = 3;
    /// <summary>
    /// Also public, and read only by HasUsedItem and IsInitialized.
    /// </summary>
    public bool hasUsedItem;
    private ItemInfo usedItem_ = new ItemInfo();
    public SCUseItemRet() {
    }
    
		public bool HasRetCode {
			get { return hasRetCode; }
		}
		/// <summary>
		/// Alias of RetCode that goes through SetRetCode, so it flags the code present.
		/// </summary>
		public int result { get { return RetCode; } set { RetCode = value; } }
		public int RetCode {
			get { return retCode_; }
			set { SetRetCode(value); }
		}
		
		public void SetRetCode(int value) {
			hasRetCode=true;
			memoizedSerializedSize = -1;
			retCode_=value;
		}
    
		public bool HasReward {
			get { return hasReward; }
		}
		public RewardMsg reward { get { return Reward; } set { Reward = value; } }
		public RewardMsg Reward {
			get { return reward_; }
			set { SetReward(value); }
		}
		
		public void SetReward(RewardMsg value) {
			hasReward=true;
			memoizedSerializedSize = -1;
			reward_=value;
		}
    
		public bool HasUsedItem {
			get { return hasUsedItem; }
		}
		public ItemInfo usedItem { get { return UsedItem; } set { UsedItem = value; } }
		public ItemInfo UsedItem {
			get { return usedItem_; }
			set { SetUsedItem(value); }
		}
		
		public void SetUsedItem(ItemInfo value) {
			hasUsedItem=true;
			memoizedSerializedSize = -1;
			usedItem_=value;
		}
    /// <summary>
    /// The cached size is computed and then cleared by each setter.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasRetCode) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
        }
        {
          int messageSize = 0;
          // There is no presence check: an unset Reward is the RewardMsg created at construction,
          // and its body still adds a tag byte and a length prefix (2 bytes if that body is
          // empty).
          messageSize = Reward.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(2)
        	  + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
        }
        {
          int messageSize = 0;
          // The same holds for UsedItem, so with nothing set and both bodies empty, this message
          // encodes to 4 bytes.
          messageSize = UsedItem.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(3)
        	  + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
        }
        memoizedSerializedSize = size;
        return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      {
        output.WriteTag(2, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
        // The prefix and the body come from Reward.SerializedSize and Reward.WriteTo respectively,
        // so they must agree for the stream to parse.
        output.WriteRawVarint32((uint) Reward.SerializedSize());
        Reward.WriteTo(output);
      }
      {
        output.WriteTag(3, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) UsedItem.SerializedSize());
        UsedItem.WriteTo(output);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
		// The caller supplies the SCUseItemRet to fill. This method does not clear the size cache
		// first, but every field it reads goes through a setter that does.
		SCUseItemRet thisMessage = (SCUseItemRet) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return thisMessage;
          }
          // Unknown tags have their payload skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            thisMessage.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            global::com.elvitix.mo.message.RewardMsg subBuilder = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(subBuilder);
				// The decoded RewardMsg replaces the existing one wholesale; a second tag 18 would
				// replace it again.
				thisMessage.Reward = subBuilder;
            break;
          }
          case 26: {
            global::com.elvitix.mo.message.ItemInfo subBuilder = new global::com.elvitix.mo.message.ItemInfo();
            input.ReadMessage(subBuilder);
				thisMessage.UsedItem = subBuilder;
            break;
          }
        }
      }
    }
    
    public override bool IsInitialized() {
      // Nested messages are checked only when their flag is set, so an unset Reward or UsedItem
      // never fails this check.
      if (HasReward) {
        if (!Reward.IsInitialized()) return false;
      }
      if (HasUsedItem) {
        if (!UsedItem.IsInitialized()) return false;
      }
      return true;
    }
  }
  #endregion
  
}
