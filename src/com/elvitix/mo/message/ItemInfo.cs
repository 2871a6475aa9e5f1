/*
 * Holds an item id and an item count as protocol buffer fields 1 and 2, with presence flags and a
 * cached encoded size, and reads, writes and sizes them. Every alias property routes through
 * ItemID or ItemNum, so whichever name a caller uses, the value, its presence flag and the size
 * cache change together.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages

  [System.Serializable]
  public partial class ItemInfo : PacketDistributed {
      public ItemInfo() { }

      public const int ITEMID_FIELD_NUMBER = 1;
      /// <summary>
      /// hasItemID records an explicit set, so an id of 0 that was assigned is still written, while
      /// an id never touched is omitted.
      /// </summary>
      private bool hasItemID;
      private int itemID_ = 0;
      public bool HasItemID {
          get { return hasItemID; }
      }
      /// <summary>
      /// This alias and the later ones mapped to ItemID all pass through to ItemID; none has
      /// storage of its own.
      /// </summary>
      public int id { get { return ItemID; } set { ItemID = value; } }
      public int rewardId { get { return ItemID; } set { ItemID = value; } }
      public int iId { get { return ItemID; } set { ItemID = value; } }
      public int iNum { get { return ItemID; } set { ItemID = value; } }
      public int strNum { get { return ItemID; } set { ItemID = value; } }
      // The item id as the text the draw-card window parses.
      public string normal { get { return ItemID.ToString(); } }
      public int itemId { get { return ItemID; } set { ItemID = value; } }
      public int sid { get { return ItemID; } set { ItemID = value; } }
      public int dwItemID { get { return ItemID; } set { ItemID = value; } }
      // Client-side only, not on the wire.
      public int state;
      public int itemID { get { return ItemID; } set { ItemID = value; } }
      public int itemid { get { return ItemID; } set { ItemID = value; } }
      public int ItemId { get { return ItemID; } set { ItemID = value; } }
      public int Id { get { return ItemID; } set { ItemID = value; } }
      public int Type { get { return ItemID; } set { ItemID = value; } }
      public int type { get { return ItemID; } set { ItemID = value; } }
      public int ItemID {
          get { return itemID_; }
          set { SetItemID(value); }
      }
      public void SetItemID(int value) {
          hasItemID = true;
          memoizedSerializedSize = -1;
          itemID_ = value;
      }

      public const int ITEMNUM_FIELD_NUMBER = 2;
      private bool hasItemNum;
      private int itemNum_ = 0;
      public bool HasItemNum {
          get { return hasItemNum; }
      }
      /// <summary>
      /// All of these aliases share itemNum_ through ItemNum, so setting any of them marks field 2
      /// present.
      /// </summary>
      public int count { get { return ItemNum; } set { ItemNum = value; } }
      public int itemNum { get { return ItemNum; } set { ItemNum = value; } }
      public int llItemNum { get { return ItemNum; } set { ItemNum = value; } }
      public int num { get { return ItemNum; } set { ItemNum = value; } }
      public int itemCount { get { return ItemNum; } set { ItemNum = value; } }
      public int amount { get { return ItemNum; } set { ItemNum = value; } }
      public int itemcount { get { return ItemNum; } set { ItemNum = value; } }
      public int Count { get { return ItemNum; } set { ItemNum = value; } }
      public int Op { get { return ItemNum; } set { ItemNum = value; } }
      public int totalNum { get { return ItemNum; } set { ItemNum = value; } }
      public int number { get { return ItemNum; } set { ItemNum = value; } }
      public int ItemNum {
          get { return itemNum_; }
          set { SetItemNum(value); }
      }
      public void SetItemNum(int value) {
          hasItemNum = true;
          memoizedSerializedSize = -1;
          itemNum_ = value;
      }
      /// <summary>
      /// -1 marks the size as not yet computed; SetItemID and SetItemNum put it back to -1.
      /// </summary>
      private int memoizedSerializedSize = -1;

      public override int SerializedSize() {
          int size = memoizedSerializedSize;
          if (size != -1) return size;

          // For example, id 5 and count 300 cost 1 + 1 bytes for field 1 and 1 + 2 bytes for field
          // 2, 5 bytes in all; a field never set adds nothing.
          size = 0;
          if (HasItemID) {
              size += pb::CodedOutputStream.ComputeInt32Size(1, ItemID);
          }
          if (HasItemNum) {
              size += pb::CodedOutputStream.ComputeInt32Size(2, ItemNum);
          }
          memoizedSerializedSize = size;
          return size;
      }

      public override void WriteTo(pb::CodedOutputStream output) {
          int size = SerializedSize();
          if (HasItemID) {
              output.WriteInt32(1, ItemID);
          }
          if (HasItemNum) {
              output.WriteInt32(2, ItemNum);
          }
      }

      /// <summary>
      /// Fills the passed ItemInfo and returns it; _distributed must be an ItemInfo. Tag 8 is field
      /// 1 and tag 16 is field 2, both varints. If a field occurs more than once the last value
      /// wins, and any other tag is skipped.
      /// </summary>
      public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _distributed) {
          global::com.elvitix.mo.message.ItemInfo _distributedItemInfo = (global::com.elvitix.mo.message.ItemInfo)_distributed;
          while (true) {
              uint tag = input.ReadTag();
              switch (tag) {
                  case 0: {
                          return _distributedItemInfo;
                      }
                  case 8: {
                          _distributedItemInfo.ItemID = input.ReadInt32();
                          break;
                      }
                  case 16: {
                          _distributedItemInfo.ItemNum = input.ReadInt32();
                          break;
                      }
                  default: { input.SkipField(tag); break; }
              }
          }
      }

      /// <summary>
      /// No field is required, so every ItemInfo counts as initialized.
      /// </summary>
      public override bool IsInitialized() {
          return true;
      }
  }
  #endregion
}
