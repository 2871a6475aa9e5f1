/*
 * Bundles seven repeated protobuf fields, numbered 1 to 7, holding AttStruct, ItemInfo,
 * EquipmentInfo, RewardHero, ArtifactInfo, HeroAtt and SDataStruct elements in that order. Each
 * list is private and exposed only as a read-only view, so the Add methods are the single way to
 * append, and each clears the shared cached size. SerializedSize, WriteTo and MergeFrom walk the
 * fields in the same 1-to-7 order. WriteTo takes each element's own SerializedSize as its length
 * prefix, and MergeFrom appends decoded elements through the Add methods.
 */
using Google.ProtocolBuffers;
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class RewardMsg : PacketDistributed
    {
        /// <summary>
        /// Field numbers 1 to 7 are all below 16, so each tag fits in one byte. The MergeFrom case
        /// labels are (number &lt;&lt; 3) | 2, running from 10 to 58.
        /// </summary>
        public const int PlayerAttArrayFieldNumber = 1;
        public const int ItemListFieldNumber = 2;
        public const int EquipListFieldNumber = 3;
        public const int HeroListFieldNumber = 4;
        public const int ArtifactInfoFieldNumber = 5;
        public const int HeroAttArrayFieldNumber = 6;
        public const int SDatasFieldNumber = 7;

      #region PlayerAttArray
      /// <summary>
      /// Backs field 1. It is handed out only through Lists.AsReadOnly, so outside code cannot
      /// bypass AddPlayerAttArray and its cache reset.
      /// </summary>
      private PopsicleList<AttStruct> playerAttArray_ = new PopsicleList<AttStruct>();
      /// <summary>
      /// Returns the field 7 list (SDatasList), not field 1, even though it sits in this region.
      /// </summary>
      public System.Collections.Generic.IList<global::com.elvitix.mo.message.SDataStruct> GetTasks_updateList() { return SDatasList; }
      /// <summary>
      /// attList and AttList are further names for the read-only field 1 view.
      /// </summary>
      public IList<AttStruct> attList { get { return PlayerAttArrayList; } }
      public IList<AttStruct> AttList { get { return PlayerAttArrayList; } }
      public IList<AttStruct> PlayerAttArrayList
      {
          // The returned view rejects additions, so the cached total cannot go stale through
          // appends made via this list.
          get { return Lists.AsReadOnly(playerAttArray_); }
      }
      public int attListCount { get { return PlayerAttArrayCount; } }
      /// <summary>
      /// attType and the counts that follow all return the number of field 1 elements, not any
      /// value stored in them.
      /// </summary>
      public int attType { get { return PlayerAttArrayCount; } }
      public int playerAttArrayCount { get { return PlayerAttArrayCount; } }
      public int lAttDataCount { get { return PlayerAttArrayCount; } }
      public int PlayerAttCount { get { return PlayerAttArrayCount; } }
      public int PlayerNum { get { return PlayerAttArrayCount; } }
      public int PlayerAttArrayCount
      {
          get { return playerAttArray_.Count; }
      }
      /// <summary>
      /// 玩家四属性
      /// </summary>
      public AttStruct GetPlayerAttArray(int index)
      {
          // index must lie in 0..PlayerAttArrayCount-1. Outside that range the list indexer
          // throws.
          return playerAttArray_[index];
      }
      
      /// <summary>
      /// 玩家四属性
      /// </summary>
      public void AddPlayerAttArray(AttStruct value)
      {
          playerAttArray_.Add(value);
          // Only the Add methods clear this message's cached total. Changes made to an element
          // after it was added are not counted until another Add clears the cache, so elements
          // should be complete before they are added.
          memoizedSerializedSize = -1;
      }
      #endregion

      #region ItemList
      private PopsicleList<ItemInfo> itemList_ = new PopsicleList<ItemInfo>();
      /// <summary>
      /// itemList through items are all names for the same read-only field 2 view.
      /// </summary>
      public IList<ItemInfo> itemList { get { return ItemListList; } }
      public IList<ItemInfo> ItemsList { get { return ItemListList; } }
      public IList<ItemInfo> rewards { get { return ItemListList; } }
      public IList<ItemInfo> rewardItems { get { return ItemListList; } }
      public IList<ItemInfo> rewardNums { get { return ItemListList; } }
      public IList<ItemInfo> rewardStrArr { get { return ItemListList; } }
      public IList<ItemInfo> rewards_1 { get { return ItemListList; } }
      public IList<ItemInfo> items { get { return ItemListList; } }
      public IList<ItemInfo> ItemListList
      {
          get { return Lists.AsReadOnly(itemList_); }
      }
      public int itemListCount { get { return ItemListCount; } }
      /// <summary>
      /// itemsType, refoundReward and normalReward also return the field 2 element count.
      /// </summary>
      public int itemsType { get { return ItemListCount; } }
      public int itemCount { get { return ItemListCount; } }
      public int ItemCount { get { return ItemListCount; } }
      public int ItemsCount { get { return ItemListCount; } }
      public int itemNum { get { return ItemListCount; } }
      public int refoundReward { get { return ItemListCount; } }
      public int normalReward { get { return ItemListCount; } }
      public int ItemListCount
      {
          get { return itemList_.Count; }
      }
      /// <summary>
      /// 获得物品数组
      /// </summary>
      public ItemInfo GetItemList(int index)
      {
          return itemList_[index];
      }
      
      /// <summary>
      /// 获得物品数组
      /// </summary>
      public void AddItemList(ItemInfo value)
      {
          // Duplicates are kept, and each one is encoded as its own field 2 entry.
          itemList_.Add(value);
          memoizedSerializedSize = -1;
      }
      #endregion

      #region EquipList
      private PopsicleList<EquipmentInfo> equipList_ = new PopsicleList<EquipmentInfo>();
      /// <summary>
      /// equipList and EquipList expose the field 3 view.
      /// </summary>
      public IList<EquipmentInfo> equipList { get { return EquipListList; } }
      public IList<EquipmentInfo> EquipList { get { return EquipListList; } }
      public IList<EquipmentInfo> EquipListList
      {
          get { return Lists.AsReadOnly(equipList_); }
      }
      public int equipListCount { get { return EquipListCount; } }
      /// <summary>
      /// equipType also returns the field 3 count.
      /// </summary>
      public int equipType { get { return EquipListCount; } }
      public int equipCount { get { return EquipListCount; } }
      public int EquipCount { get { return EquipListCount; } }
      public int equipNum { get { return EquipListCount; } }
      public int EquipListCount
      {
          get { return equipList_.Count; }
      }
      /// <summary>
      /// 获得装备数组
      /// </summary>
      public EquipmentInfo GetEquipList(int index)
      {
          return equipList_[index];
      }
      
      /// <summary>
      /// 获得装备数组
      /// </summary>
      public void AddEquipList(EquipmentInfo value)
      {
          equipList_.Add(value);
          memoizedSerializedSize = -1;
      }
      #endregion

      #region HeroList
      private PopsicleList<RewardHero> heroList_ = new PopsicleList<RewardHero>();
      /// <summary>
      /// HeroList, heroReward and rewardHeros all expose the field 4 view.
      /// </summary>
      public IList<RewardHero> HeroList { get { return HeroListList; } }
      public IList<RewardHero> heroReward { get { return HeroListList; } }
      public IList<RewardHero> rewardHeros { get { return HeroListList; } }
      public IList<RewardHero> HeroListList
      {
          get { return Lists.AsReadOnly(heroList_); }
      }
      public int heroListCount { get { return HeroListCount; } }
      /// <summary>
      /// heroType and the other aliases here return the field 4 count.
      /// </summary>
      public int heroType { get { return HeroListCount; } }
      public int heroCount { get { return HeroListCount; } }
      public int heroNum { get { return HeroListCount; } }
      public int HeroListCount
      {
          get { return heroList_.Count; }
      }
      /// <summary>
      /// 添加英雄
      /// </summary>
      public RewardHero GetHeroList(int index)
      {
          return heroList_[index];
      }
      
      /// <summary>
      /// 添加英雄
      /// </summary>
      public void AddHeroList(RewardHero value)
      {
          heroList_.Add(value);
          memoizedSerializedSize = -1;
      }
      #endregion

      #region ArtifactInfo
      private PopsicleList<ArtifactInfo> artifactInfo_ = new PopsicleList<ArtifactInfo>();
      /// <summary>
      /// ArtifactList exposes the field 5 view.
      /// </summary>
      public IList<ArtifactInfo> ArtifactList { get { return ArtifactInfoList; } }
      public IList<ArtifactInfo> ArtifactInfoList
      {
          get { return Lists.AsReadOnly(artifactInfo_); }
      }
      /// <summary>
      /// artifactType returns the number of field 5 entries.
      /// </summary>
      public int artifactType { get { return ArtifactInfoCount; } }
      public int ArtifactCount { get { return ArtifactInfoCount; } }
      public int ArtifactInfoCount
      {
          get { return artifactInfo_.Count; }
      }
      public ArtifactInfo GetArtifactInfo(int index)
      {
          return artifactInfo_[index];
      }
      
      public void AddArtifactInfo(ArtifactInfo value)
      {
          artifactInfo_.Add(value);
          memoizedSerializedSize = -1;
      }
      #endregion

      #region HeroAttArray
      private PopsicleList<HeroAtt> heroAttArray_ = new PopsicleList<HeroAtt>();
      public IList<HeroAtt> HeroAttArrayList
      {
          get { return Lists.AsReadOnly(heroAttArray_); }
      }
      /// <summary>
      /// HeroNum and PlayerHeroAttCount return the field 6 count. PlayerNum above counts field 1,
      /// not field 6.
      /// </summary>
      public int HeroNum { get { return HeroAttArrayCount; } }
      public int PlayerHeroAttCount { get { return HeroAttArrayCount; } }
      public int heroAttArrayCount { get { return HeroAttArrayCount; } }
      public int HeroAttArrayCount
      {
          get { return heroAttArray_.Count; }
      }
      /// <summary>
      /// 英雄四属性
      /// </summary>
      public HeroAtt GetPlayerHeroAtt(int index) { return GetHeroAttArray(index); }
      public HeroAtt GetHeroAttArray(int index)
      {
          return heroAttArray_[index];
      }
      
      /// <summary>
      /// 英雄四属性
      /// </summary>
      public void AddHeroAttArray(HeroAtt value)
      {
          heroAttArray_.Add(value);
          memoizedSerializedSize = -1;
      }
      #endregion

      #region SDatas
      private PopsicleList<SDataStruct> sDatas_ = new PopsicleList<SDataStruct>();
      /// <summary>
      /// ResSummary, like GetTasks_updateList, returns the field 7 view.
      /// </summary>
      public IList<SDataStruct> ResSummary { get { return SDatasList; } }
      public IList<SDataStruct> SDatasList
      {
          get { return Lists.AsReadOnly(sDatas_); }
      }
      /// <summary>
      /// tasks_update_Count returns the field 7 count.
      /// </summary>
      public int tasks_update_Count { get { return SDatasCount; } }
      public int SDatasCount
      {
          get { return sDatas_.Count; }
      }
      public SDataStruct GetSDatas(int index)
      {
          return sDatas_[index];
      }
      
      public void AddSDatas(SDataStruct value)
      {
          sDatas_.Add(value);
          memoizedSerializedSize = -1;
      }
      #endregion

        int memoizedSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            // Returns the cached size; adding an element resets it.
            if (size != -1)
            {
                return size;
            }
            // Starting from 0 means an instance with every list empty caches a size of 0 and
            // writes no bytes.
            size = 0;
            foreach (AttStruct element in PlayerAttArrayList)
            {
                int serializedSize = element.SerializedSize();
                // Each entry costs tag + length varint + body. A 10-byte element adds 1 + 1 + 10 =
                // 12, and a 200-byte element adds 1 + 2 + 200 = 203, because lengths of 128 or
                // more need a second varint byte.
                size += CodedOutputStream.ComputeTagSize(1) + CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
            }


            foreach (ItemInfo element in ItemListList)
            {
                int serializedSize = element.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
            }


            foreach (EquipmentInfo element in EquipListList)
            {
                int serializedSize = element.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
            }


            foreach (RewardHero element in HeroListList)
            {
                int serializedSize = element.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(4) + CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
            }


            foreach (ArtifactInfo element in ArtifactInfoList)
            {
                int serializedSize = element.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(5) + CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
            }


            foreach (HeroAtt element in HeroAttArrayList)
            {
                int serializedSize = element.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(6) + CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
            }


            // Field 7 closes the sum. The loops run in the same order as in WriteTo, though the
            // total does not depend on that order.
            foreach (SDataStruct element in SDatasList)
            {
                int serializedSize = element.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(7) + CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
            }

            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            int size = SerializedSize();
            foreach (AttStruct element in PlayerAttArrayList)
            {
                // Nested messages use the length-delimited wire type: the tag, then the byte
                // length, then the body. These mirror the three terms summed in SerializedSize.
                output.WriteTag(1, WireFormat.WireType.LengthDelimited);
                // The prefix must equal the number of bytes element.WriteTo produces. A mismatch
                // would misalign every following field for the reader.
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }

            foreach (ItemInfo element in ItemListList)
            {
                output.WriteTag(2, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }

            foreach (EquipmentInfo element in EquipListList)
            {
                output.WriteTag(3, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }

            foreach (RewardHero element in HeroListList)
            {
                output.WriteTag(4, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }

            foreach (ArtifactInfo element in ArtifactInfoList)
            {
                output.WriteTag(5, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }

            foreach (HeroAtt element in HeroAttArrayList)
            {
                output.WriteTag(6, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }

            // Field 7 entries go last. Within each field, elements keep the order in which they
            // were added.
            foreach (SDataStruct element in SDatasList)
            {
                output.WriteTag(7, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }
        /// <summary>
        /// Appends to the target's existing lists rather than replacing them, so merging the same
        /// bytes twice into one instance doubles every list.
        /// </summary>
        public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed target)
        {
            // The cast throws if target is not a RewardMsg, and the object returned is target
            // itself.
            RewardMsg result = (RewardMsg) target;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                    {
                        return result;
                    }
                    // Tag 10 is field 1 with the length-delimited wire type ((1 << 3) | 2). The
                    // remaining cases follow the same rule, from 18 for field 2 up to 58 for field
                    // 7.
                    case 10:
                    {
                        // A fresh element for each entry keeps repeated entries from sharing one
                        // object.
                        AttStruct temp =  new AttStruct();
                        input.ReadMessage(temp);
                        // Adding through AddPlayerAttArray clears the cached total, so
                        // SerializedSize on the merged result counts the new entries.
                        result.AddPlayerAttArray(temp);
                        break;
                    }
                    case 18:
                    {
                        ItemInfo temp =  new ItemInfo();
                        input.ReadMessage(temp);
                        result.AddItemList(temp);
                        break;
                    }
                    case 26:
                    {
                        EquipmentInfo temp =  new EquipmentInfo();
                        input.ReadMessage(temp);
                        result.AddEquipList(temp);
                        break;
                    }
                    case 34:
                    {
                        RewardHero temp =  new RewardHero();
                        input.ReadMessage(temp);
                        result.AddHeroList(temp);
                        break;
                    }
                    case 42:
                    {
                        ArtifactInfo temp =  new ArtifactInfo();
                        input.ReadMessage(temp);
                        result.AddArtifactInfo(temp);
                        break;
                    }
                    case 50:
                    {
                        HeroAtt temp =  new HeroAtt();
                        input.ReadMessage(temp);
                        result.AddHeroAttArray(temp);
                        break;
                    }
                    case 58:
                    {
                        SDataStruct temp =  new SDataStruct();
                        // Entries decoded here are accepted even when DataName or Value is
                        // missing. Only IsInitialized later reports that.
                        input.ReadMessage(temp);
                        result.AddSDatas(temp);
                        break;
                    }
                    default:
                    {
                        // Unknown tags, and known field numbers arriving with another wire type,
                        // are skipped, so the loop ends only at tag 0.
                        input.SkipField(tag);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Reports false as soon as any element in any list is incomplete. With every list empty it
        /// returns true.
        /// </summary>
        public override bool IsInitialized()
        {
            foreach (AttStruct element in PlayerAttArrayList)
            {
                if (!element.IsInitialized())
                {
                    return false;
                }
            }

            foreach (ItemInfo element in ItemListList)
            {
                if (!element.IsInitialized())
                {
                    return false;
                }
            }

            foreach (EquipmentInfo element in EquipListList)
            {
                if (!element.IsInitialized())
                {
                    return false;
                }
            }

            foreach (RewardHero element in HeroListList)
            {
                if (!element.IsInitialized())
                {
                    return false;
                }
            }

            foreach (ArtifactInfo element in ArtifactInfoList)
            {
                if (!element.IsInitialized())
                {
                    return false;
                }
            }

            foreach (HeroAtt element in HeroAttArrayList)
            {
                if (!element.IsInitialized())
                {
                    return false;
                }
            }

            // SDataStruct elements need both DataName and Value set, so one element missing either
            // makes the whole message incomplete.
            foreach (SDataStruct element in SDatasList)
            {
                if (!element.IsInitialized())
                {
                    return false;
                }
            }

            return true;
        }
    }
}
