/*
 * Holds a return code and four repeated nested-message lists, and converts them to and from the
 * protocol buffer wire format as fields 1 to 5. Callers fill it through the Set and Add methods,
 * and each of those clears the cached byte size. SerializedSize adds up the tag, length prefix and
 * body of every present field and caches the total. WriteTo emits the same fields in the same
 * order, so its bytes match that total. MergeFrom reads tags until the stream ends and appends
 * nested messages to the lists, and IsInitialized asks each list element in turn.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCEnterCopyRet : PacketDistributed {

    public const int RETCODE_FIELD_NUMBER = 1;
    public const int MONSTERGROUPLIST_FIELD_NUMBER = 2;
    public const int SDATAS_FIELD_NUMBER = 3;
    public const int DROPITEMS_FIELD_NUMBER = 4;
    public const int PLAYERATTARRAY_FIELD_NUMBER = 5;
    /// <summary>
    /// Records whether field 1 was set, so an explicitly set RetCode of 0 is still written while an
    /// untouched one is left off the wire.
    /// </summary>
    private bool hasRetCode;
    private int retCode_ = 0;
    private pbc::PopsicleList<global::com.elvitix.mo.message.CopyMonsterGroup> monsterGroupList_ = new pbc::PopsicleList<global::com.elvitix.mo.message.CopyMonsterGroup>();
    private pbc::PopsicleList<global::com.elvitix.mo.message.SDataStruct> sDatas_ = new pbc::PopsicleList<global::com.elvitix.mo.message.SDataStruct>();
    private pbc::PopsicleList<global::com.elvitix.mo.message.ItemInfo> dropItems_ = new pbc::PopsicleList<global::com.elvitix.mo.message.ItemInfo>();
    private pbc::PopsicleList<global::com.elvitix.mo.message.AttStruct> playerAttArray_ = new pbc::PopsicleList<global::com.elvitix.mo.message.AttStruct>();
    /// <summary>
    /// -1 marks "not yet computed". A field set or an element added resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public bool HasRetCode {
      get { return hasRetCode; }
    }
    
    /// <summary>
    /// Result reads and writes RetCode, so setting it also marks HasRetCode and clears the cached
    /// size.
    /// </summary>
    public int Result { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }

    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    public scg::IList<global::com.elvitix.mo.message.CopyMonsterGroup> MonsterGroupListList {
      // The list is handed out read-only, so elements can only be added through
      // AddMonsterGroupList, which also resets the cached size.
      get { return pbc::Lists.AsReadOnly(monsterGroupList_); }
    }
    public int monsterGroupNum { get { return MonsterGroupListCount; } }
    public int MonsterGroupListCount {
      get { return monsterGroupList_.Count; }
    }
    /// <summary>
    /// The index is not checked here; anything outside 0 to MonsterGroupListCount - 1 is left to
    /// the list indexer.
    /// </summary>
    public global::com.elvitix.mo.message.CopyMonsterGroup GetMonsterGroupList(int index) {
      return monsterGroupList_[index];
    }
    /// <summary>
    /// Duplicates are kept, and each added element becomes its own field-2 entry on the wire.
    /// </summary>
    public void AddMonsterGroupList(global::com.elvitix.mo.message.CopyMonsterGroup value) {
      monsterGroupList_.Add(value);
      memoizedSerializedSize = -1;
    }

    /// <summary>
    /// ResSummary returns the same read-only list as SDatasList.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.SDataStruct> ResSummary { get { return SDatasList; } }
    public scg::IList<global::com.elvitix.mo.message.SDataStruct> SDatasList {
      get { return pbc::Lists.AsReadOnly(sDatas_); }
    }
    public int SDatasCount {
      get { return sDatas_.Count; }
    }
    public global::com.elvitix.mo.message.SDataStruct GetSDatas(int index) {
      return sDatas_[index];
    }
    public void AddSDatas(global::com.elvitix.mo.message.SDataStruct value) {
      sDatas_.Add(value);
      memoizedSerializedSize = -1;
    }

    public scg::IList<global::com.elvitix.mo.message.ItemInfo> DropItemsList {
      get { return pbc::Lists.AsReadOnly(dropItems_); }
    }
    /// <summary>
    /// PKFriendNum returns the count of the field-4 DropItems list.
    /// </summary>
    public int PKFriendNum { get { return DropItemsCount; } }
    public int DropItemsCount {
      get { return dropItems_.Count; }
    }
    public global::com.elvitix.mo.message.ItemInfo GetDropItems(int index) {
      return dropItems_[index];
    }
    public void AddDropItems(global::com.elvitix.mo.message.ItemInfo value) {
      dropItems_.Add(value);
      memoizedSerializedSize = -1;
    }

    public scg::IList<global::com.elvitix.mo.message.AttStruct> PlayerAttArrayList {
      get { return pbc::Lists.AsReadOnly(playerAttArray_); }
    }
    /// <summary>
    /// PlayerNum returns the count of the field-5 PlayerAttArray list.
    /// </summary>
    public int PlayerNum { get { return PlayerAttArrayCount; } }
    public int PlayerAttArrayCount {
      get { return playerAttArray_.Count; }
    }
    public global::com.elvitix.mo.message.AttStruct GetPlayerAttArray(int index) {
      return playerAttArray_[index];
    }
    public void AddPlayerAttArray(global::com.elvitix.mo.message.AttStruct value) {
      playerAttArray_.Add(value);
      memoizedSerializedSize = -1;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      // Returns the cached value, so the sum below runs only when the size is not cached.
      if (size != -1) return size;
      
      // Field 1 costs a tag byte plus a varint. RetCode 5 gives ComputeInt32Size(1, 5) = 1 + 1 =
      // 2. A negative RetCode is sign-extended to ten varint bytes, giving 11.
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // Each element costs a tag, a varint length prefix and its body. A 3-byte CopyMonsterGroup
      // adds 1 + 1 + 3 = 5, and a 200-byte one adds 1 + 2 + 200 = 203, because a length of 128 or
      // more needs two varint bytes. Empty lists add nothing.
      foreach (global::com.elvitix.mo.message.CopyMonsterGroup element in MonsterGroupListList) {
        int messageSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        int messageSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      foreach (global::com.elvitix.mo.message.ItemInfo element in DropItemsList) {
        int messageSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      foreach (global::com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
        int messageSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      // Only this message's own Set and Add calls reset the cache, so a change made inside an
      // element after it was added is not reflected in the cached total.
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      // Fields go out in ascending field-number order, as in SerializedSize. Each length prefix
      // must equal the bytes that element's WriteTo then writes, or a reader splits the stream at
      // the wrong place.
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      foreach (global::com.elvitix.mo.message.CopyMonsterGroup element in MonsterGroupListList) {
        // Field 2 with the length-delimited wire type gives tag byte 18, the value MergeFrom
        // matches.
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (global::com.elvitix.mo.message.ItemInfo element in DropItemsList) {
        output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (global::com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
        output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The second parameter is the target message. It is cast to SCEnterCopyRet, which throws
      // InvalidCastException for any other type, filled in place, and returned once the stream
      // ends.
      SCEnterCopyRet builder = (SCEnterCopyRet) extensionRegistry;
      while (true) {
        // ReadTag returns 0 at the end of input, which leaves the loop through case 0.
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return builder;
          }
          // Unknown tags are dropped and their payload skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          // Tag 8 is field 1 as a varint (1 << 3 | 0). A repeated field 1 overwrites the earlier
          // value, so the last one wins.
          case 8: {
            builder.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18 is field 2, length-delimited (2 << 3 | 2). Each occurrence appends a new
          // CopyMonsterGroup, so merging into a message that already has elements adds to them
          // rather than replacing them.
          case 18: {
            global::com.elvitix.mo.message.CopyMonsterGroup subBuilder = new global::com.elvitix.mo.message.CopyMonsterGroup();
            input.ReadMessage(subBuilder);
            builder.AddMonsterGroupList(subBuilder);
            break;
          }
          // Tags 26, 34 and 42 are fields 3, 4 and 5, all length-delimited. Each follows the same
          // read-then-append pattern.
          case 26: {
            global::com.elvitix.mo.message.SDataStruct subBuilder = new global::com.elvitix.mo.message.SDataStruct();
            input.ReadMessage(subBuilder);
            builder.AddSDatas(subBuilder);
            break;
          }
          case 34: {
            global::com.elvitix.mo.message.ItemInfo subBuilder = new global::com.elvitix.mo.message.ItemInfo();
            input.ReadMessage(subBuilder);
            builder.AddDropItems(subBuilder);
            break;
          }
          case 42: {
            global::com.elvitix.mo.message.AttStruct subBuilder = new global::com.elvitix.mo.message.AttStruct();
            input.ReadMessage(subBuilder);
            builder.AddPlayerAttArray(subBuilder);
            break;
          }
        }
      }
    }

    public override bool IsInitialized() {
      // Returns false at the first element that reports itself uninitialized. RetCode is not
      // checked, and all-empty lists give true.
      foreach (global::com.elvitix.mo.message.CopyMonsterGroup element in MonsterGroupListList) {
        if (!element.IsInitialized()) return false;
      }
      foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        if (!element.IsInitialized()) return false;
      }
      foreach (global::com.elvitix.mo.message.ItemInfo element in DropItemsList) {
        if (!element.IsInitialized()) return false;
      }
      foreach (global::com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }
  #endregion
  
}
