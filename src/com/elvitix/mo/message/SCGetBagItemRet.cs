/*
 * Holds a reply with an optional 32-bit result code and two repeated lists of nested messages
 * (ItemInfo as field 2, EquipmentInfo as field 3), and converts it to and from the protocol buffer
 * wire format. The lists are internal and exposed read-only; only AddItemList and AddEquipList
 * grow them, and each clears the cached size. Every element is written as a length-delimited
 * sub-message whose length prefix comes from its own SerializedSize. MergeFrom decodes each
 * occurrence into a new element and appends it in stream order, and IsInitialized passes only if
 * every element does.
 */
using System;
using System.Collections.Generic;

using pb = global::Google.ProtocolBuffers;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using com.elvitix.mo;

namespace com.elvitix.mo.message{
  #region Messages
  [global::System.Serializable]
  public class SCGetBagItemRet: PacketDistributed {

    public const int RET_CODE_FIELD_NUMBER = 1;
    private bool hasRetCode;
    private int retCode_ ;

    public const int ITEM_LIST_FIELD_NUMBER = 2;
    private PopsicleList<ItemInfo> itemList_ = new PopsicleList<ItemInfo>();
    public const int EQUIP_LIST_FIELD_NUMBER = 3;
    private PopsicleList<EquipmentInfo> equipList_ = new PopsicleList<EquipmentInfo>();
    public SCGetBagItemRet() {
    }
    
		public bool HasRetCode {
			get { return hasRetCode; }
		}
		/// <summary>
		/// Read-only alias of RetCode. It has no setter, so the code can only be changed through
		/// RetCode or SetRetCode.
		/// </summary>
		public int Error { get { return RetCode; } }
		public int RetCode {
			get { return retCode_; }
			set { SetRetCode(value); }
		}
		
		public void SetRetCode(int value) {
			hasRetCode=true;
			memoizedSerializedSize = -1;
			retCode_=value;
		}
    
    /// <summary>
    /// Returns the same read-only view as ItemListList; changes must go through AddItemList.
    /// </summary>
    public IList<ItemInfo> item { get { return ItemListList; } }
    public IList<ItemInfo> ItemListList {
      get { return Lists.AsReadOnly(itemList_); }
    }
    public int ItemListCount {
      get { return itemList_.Count; }
    }
    /// <summary>
    /// Indexes the list directly, so an index outside 0 to ItemListCount - 1 throws.
    /// </summary>
    public ItemInfo GetItemList(int index) {
      return itemList_[index];
    }
    public void AddItemList(ItemInfo value) {
      itemList_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public IList<EquipmentInfo> equip { get { return EquipListList; } }
    public IList<EquipmentInfo> EquipListList {
      get { return Lists.AsReadOnly(equipList_); }
    }
    public int EquipListCount {
      get { return equipList_.Count; }
    }
    public EquipmentInfo GetEquipList(int index) {
      return equipList_[index];
    }
    public void AddEquipList(EquipmentInfo value) {
      equipList_.Add(value);
      memoizedSerializedSize = -1;
    }
    /// <summary>
    /// -1 means not yet computed. Adding to the lists resets the cached size.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasRetCode) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
        }
        // Each element costs a tag byte, a varint length and its own body. An ItemInfo of 5 bytes
        // adds 1 + 1 + 5 = 7, so with RetCode 0 also set (2 bytes) the total is 9.
        foreach (ItemInfo element in ItemListList) {
          // Element sizes are read when this total is first computed. Only this class's setters
          // and Add methods clear the cache, so elements should be complete before then.
          int messageSize = element.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(2)
        	  + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
        }
        foreach (EquipmentInfo element in EquipListList) {
          int messageSize = element.SerializedSize();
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
      foreach (ItemInfo element in ItemListList) {
        output.WriteTag(2, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
        // The length prefix must equal the number of bytes the element then writes, which is why
        // both come from the element's SerializedSize.
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (EquipmentInfo element in EquipListList) {
        output.WriteTag(3, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
		SCGetBagItemRet thisMessage = (SCGetBagItemRet) extensionRegistry;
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
            // Each tag 18 yields a fresh ItemInfo appended to the list, so decoding into an
            // instance that already holds items adds to them rather than replacing them.
            ItemInfo subBuilder = new ItemInfo();
            input.ReadMessage(subBuilder);
            thisMessage.AddItemList(subBuilder);
            break;
          }
          case 26: {
            EquipmentInfo subBuilder = new EquipmentInfo();
            input.ReadMessage(subBuilder);
            thisMessage.AddEquipList(subBuilder);
            break;
          }
        }
      }
    }
    
    public override bool IsInitialized() {
      foreach (ItemInfo element in ItemListList) {
        if (!element.IsInitialized()) return false;
      }
      foreach (EquipmentInfo element in EquipListList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }
  #endregion
  
}
