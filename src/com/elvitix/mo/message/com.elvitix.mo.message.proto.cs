/*
 * Encodes and decodes eight game messages in the protocol buffer wire format, each one a
 * PacketDistributed. Setters store a value, raise that field's has flag and reset
 * memoizedSerializedSize to -1. Only flagged scalars are counted and written, while list fields
 * add one entry per element. SerializedSize fills the cache, and WriteTo takes each nested
 * message's length prefix from that child's own SerializedSize before writing its body. MergeFrom
 * fills the instance passed to it tag by tag until the stream yields 0, skipping unknown tags.
 * Lower-case and alternate property names pass straight through to the main properties.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
  /// <summary>
  /// Carries the result of an activity action: a return code, granted items, the contribution and
  /// type values, a reward message and a list of SDataStruct entries. Fields 9 and 10 are kept
  /// outside the field-number constants. Scalars and the reward are replaced each time they are
  /// set, while the two lists only grow.
  /// </summary>
  [global::System.Serializable]
  public class SCMyActive : PacketDistributed {
    /// <summary>
    /// Field numbers on the wire. MergeFrom's case labels are these numbers shifted left three bits
    /// plus the wire type, so field 1 as a varint is tag 8 and field 2 as a length-delimited
    /// message is tag 18.
    /// </summary>
    public const int RetCodeFieldNumber = 1;
    public const int ItemListFieldNumber = 2;
    public const int ContributionFieldNumber = 3;
    public const int TypeFieldNumber = 4;
    public const int RewardMsgFieldNumber = 5;
    public const int SDatasFieldNumber = 6;
    
    /// <summary>
    /// A has flag goes true on the first set, and nothing in this class sets it back to false.
    /// Setting RetCode to 0 therefore still puts field 1 on the wire: tag 8 plus value 0 costs 2
    /// bytes.
    /// </summary>
    private bool hasRetCode;
    private int retCode_ = 0;
    /// <summary>
    /// Repeated fields have no has flag, and an empty list writes nothing.
    /// </summary>
    private pbc::PopsicleList<global::com.elvitix.mo.message.ItemInfo> itemList_ = new pbc::PopsicleList<global::com.elvitix.mo.message.ItemInfo>();
    private bool hasContribution;
    private int contribution_ = 0;
    private bool hasType;
    private int type_ = 0;
    private bool hasRewardMsg;
    /// <summary>
    /// Starts as an empty RewardMsg rather than null, so SerializedSize and WriteTo can use it
    /// without a null check even when HasRewardMsg is false.
    /// </summary>
    private global::com.elvitix.mo.message.RewardMsg rewardMsg_ = new global::com.elvitix.mo.message.RewardMsg();
    private pbc::PopsicleList<global::com.elvitix.mo.message.SDataStruct> sDatas_ = new pbc::PopsicleList<global::com.elvitix.mo.message.SDataStruct>();
    /// <summary>
    /// Cached result of SerializedSize, with -1 marking it stale. Only this message's own setters
    /// and Add methods reset it, so a change made inside an ItemInfo, RewardMsg or SDataStruct
    /// after it was attached leaves this cache as it was.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Alias for RetCode. Reads and writes go through SetRetCode, so the has flag and cache reset
    /// apply the same way.
    /// </summary>
    public int ret { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    /// <summary>
    /// Returns a read-only view over the backing list. Elements are added only through AddItemList,
    /// which also resets the size cache.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.ItemInfo> ItemListList {
      get { return pbc::Lists.AsReadOnly(itemList_); }
    }
    public int ItemListCount {
      get { return itemList_.Count; }
    }
    /// <summary>
    /// index must lie between 0 and ItemListCount - 1.
    /// </summary>
    public global::com.elvitix.mo.message.ItemInfo GetItemList(int index) {
      return itemList_[index];
    }
    /// <summary>
    /// Appends the item. Duplicates are kept, and each one is written as its own field 2 entry.
    /// </summary>
    public void AddItemList(global::com.elvitix.mo.message.ItemInfo value) {
      itemList_.Add(value);
      memoizedSerializedSize = -1;
    }

    public bool HasContribution {
      get { return hasContribution; }
    }
    public int Contribution {
      get { return contribution_; }
      set { SetContribution(value); }
    }
    public void SetContribution(int value) {
      hasContribution = true;
      memoizedSerializedSize = -1;
      contribution_ = value;
    }

    public bool HasType {
      get { return hasType; }
    }
    public int Type {
      get { return type_; }
      set { SetType(value); }
    }
    public void SetType(int value) {
      hasType = true;
      memoizedSerializedSize = -1;
      type_ = value;
    }

    public bool HasRewardMsg {
      get { return hasRewardMsg; }
    }
    /// <summary>
    /// Alias for RewardMsg. Assigning replaces the whole sub-message, and no fields of the old one
    /// are merged in.
    /// </summary>
    public global::com.elvitix.mo.message.RewardMsg rewardMsg { get { return RewardMsg; } set { RewardMsg = value; } }
    public global::com.elvitix.mo.message.RewardMsg RewardMsg {
      get { return rewardMsg_; }
      set { SetRewardMsg(value); }
    }
    public void SetRewardMsg(global::com.elvitix.mo.message.RewardMsg value) {
      hasRewardMsg = true;
      memoizedSerializedSize = -1;
      rewardMsg_ = value;
    }

    /// <summary>
    /// Alias for SDatasList under the handler's name, returning the same read-only view.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.SDataStruct> taskDatas { get { return SDatasList; } }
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
    
    // The contribution the action added and the action's type, under the handler's names.
    public int nPoint { get { return Contribution; } set { Contribution = value; } }
    public int nMarry { get { return Type; } set { Type = value; } }
    /// <summary>
    /// The flag decides whether the field is serialized, not the value. Setting bGenPaiClear to
    /// false still writes field 9 with value 0.
    /// </summary>
    private bool hasBGenPaiClear_;
    /// <summary>
    /// Holds 1 for true and 0 for false after a set. A value decoded by MergeFrom is stored exactly
    /// as read, and the getter treats any nonzero value as true.
    /// </summary>
    private int bGenPaiClear_;
    /// <summary>Field 9, which the client reads and no other field of this message holds.</summary>
    public bool bGenPaiClear { get { return bGenPaiClear_ != 0; } set { hasBGenPaiClear_ = true; bGenPaiClear_ = (value ? 1 : 0); memoizedSerializedSize = -1; } }
    private bool hasIsUpdataDarry_;
    private int isUpdataDarry_;
    /// <summary>Field 10, which the client reads and no other field of this message holds.</summary>
    public int isUpdataDarry { get { return isUpdataDarry_; } set { hasIsUpdataDarry_ = true; isUpdataDarry_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Adds up each present field's tag, length and payload bytes, then caches the total. A
    /// length-delimited child costs its tag bytes, plus the varint of its size, plus the size
    /// itself. For example, a 5-byte ItemInfo in field 2 adds 1 + 1 + 5 = 7 bytes.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      foreach (global::com.elvitix.mo.message.ItemInfo element in ItemListList) {
        int messageSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      if (HasContribution) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Contribution);
      }
      if (HasType) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, Type);
      }
      {
        // The reward is counted whether or not HasRewardMsg is set, matching WriteTo, which always
        // writes field 5. If the reward's own size is 0, this still adds 2 bytes: one tag byte and
        // one zero-length byte.
        int messageSize = RewardMsg.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        int messageSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(6) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      // Fields 9 and 10 are sized from their backing ints. With bGenPaiClear true the stored value
      // is 1, so field 9 adds 2 bytes.
      if (hasBGenPaiClear_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(9, bGenPaiClear_);
      if (hasIsUpdataDarry_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(10, isUpdataDarry_);
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// Writes fields in ascending field-number order, step for step with SerializedSize. Each
    /// nested message's length prefix comes from that child's SerializedSize, so the bytes written
    /// after it must match that count.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Each list element goes out as its own tag, length and body triple, in list order.
      foreach (global::com.elvitix.mo.message.ItemInfo element in ItemListList) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      if (HasContribution) {
        output.WriteInt32(3, Contribution);
      }
      if (HasType) {
        output.WriteInt32(4, Type);
      }
      // Field 5 is written unconditionally. When this class decodes the result, the setter it
      // calls sets HasRewardMsg to true.
      output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) RewardMsg.SerializedSize());
      RewardMsg.WriteTo(output);
      foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        output.WriteTag(6, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      if (hasBGenPaiClear_) output.WriteInt32(9, bGenPaiClear_);
      if (hasIsUpdataDarry_) output.WriteInt32(10, isUpdataDarry_);
    }
    
    /// <summary>
    /// Decodes into the message passed as extensionRegistry, which must be an SCMyActive, and
    /// returns that same object. Nothing is cleared first: scalars read later overwrite earlier
    /// values, and list entries append to what is already there.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCMyActive result = (SCMyActive) extensionRegistry;
      // The field 9 and 10 cases write their backing fields directly and bypass the setters' cache
      // reset. Clearing the cache here, before any of them run, keeps the size correct.
      result.memoizedSerializedSize = -1;
      while (true) {
        // ReadTag yields 0 at the end of the input, and the case below uses that to end the loop.
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          case 8: {
            result.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            global::com.elvitix.mo.message.ItemInfo subBuilder = new global::com.elvitix.mo.message.ItemInfo();
            input.ReadMessage(subBuilder);
            result.AddItemList(subBuilder);
            break;
          }
          case 24: {
            result.Contribution = input.ReadInt32();
            break;
          }
          case 32: {
            result.Type = input.ReadInt32();
            break;
          }
          case 42: {
            // Each occurrence of field 5 gets a fresh RewardMsg. If field 5 appears twice, the
            // second replaces the first rather than merging into it.
            global::com.elvitix.mo.message.RewardMsg subBuilder = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(subBuilder);
            result.RewardMsg = subBuilder;
            break;
          }
          case 50: {
            global::com.elvitix.mo.message.SDataStruct subBuilder = new global::com.elvitix.mo.message.SDataStruct();
            input.ReadMessage(subBuilder);
            result.AddSDatas(subBuilder);
            break;
          }
          // 72 is field 9 with the varint wire type (9 << 3 | 0). In the next line, 80 is field 10
          // built the same way.
          case 72: { result.hasBGenPaiClear_ = true; result.bGenPaiClear_ = input.ReadInt32(); break; }
          case 80: { result.hasIsUpdataDarry_ = true; result.isUpdataDarry_ = input.ReadInt32(); break; }
          // Unknown tags are skipped and their data is dropped, so re-encoding this message does
          // not reproduce them.
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    /// <summary>
    /// Checks only nested messages, since none of the scalar fields are required. The reward is
    /// checked only when HasRewardMsg is set, even though it is always serialized.
    /// </summary>
    public override bool IsInitialized() {
      foreach (ItemInfo element in ItemListList) {
        if (!element.IsInitialized()) return false;
      }
      if (HasRewardMsg) {
        if (!RewardMsg.IsInitialized()) return false;
      }
      foreach (SDataStruct element in SDatasList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
    
  }
    
  /// <summary>
  /// Reports a change to one nest: its index, its new state, and a name string in field 3.
  /// </summary>
  [global::System.Serializable]
  public class SCNestStateChanged : PacketDistributed {
    public const int NestIndexFieldNumber = 1;
    public const int NestStateFieldNumber = 2;
    public const int NameFieldNumber = 3;
    
    private bool hasNestIndex;
    private int nestIndex_ = 0;
    private bool hasNestState;
    private int nestState_ = 0;
    private bool hasName;
    /// <summary>
    /// Name reads as the empty string until it is set.
    /// </summary>
    private string name_ = string.Empty;
    private int memoizedSerializedSize = -1;

    public bool HasNestIndex {
      get { return hasNestIndex; }
    }
    /// <summary>
    /// Alias for NestIndex; the line after it does the same for NestState. Both go through the
    /// setters.
    /// </summary>
    public int nestIndex { get { return NestIndex; } set { NestIndex = value; } }
    public int NestIndex {
      get { return nestIndex_; }
      set { SetNestIndex(value); }
    }
    public void SetNestIndex(int value) {
      hasNestIndex = true;
      memoizedSerializedSize = -1;
      nestIndex_ = value;
    }

    public bool HasNestState {
      get { return hasNestState; }
    }
    public int nestState { get { return NestState; } set { NestState = value; } }
    public int NestState {
      get { return nestState_; }
      set { SetNestState(value); }
    }
    public void SetNestState(int value) {
      hasNestState = true;
      memoizedSerializedSize = -1;
      nestState_ = value;
    }

    public bool HasName {
      get { return hasName; }
    }
    public string Name {
      get { return name_; }
      set { SetName(value); }
    }
    public void SetName(string value) {
      hasName = true;
      memoizedSerializedSize = -1;
      name_ = value;
    }
    
    // The clearer's name, as the client adds it to the nests' clearers.
    public string items { get { return Name; } set { Name = value; } }
    /// <summary>
    /// Example: NestIndex 2, NestState 1 and Name "ab" give 2 + 2 + (1 tag + 1 length + 2 bytes) =
    /// 8 bytes, with each letter taking one UTF-8 byte.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasNestIndex) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, NestIndex);
      }
      if (HasNestState) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, NestState);
      }
      if (HasName) {
        size += pb::CodedOutputStream.ComputeStringSize(3, Name);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasNestIndex) {
        output.WriteInt32(1, NestIndex);
      }
      if (HasNestState) {
        output.WriteInt32(2, NestState);
      }
      if (HasName) {
        output.WriteString(3, Name);
      }
    }
    
    /// <summary>
    /// Decodes into the SCNestStateChanged passed in and returns it. Every case goes through a
    /// setter, so the size cache is reset without an explicit reset here.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCNestStateChanged result = (SCNestStateChanged) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          case 8: {
            result.NestIndex = input.ReadInt32();
            break;
          }
          case 16: {
            result.NestState = input.ReadInt32();
            break;
          }
          // 26 is field 3 as a length-delimited string (3 << 3 | 2).
          case 26: {
            result.Name = input.ReadString();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    /// <summary>
    /// No field is required, so any instance passes, including an empty one.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
    
  }
    
  /// <summary>
  /// Answers an activity reward request with a return code, the reward id and the items granted.
  /// </summary>
  [global::System.Serializable]
  public class SCOpenActivityReward : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    public const int RewardIdFieldNumber = 2;
    public const int ItemListFieldNumber = 3;
    
    private bool hasRetCode;
    private int retCode_ = 0;
    private bool hasRewardId;
    private int rewardId_ = 0;
    private pbc::PopsicleList<global::com.elvitix.mo.message.ItemInfo> itemList_ = new pbc::PopsicleList<global::com.elvitix.mo.message.ItemInfo>();
    private int memoizedSerializedSize = -1;

    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int ret { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    public bool HasRewardId {
      get { return hasRewardId; }
    }
    /// <summary>
    /// Alias for RewardId, routed through SetRewardId.
    /// </summary>
    public int ActivityRewardId { get { return RewardId; } set { RewardId = value; } }
    public int RewardId {
      get { return rewardId_; }
      set { SetRewardId(value); }
    }
    public void SetRewardId(int value) {
      hasRewardId = true;
      memoizedSerializedSize = -1;
      rewardId_ = value;
    }

    public scg::IList<global::com.elvitix.mo.message.ItemInfo> ItemListList {
      get { return pbc::Lists.AsReadOnly(itemList_); }
    }
    /// <summary>
    /// Read-only alias for ItemListCount.
    /// </summary>
    public int itemLength { get { return ItemListCount; } }
    public int ItemListCount {
      get { return itemList_.Count; }
    }
    public global::com.elvitix.mo.message.ItemInfo GetItemList(int index) {
      return itemList_[index];
    }
    public void AddItemList(global::com.elvitix.mo.message.ItemInfo value) {
      itemList_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    /// <summary>
    /// Negative values cost more, because ComputeInt32Size sign-extends a negative int32 to a
    /// 10-byte varint. RetCode -1 adds 11 bytes, while RetCode 1 adds 2.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasRewardId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, RewardId);
      }
      foreach (global::com.elvitix.mo.message.ItemInfo element in ItemListList) {
        int messageSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasRewardId) {
        output.WriteInt32(2, RewardId);
      }
      foreach (global::com.elvitix.mo.message.ItemInfo element in ItemListList) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    
    /// <summary>
    /// Uses the same decode loop as the other messages. Repeated item fields append in the order
    /// they arrive.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCOpenActivityReward result = (SCOpenActivityReward) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          case 8: {
            result.RetCode = input.ReadInt32();
            break;
          }
          case 16: {
            result.RewardId = input.ReadInt32();
            break;
          }
          case 26: {
            global::com.elvitix.mo.message.ItemInfo subBuilder = new global::com.elvitix.mo.message.ItemInfo();
            input.ReadMessage(subBuilder);
            result.AddItemList(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    public override bool IsInitialized() {
      foreach (ItemInfo element in ItemListList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
    
  }
    
  /// <summary>
  /// Has the same layout and wire format as SCOpenActivityReward, field for field. Only the type
  /// and the alias names differ.
  /// </summary>
  [global::System.Serializable]
  public class SCOpenMyReward : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    public const int RewardIdFieldNumber = 2;
    public const int ItemListFieldNumber = 3;
    
    private bool hasRetCode;
    private int retCode_ = 0;
    private bool hasRewardId;
    private int rewardId_ = 0;
    private pbc::PopsicleList<global::com.elvitix.mo.message.ItemInfo> itemList_ = new pbc::PopsicleList<global::com.elvitix.mo.message.ItemInfo>();
    private int memoizedSerializedSize = -1;

    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int ret { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    public bool HasRewardId {
      get { return hasRewardId; }
    }
    /// <summary>
    /// Alias for RewardId, routed through SetRewardId.
    /// </summary>
    public int MyActivityRewardId { get { return RewardId; } set { RewardId = value; } }
    public int RewardId {
      get { return rewardId_; }
      set { SetRewardId(value); }
    }
    public void SetRewardId(int value) {
      hasRewardId = true;
      memoizedSerializedSize = -1;
      rewardId_ = value;
    }

    public scg::IList<global::com.elvitix.mo.message.ItemInfo> ItemListList {
      get { return pbc::Lists.AsReadOnly(itemList_); }
    }
    /// <summary>
    /// Read-only alias for ItemListCount.
    /// </summary>
    public int itemListLength { get { return ItemListCount; } }
    public int ItemListCount {
      get { return itemList_.Count; }
    }
    public global::com.elvitix.mo.message.ItemInfo GetItemList(int index) {
      return itemList_[index];
    }
    public void AddItemList(global::com.elvitix.mo.message.ItemInfo value) {
      itemList_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    /// <summary>
    /// An instance with nothing set sizes to 0 and writes no bytes.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasRewardId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, RewardId);
      }
      foreach (global::com.elvitix.mo.message.ItemInfo element in ItemListList) {
        int messageSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasRewardId) {
        output.WriteInt32(2, RewardId);
      }
      foreach (global::com.elvitix.mo.message.ItemInfo element in ItemListList) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCOpenMyReward result = (SCOpenMyReward) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          case 8: {
            result.RetCode = input.ReadInt32();
            break;
          }
          case 16: {
            result.RewardId = input.ReadInt32();
            break;
          }
          case 26: {
            global::com.elvitix.mo.message.ItemInfo subBuilder = new global::com.elvitix.mo.message.ItemInfo();
            input.ReadMessage(subBuilder);
            result.AddItemList(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    public override bool IsInitialized() {
      foreach (ItemInfo element in ItemListList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
    
  }
    
  /// <summary>
  /// Holds thirteen optional fields: six int32, three int64 and four strings. The last two strings
  /// sit outside the field-number constants, and MergeFrom sets them through their backing fields.
  /// </summary>
  [global::System.Serializable]
  public class BeastInfo : PacketDistributed {
    public const int LvFieldNumber = 1;
    public const int ExpFieldNumber = 2;
    public const int TodayDonationFieldNumber = 3;
    public const int DonationIndexFieldNumber = 4;
    public const int BossUnlockFieldNumber = 5;
    public const int BossOpenFieldNumber = 6;
    public const int DifFieldNumber = 7;
    public const int RollFieldNumber = 8;
    public const int BossStateFieldNumber = 9;
    public const int DefaultOpenTimeFieldNumber = 10;
    public const int SignUpFieldNumber = 11;
    
    private bool hasLv;
    private int lv_ = 0;
    private bool hasExp;
    private int exp_ = 0;
    private bool hasTodayDonation;
    private int todayDonation_ = 0;
    private bool hasDonationIndex;
    private int donationIndex_ = 0;
    private bool hasBossUnlock;
    /// <summary>
    /// The int64 fields are sized and written with the Int64 calls. Once set, a value from 0 to 127
    /// costs 2 bytes including the tag.
    /// </summary>
    private long bossUnlock_ = 0L;
    private bool hasBossOpen;
    private long bossOpen_ = 0L;
    private bool hasDif;
    private int dif_ = 0;
    private bool hasRoll;
    /// <summary>
    /// String fields default to empty, not null.
    /// </summary>
    private string roll_ = string.Empty;
    private bool hasBossState;
    private int bossState_ = 0;
    private bool hasDefaultOpenTime;
    private long defaultOpenTime_ = 0L;
    private bool hasSignUp;
    private string signUp_ = string.Empty;
    private int memoizedSerializedSize = -1;

    public bool HasLv {
      get { return hasLv; }
    }
    public int Lv {
      get { return lv_; }
      set { SetLv(value); }
    }
    public void SetLv(int value) {
      hasLv = true;
      memoizedSerializedSize = -1;
      lv_ = value;
    }

    public bool HasExp {
      get { return hasExp; }
    }
    public int Exp {
      get { return exp_; }
      set { SetExp(value); }
    }
    public void SetExp(int value) {
      hasExp = true;
      memoizedSerializedSize = -1;
      exp_ = value;
    }

    public bool HasTodayDonation {
      get { return hasTodayDonation; }
    }
    public int TodayDonation {
      get { return todayDonation_; }
      set { SetTodayDonation(value); }
    }
    public void SetTodayDonation(int value) {
      hasTodayDonation = true;
      memoizedSerializedSize = -1;
      todayDonation_ = value;
    }

    public bool HasDonationIndex {
      get { return hasDonationIndex; }
    }
    public int DonationIndex {
      get { return donationIndex_; }
      set { SetDonationIndex(value); }
    }
    public void SetDonationIndex(int value) {
      hasDonationIndex = true;
      memoizedSerializedSize = -1;
      donationIndex_ = value;
    }

    public bool HasBossUnlock {
      get { return hasBossUnlock; }
    }
    public long BossUnlock {
      get { return bossUnlock_; }
      set { SetBossUnlock(value); }
    }
    public void SetBossUnlock(long value) {
      hasBossUnlock = true;
      memoizedSerializedSize = -1;
      bossUnlock_ = value;
    }

    public bool HasBossOpen {
      get { return hasBossOpen; }
    }
    public long BossOpen {
      get { return bossOpen_; }
      set { SetBossOpen(value); }
    }
    public void SetBossOpen(long value) {
      hasBossOpen = true;
      memoizedSerializedSize = -1;
      bossOpen_ = value;
    }

    public bool HasDif {
      get { return hasDif; }
    }
    public int Dif {
      get { return dif_; }
      set { SetDif(value); }
    }
    public void SetDif(int value) {
      hasDif = true;
      memoizedSerializedSize = -1;
      dif_ = value;
    }

    public bool HasRoll {
      get { return hasRoll; }
    }
    public string Roll {
      get { return roll_; }
      set { SetRoll(value); }
    }
    public void SetRoll(string value) {
      hasRoll = true;
      memoizedSerializedSize = -1;
      roll_ = value;
    }

    public bool HasBossState {
      get { return hasBossState; }
    }
    public int BossState {
      get { return bossState_; }
      set { SetBossState(value); }
    }
    public void SetBossState(int value) {
      hasBossState = true;
      memoizedSerializedSize = -1;
      bossState_ = value;
    }

    public bool HasDefaultOpenTime {
      get { return hasDefaultOpenTime; }
    }
    public long DefaultOpenTime {
      get { return defaultOpenTime_; }
      set { SetDefaultOpenTime(value); }
    }
    public void SetDefaultOpenTime(long value) {
      hasDefaultOpenTime = true;
      memoizedSerializedSize = -1;
      defaultOpenTime_ = value;
    }

    public bool HasSignUp {
      get { return hasSignUp; }
    }
    public string SignUp {
      get { return signUp_; }
      set { SetSignUp(value); }
    }
    public void SetSignUp(string value) {
      hasSignUp = true;
      memoizedSerializedSize = -1;
      signUp_ = value;
    }
    
    /// <summary>
    /// Fields 12 and 13 follow the same has-flag rule as the others. Assigning an empty string
    /// still sets the flag and writes a zero-length field, 2 bytes in all.
    /// </summary>
    private bool hasUnlockBuffs;
    private string unlockBuffs_ = string.Empty;
    /// <summary>Field 12, which the client reads and no other field of this message holds.</summary>
    public string UnlockBuffs { get { return unlockBuffs_; } set { hasUnlockBuffs = true; unlockBuffs_ = value; memoizedSerializedSize = -1; } }
    private bool hasProgressRewards;
    private string progressRewards_ = string.Empty;
    /// <summary>Field 13, which the client reads and no other field of this message holds.</summary>
    public string ProgressRewards { get { return progressRewards_; } set { hasProgressRewards = true; progressRewards_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Example: with only Lv 5, Exp 300 and Roll "x" set, field 1 costs 2 bytes. Field 2 costs 1
    /// tag byte plus 2 varint bytes, since 300 exceeds 127. Field 8 costs 1 + 1 + 1. The total is 8
    /// bytes.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasLv) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Lv);
      }
      if (HasExp) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Exp);
      }
      if (HasTodayDonation) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, TodayDonation);
      }
      if (HasDonationIndex) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, DonationIndex);
      }
      if (HasBossUnlock) {
        size += pb::CodedOutputStream.ComputeInt64Size(5, BossUnlock);
      }
      if (HasBossOpen) {
        size += pb::CodedOutputStream.ComputeInt64Size(6, BossOpen);
      }
      if (HasDif) {
        size += pb::CodedOutputStream.ComputeInt32Size(7, Dif);
      }
      if (HasRoll) {
        size += pb::CodedOutputStream.ComputeStringSize(8, Roll);
      }
      if (HasBossState) {
        size += pb::CodedOutputStream.ComputeInt32Size(9, BossState);
      }
      if (HasDefaultOpenTime) {
        size += pb::CodedOutputStream.ComputeInt64Size(10, DefaultOpenTime);
      }
      if (HasSignUp) {
        size += pb::CodedOutputStream.ComputeStringSize(11, SignUp);
      }
      if (hasUnlockBuffs) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(12, unlockBuffs_);
      if (hasProgressRewards) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(13, progressRewards_);
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// Writes fields 1 through 13 in order, each only when its flag is set, so the output matches
    /// SerializedSize byte for byte.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasLv) {
        output.WriteInt32(1, Lv);
      }
      if (HasExp) {
        output.WriteInt32(2, Exp);
      }
      if (HasTodayDonation) {
        output.WriteInt32(3, TodayDonation);
      }
      if (HasDonationIndex) {
        output.WriteInt32(4, DonationIndex);
      }
      if (HasBossUnlock) {
        output.WriteInt64(5, BossUnlock);
      }
      if (HasBossOpen) {
        output.WriteInt64(6, BossOpen);
      }
      if (HasDif) {
        output.WriteInt32(7, Dif);
      }
      if (HasRoll) {
        output.WriteString(8, Roll);
      }
      if (HasBossState) {
        output.WriteInt32(9, BossState);
      }
      if (HasDefaultOpenTime) {
        output.WriteInt64(10, DefaultOpenTime);
      }
      if (HasSignUp) {
        output.WriteString(11, SignUp);
      }
      if (hasUnlockBuffs) output.WriteString(12, unlockBuffs_);
      if (hasProgressRewards) output.WriteString(13, progressRewards_);
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      BeastInfo result = (BeastInfo) extensionRegistry;
      // This reset covers fields 12 and 13, whose cases bypass the setters.
      result.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          case 8: {
            result.Lv = input.ReadInt32();
            break;
          }
          case 16: {
            result.Exp = input.ReadInt32();
            break;
          }
          case 24: {
            result.TodayDonation = input.ReadInt32();
            break;
          }
          case 32: {
            result.DonationIndex = input.ReadInt32();
            break;
          }
          // Tags 40, 48 and 80 are fields 5, 6 and 10 with the varint wire type, each read with
          // ReadInt64 to match the Int64 writes.
          case 40: {
            result.BossUnlock = input.ReadInt64();
            break;
          }
          case 48: {
            result.BossOpen = input.ReadInt64();
            break;
          }
          case 56: {
            result.Dif = input.ReadInt32();
            break;
          }
          // 66 is field 8 as a length-delimited string. Tags 90, 98 and 106 are fields 11, 12 and
          // 13 built the same way.
          case 66: {
            result.Roll = input.ReadString();
            break;
          }
          case 72: {
            result.BossState = input.ReadInt32();
            break;
          }
          case 80: {
            result.DefaultOpenTime = input.ReadInt64();
            break;
          }
          case 90: {
            result.SignUp = input.ReadString();
            break;
          }
          case 98: { result.hasUnlockBuffs = true; result.unlockBuffs_ = input.ReadString(); break; }
          case 106: { result.hasProgressRewards = true; result.progressRewards_ = input.ReadString(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    /// <summary>
    /// There are no required fields and no nested messages, so this returns true.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
    
  }
    
  /// <summary>
  /// A request with no fields. It sizes to 0, writes no bytes, and decoding skips every tag until
  /// the end of the input.
  /// </summary>
  [global::System.Serializable]
  public class CSAdvanceATK : PacketDistributed {
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSAdvanceATK result = (CSAdvanceATK) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // Any field in the input is skipped and discarded.
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    public override bool IsInitialized() {
      return true;
    }
    
  }
    
  /// <summary>
  /// A request that names one item by its string id in field 1.
  /// </summary>
  [global::System.Serializable]
  public class CSCheckRunisState : PacketDistributed {
    public const int RunisUIDFieldNumber = 1;
    
    private bool hasRunisUID;
    private string runisUID_ = string.Empty;
    private int memoizedSerializedSize = -1;

    public bool HasRunisUID {
      get { return hasRunisUID; }
    }
    public string RunisUID {
      get { return runisUID_; }
      set { SetRunisUID(value); }
    }
    public void SetRunisUID(string value) {
      hasRunisUID = true;
      memoizedSerializedSize = -1;
      runisUID_ = value;
    }
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRunisUID) {
        size += pb::CodedOutputStream.ComputeStringSize(1, RunisUID);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRunisUID) {
        output.WriteString(1, RunisUID);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSCheckRunisState result = (CSCheckRunisState) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // 10 is field 1 as a length-delimited string (1 << 3 | 2).
          case 10: {
            result.RunisUID = input.ReadString();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    /// <summary>
    /// Field 1 is required, so an instance fails this check until RunisUID has been set, even if it
    /// is set to the empty string.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasRunisUID) return false;
      return true;
    }
    
  }
    
  /// <summary>
  /// A request carrying one hero id in field 1, which is optional.
  /// </summary>
  [global::System.Serializable]
  public class CSChgHero : PacketDistributed {
    public const int HeroIDFieldNumber = 1;
    
    private bool hasHeroID;
    private int heroID_ = 0;
    private int memoizedSerializedSize = -1;

    public bool HasHeroID {
      get { return hasHeroID; }
    }
    public int HeroID {
      get { return heroID_; }
      set { SetHeroID(value); }
    }
    public void SetHeroID(int value) {
      hasHeroID = true;
      memoizedSerializedSize = -1;
      heroID_ = value;
    }
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasHeroID) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, HeroID);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasHeroID) {
        output.WriteInt32(1, HeroID);
      }
    }
    
    /// <summary>
    /// Reads tag 8 into HeroID. If field 1 appears more than once, the last value wins.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSChgHero result = (CSChgHero) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          case 8: {
            result.HeroID = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    /// <summary>
    /// HeroID is not required, so an instance with no hero id passes and writes zero bytes.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
    
  }
  
}

#endregion
#pragma warning restore 1591, 0612
