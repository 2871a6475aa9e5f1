/*
 * Holds a reply made of a result code, one nested EquipmentInfo, three repeated lists of nested
 * messages and two further integers, and converts it to and from the protocol buffer wire format
 * in field order 1 to 7. Setters and Add methods flag presence and clear the cached size. The
 * nested Equip differs from the other fields: it starts as a new EquipmentInfo and is written
 * whether or not it was set. MergeFrom clears the size cache first, then fills the instance passed
 * in, appending list elements in the order read.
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
  public class SCIncEquip: PacketDistributed {

    public const int RET_CODE_FIELD_NUMBER = 1;
    private bool hasRetCode;
    private int retCode_ = 0;
    public const int EQUIP_FIELD_NUMBER = 2;
    private bool hasEquip;
    /// <summary>
    /// Starts as a new instance rather than null, so SerializedSize and WriteTo can read Equip
    /// without a presence check. hasEquip stays false until SetEquip runs.
    /// </summary>
    private EquipmentInfo equip_ = new EquipmentInfo();
    public const int PLAYER_ATTS_FIELD_NUMBER = 3;
    private PopsicleList<AttStruct> playerAtts_ = new PopsicleList<AttStruct>();
    public const int ITEM_LIST_FIELD_NUMBER = 4;
    private PopsicleList<ItemInfo> itemList_ = new PopsicleList<ItemInfo>();
    public const int S_DATAS_FIELD_NUMBER = 5;
    private PopsicleList<SDataStruct> sDatas_ = new PopsicleList<SDataStruct>();
    public const int INC_RESULT_FIELD_NUMBER = 6;
    private bool hasIncResult;
    private int incResult_;
    public SCIncEquip() {
    }
    
		public bool HasRetCode {
			get { return hasRetCode; }
		}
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
    
		public bool HasEquip {
			get { return hasEquip; }
		}
		/// <summary>
		/// Alias of Equip. Like the other alias properties here, it goes through the main setter
		/// and so flags presence.
		/// </summary>
		public EquipmentInfo equip { get { return Equip; } set { Equip = value; } }
		public EquipmentInfo Equip {
			get { return equip_; }
			set { SetEquip(value); }
		}
		
		public void SetEquip(EquipmentInfo value) {
			hasEquip=true;
			memoizedSerializedSize = -1;
			equip_=value;
		}
    
    public IList<AttStruct> atts { get { return PlayerAttsList; } }
    public IList<AttStruct> PlayerAttsList {
      get { return Lists.AsReadOnly(playerAtts_); }
    }
    public int PlayerAttsCount {
      get { return playerAtts_.Count; }
    }
    public AttStruct GetPlayerAtts(int index) {
      return playerAtts_[index];
    }
    public void AddPlayerAtts(AttStruct value) {
      playerAtts_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public IList<ItemInfo> items { get { return ItemListList; } }
    public IList<ItemInfo> ItemListList {
      get { return Lists.AsReadOnly(itemList_); }
    }
    public int ItemListCount {
      get { return itemList_.Count; }
    }
    public ItemInfo GetItemList(int index) {
      return itemList_[index];
    }
    public void AddItemList(ItemInfo value) {
      itemList_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public IList<SDataStruct> quests { get { return SDatasList; } }
    public IList<SDataStruct> SDatasList {
      get { return Lists.AsReadOnly(sDatas_); }
    }
    /// <summary>
    /// Count alias of SDatasCount, matching the quests list alias above.
    /// </summary>
    public int questCount { get { return SDatasCount; } }
    public int SDatasCount {
      get { return sDatas_.Count; }
    }
    public SDataStruct GetSDatas(int index) {
      return sDatas_[index];
    }
    public void AddSDatas(SDataStruct value) {
      // Like the other Add methods, this clears the cached size, because the total now includes
      // one more element.
      sDatas_.Add(value);
      memoizedSerializedSize = -1;
    }
    
		public bool HasIncResult {
			get { return hasIncResult; }
		}
		public int IncResult {
			get { return incResult_; }
			set { SetIncResult(value); }
		}
		
		/// <summary>
		/// Field 6 is placed after the three lists in both SerializedSize and WriteTo.
		/// </summary>
		public void SetIncResult(int value) {
			hasIncResult=true;
			memoizedSerializedSize = -1;
			incResult_=value;
		}
    /// <summary>
    /// -1 means not yet computed; any change resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;

    /// <summary>
    /// Backing state for field 7, which has no Has property; the flag alone decides whether the
    /// value is sized and written.
    /// </summary>
    private bool hasNotUpHero_;
    private int notUpHero_;
    /// <summary>Field 7, which the client reads and no other field of this message holds.</summary>
    public int notUpHero { get { return notUpHero_; } set { hasNotUpHero_ = true; notUpHero_ = value; memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasRetCode) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
        }
        {
          int messageSize = 0;
          // There is no HasEquip check here: an unset Equip is still the EquipmentInfo created at
          // construction, and its body still adds a tag byte and a length prefix (2 bytes if that
          // body is empty).
          messageSize = Equip.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(2)
        	  + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
        }
        // Each list element adds a tag, a length varint and its body; three AttStruct of 4 bytes
        // each add 3 × (1 + 1 + 4) = 18.
        foreach (AttStruct element in PlayerAttsList) {
          int messageSize = element.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(3)
        	  + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
        }
        foreach (ItemInfo element in ItemListList) {
          int messageSize = element.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(4)
        	  + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
        }
        foreach (SDataStruct element in SDatasList) {
          int messageSize = element.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(5)
        	  + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
        }
        if (HasIncResult) {
          size += pb::CodedOutputStream.ComputeInt32Size(6, IncResult);
        }
        // Field 7 as a varint: notUpHero 3 adds 1 + 1 = 2 bytes.
        if (hasNotUpHero_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(7, notUpHero_);
        memoizedSerializedSize = size;
        return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      {
        // Written unconditionally, matching SerializedSize, so the two agree on the bytes for
        // field 2.
        output.WriteTag(2, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) Equip.SerializedSize());
        Equip.WriteTo(output);
      }
      foreach (AttStruct element in PlayerAttsList) {
        output.WriteTag(3, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (ItemInfo element in ItemListList) {
        output.WriteTag(4, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (SDataStruct element in SDatasList) {
        output.WriteTag(5, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      if (HasIncResult) {
        output.WriteInt32(6, IncResult);
      }
      // Field 7 is written last, after field 6, which keeps the output in field-number order.
      if (hasNotUpHero_) output.WriteInt32(7, notUpHero_);
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
		// The caller supplies the SCIncEquip to fill; any other type makes the cast throw.
		SCIncEquip thisMessage = (SCIncEquip) extensionRegistry;
		// Clearing the cache up front covers field 7, which is stored below without going through
		// a setter that would clear it.
		thisMessage.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return thisMessage;
          }
          // Unrecognised tags have their payload skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            thisMessage.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            // A decoded Equip replaces the current one rather than merging into it; if tag 18
            // appears twice, the second one wins.
            global::com.elvitix.mo.message.EquipmentInfo subBuilder = new global::com.elvitix.mo.message.EquipmentInfo();
            input.ReadMessage(subBuilder);
				thisMessage.Equip = subBuilder;
            break;
          }
          case 26: {
            AttStruct subBuilder = new AttStruct();
            input.ReadMessage(subBuilder);
            thisMessage.AddPlayerAtts(subBuilder);
            break;
          }
          case 34: {
            ItemInfo subBuilder = new ItemInfo();
            input.ReadMessage(subBuilder);
            thisMessage.AddItemList(subBuilder);
            break;
          }
          case 42: {
            SDataStruct subBuilder = new SDataStruct();
            input.ReadMessage(subBuilder);
            thisMessage.AddSDatas(subBuilder);
            break;
          }
          case 48: {
            thisMessage.IncResult = input.ReadInt32();
            break;
          }
          // Tag 56 is field 7 as a varint. It sets the backing fields directly and relies on the
          // cache reset at the start of this method.
          case 56: { thisMessage.hasNotUpHero_ = true; thisMessage.notUpHero_ = input.ReadInt32(); break; }
        }
      }
    }
    
    public override bool IsInitialized() {
      // Equip is checked only when it is flagged present, while every element of each list is
      // checked; the first failure returns false.
      if (HasEquip) {
        if (!Equip.IsInitialized()) return false;
      }
      foreach (AttStruct element in PlayerAttsList) {
        if (!element.IsInitialized()) return false;
      }
      foreach (ItemInfo element in ItemListList) {
        if (!element.IsInitialized()) return false;
      }
      foreach (SDataStruct element in SDatasList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }
  #endregion
  
}
