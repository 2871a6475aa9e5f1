/*
 * Defines equipment, gem, item and reward request and reply messages as PacketDistributed
 * subclasses, each encoding itself by hand in the protocol buffers wire format. A scalar field
 * pairs a value with a has-flag that only its setter or MergeFrom sets, and only flagged fields
 * are sized and written. Repeated fields are written once per element, and nested messages are
 * always written as length-prefixed bodies. SerializedSize caches its result in
 * memoizedSerializedSize, every setter or Add clears that cache, and WriteTo calls SerializedSize
 * first. MergeFrom fills the instance passed as its second argument, reading tags until ReadTag
 * returns 0 and skipping tags it does not match.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  /// <summary>
  /// Request with an equipment id (int64, field 1), a protect value (int32, field 2) and tupo
  /// (int32, field 3), all optional varints.
  /// </summary>
  [global::System.Serializable]
  public class CSEquipIncQua : PacketDistributed {
    /// <summary>
    /// A wire tag is the field number shifted left 3 bits, OR'd with the wire type, so field 1 as a
    /// varint arrives as tag 8 in MergeFrom and field 2 as tag 16.
    /// </summary>
    public const int EQUIPIDFIELD_FIELD_NUMBER = 1;
    public const int PROTECTFIELD_FIELD_NUMBER = 2;

    /// <summary>
    /// -1 means the size has not been computed yet. The computed size is kept until a setter resets
    /// it.
    /// </summary>
    private int memoizedSerializedSize = -1;

    /// <summary>
    /// Presence, not value, decides whether field 1 is written: once the flag is set, even a value
    /// of 0 goes out, and while it is false nothing is written.
    /// </summary>
    private bool hasEquipIdField;
    private long equipidfield_ = 0L;
    public bool HasEquipIdField {
      get { return hasEquipIdField; }
    }
    /// <summary>
    /// Reads and writes the same backing field as EquipIdField, and routes through SetUid, so the
    /// flag and the cache reset happen whichever name is used.
    /// </summary>
    public long id { get { return EquipIdField; } set { EquipIdField = value; } }
    public long EquipIdField {
      get { return equipidfield_; }
      set { SetUid(value); }
    }
    /// <summary>
    /// Marks the field present and clears the cached size before storing, so the next
    /// SerializedSize recounts; setting the same value again still forces a recount.
    /// </summary>
    public void SetUid(long value) {
      hasEquipIdField = true;
      memoizedSerializedSize = -1;
      equipidfield_ = value;
    }

    private bool hasProtectField;
    private int protectField_ = 0;
    public bool HasProtectField {
      get { return hasProtectField; }
    }
    public int ProtectField {
      get { return protectField_; }
      // Goes through SetComposeIdx, which sets hasProtectField and clears the cached size.
      set { SetComposeIdx(value); }
    }
    public void SetComposeIdx(int value) {
      hasProtectField = true;
      memoizedSerializedSize = -1;
      protectField_ = value;
    }


    private bool hasTupo_;
    private int tupo_;
    /// <summary>Field 3, which the client reads and no other field of this message holds.</summary>
    public int tupo { get { return tupo_; } set { hasTupo_ = true; tupo_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Sums, for each present field, one tag byte plus the varint bytes of its value. Example:
    /// EquipIdField = 5 and ProtectField = 300 give 1 + 1 for field 1 and 1 + 2 for field 2, 5
    /// bytes in all, which stays cached until a setter clears it.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      // Any nonnegative cached value, including 0 for a message with no fields set, is returned
      // without recounting.
      if (size != -1) return size;
      
      size = 0;
      if (HasEquipIdField) {
        size += pb::CodedOutputStream.ComputeInt64Size(1, EquipIdField);
      }
      if (HasProtectField) {
        // A negative int32 is sign-extended to 64 bits and takes 10 varint bytes plus the tag
        // byte, so -1 here costs 11 bytes.
        size += pb::CodedOutputStream.ComputeInt32Size(2, ProtectField);
      }
      if (hasTupo_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, tupo_);
      memoizedSerializedSize = size;
      return size;
    }
    /// <summary>
    /// Writes present fields in ascending field order (1, 2, 3), the order the sizes were summed
    /// in; absent fields produce no bytes.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasEquipIdField) {
        output.WriteInt64(1, EquipIdField);
      }
      if (HasProtectField) {
        output.WriteInt32(2, ProtectField);
      }
      if (hasTupo_) output.WriteInt32(3, tupo_);
    }

    /// <summary>
    /// Fills the instance passed as extensionRegistry and returns it; that instance must be a
    /// CSEquipIncQua or the cast throws InvalidCastException. Fields already set keep their values
    /// unless the stream carries them again, and then the last value read wins.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSEquipIncQua packet = (CSEquipIncQua)extensionRegistry;
      // Cleared before the loop because case 24 stores tupo directly, without the setter that
      // would otherwise clear it.
      packet.memoizedSerializedSize = -1;
      while (true) {
        // ReadTag returns 0 at the end of the input, which leaves the loop through case 0.
        uint tag = input.ReadTag();
        switch (tag) {
          case     0: {
            return packet;
          }
          case 8: {
            packet.EquipIdField = input.ReadInt64();
            break;
          }
          case 16: {
            packet.ProtectField = input.ReadInt32();
            break;
          }
          // Tag 24 is field 3 as a varint; the flag is set by hand here so SerializedSize and
          // WriteTo include it.
          case 24: { packet.hasTupo_ = true; packet.tupo_ = input.ReadInt32(); break; }
          // Unmatched tags are skipped and not kept, including a known field number sent with
          // another wire type, such as 10 for field 1 as length-delimited.
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// No field is required, so every state counts as initialized.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Request with an equipment id (int64, field 1), a protect value (field 2), a repeated list of
  /// lock slots (field 3) and recastType (field 4).
  /// </summary>
  [global::System.Serializable]
  public class CSEquipRecast : PacketDistributed {
    public const int EQUIPIDFIELD_FIELD_NUMBER = 1;
    public const int PROTECTFIELD_FIELD_NUMBER = 2;
    public const int LOCKSLOTFIELD_FIELD_NUMBER = 3;     

    private int memoizedSerializedSize = -1;

    private bool hasEquipIdField;
    private long equipidfield_ = 0L;
    public bool HasEquipIdField {
      get { return hasEquipIdField; }
    }
    /// <summary>
    /// Another name for EquipIdField; it goes through SetUid, so it marks the field present too.
    /// </summary>
    public long equipmentKey { get { return EquipIdField; } set { EquipIdField = value; } }
    public long EquipIdField {
      get { return equipidfield_; }
      set { SetUid(value); }
    }
    public void SetUid(long value) {
      hasEquipIdField = true;
      memoizedSerializedSize = -1;
      equipidfield_ = value;
    }

    private bool hasProtectField;
    private int protectField_ = 0;
    public bool HasProtectField {
      get { return hasProtectField; }
    }
    public int ProtectField {
      get { return protectField_; }
      // Routes through SetCount, which sets hasProtectField and clears the cached size.
      set { SetCount(value); }
    }
    public void SetCount(int value) {
      hasProtectField = true;
      memoizedSerializedSize = -1;
      protectField_ = value;
    }

    /// <summary>
    /// Backing list for field 3. Callers see it only through the read-only LockSlotFieldList view,
    /// so AddLockSlot is the way to add, and it clears the cached size. Duplicates are kept and
    /// written in the order they were added.
    /// </summary>
    private PopsicleList<int> lockSlotField_ = new PopsicleList<int>();
    public scg::IList<int> LockSlotFieldList {
      get { return pbc::Lists.AsReadOnly(lockSlotField_); }
    }
    public int LockSlotFieldCount {
      get { return lockSlotField_.Count; }
    }
    /// <summary>
    /// The index must lie in 0 to LockSlotFieldCount - 1.
    /// </summary>
    public int GetLockSlot(int index) {
      return lockSlotField_[index];
    }
    public void AddLockSlot(int value) {
      lockSlotField_.Add(value);
      memoizedSerializedSize = -1;
    }

    
    private bool hasRecastType_;
    private int recastType_;
    /// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
    public int recastType { get { return recastType_; } set { hasRecastType_ = true; recastType_ = value; memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasEquipIdField) {
        size += pb::CodedOutputStream.ComputeInt64Size(1, EquipIdField);
      }
      if (HasProtectField) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, ProtectField);
      }
      {
        // The repeated field is sized unpacked: each element pays its own one-byte tag, because
        // field 3 fits in one byte, plus its varint. Example: slots [1, 200] give 1 + 2 data bytes
        // and 2 tag bytes, 5 in all; an empty list adds 0.
        int dataSize = 0;
        foreach (int element in LockSlotFieldList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * lockSlotField_.Count;
      }
      if (hasRecastType_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, recastType_);
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasEquipIdField) {
        output.WriteInt64(1, EquipIdField);
      }
      if (HasProtectField) {
        output.WriteInt32(2, ProtectField);
      }
      // Each element gets its own tag 24, so a receiver sees separate entries rather than one
      // packed block; an empty list writes nothing.
      if (lockSlotField_.Count > 0) {
        foreach (int element in LockSlotFieldList) {
          output.WriteInt32(3, element);
        }
      }
      if (hasRecastType_) output.WriteInt32(4, recastType_);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSEquipRecast packet = (CSEquipRecast)extensionRegistry;
      packet.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case     0: {
            return packet;
          }
          case 8: {
            packet.EquipIdField = input.ReadInt64();
            break;
          }
          case 16: {
            packet.ProtectField = input.ReadInt32();
            break;
          }
          case 24: {
            // Each tag-24 entry appends one element, so merging into an instance that already has
            // slots extends its list rather than replacing it.
            packet.AddLockSlot(input.ReadInt32());
            break;
          }
          // Tag 32 is field 4 as a varint; stored directly, with the cache already cleared before
          // the loop.
          case 32: { packet.hasRecastType_ = true; packet.recastType_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Request with a hero id (field 1) and a fragment count (field 2), both optional int32 varints.
  /// </summary>
  [global::System.Serializable]
  public class CSFragExcSoul : PacketDistributed {
    public const int HEROIDFIELD_FIELD_NUMBER = 1;
    public const int FRAGNUM_FIELD_NUMBER = 2;

    private int memoizedSerializedSize = -1;

    private bool hasHeroIdField;
    private int heroidfield_ = 0;
    public bool HasHeroIdField {
      get { return hasHeroIdField; }
    }
    /// <summary>
    /// Another name for HeroIdField, routed through SetHeroId.
    /// </summary>
    public int hero { get { return HeroIdField; } set { HeroIdField = value; } }
    public int HeroIdField {
      get { return heroidfield_; }
      set { SetHeroId(value); }
    }
    public void SetHeroId(int value) {
      hasHeroIdField = true;
      memoizedSerializedSize = -1;
      heroidfield_ = value;
    }

    private bool hasFragNum;
    private int fragNum_ = 0;
    public bool HasFragNum {
      get { return hasFragNum; }
    }
    /// <summary>
    /// Another name for FragNum, routed through SetFragNum.
    /// </summary>
    public int exchangeNum { get { return FragNum; } set { FragNum = value; } }
    public int FragNum {
      get { return fragNum_; }
      set { SetFragNum(value); }
    }
    public void SetFragNum(int value) {
      hasFragNum = true;
      memoizedSerializedSize = -1;
      fragNum_ = value;
    }


    /// <summary>
    /// Example: HeroIdField = 1001 and FragNum = 10 give 1 + 2 bytes for field 1 (1001 needs two
    /// varint bytes) and 1 + 1 for field 2, 5 in all.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasHeroIdField) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, HeroIdField);
      }
      if (HasFragNum) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, FragNum);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasHeroIdField) {
        output.WriteInt32(1, HeroIdField);
      }
      if (HasFragNum) {
        output.WriteInt32(2, FragNum);
      }
    }

    /// <summary>
    /// Both cases assign through setters, which clear the cached size as they store.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSFragExcSoul packet = (CSFragExcSoul)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case     0: {
            return packet;
          }
          case 8: {
            packet.HeroIdField = input.ReadInt32();
            break;
          }
          case 16: {
            packet.FragNum = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Request with a repeated list of item ids (field 1) and a target id (field 2).
  /// </summary>
  [global::System.Serializable]
  public class CSGemCompose : PacketDistributed {
    public const int ITEMIDS_FIELD_NUMBER = 1;
    public const int TARGET_FIELD_NUMBER = 2;

    private int memoizedSerializedSize = -1;

    /// <summary>
    /// Backing list for field 1. It is exposed read-only through ItemidsList, so AddItemIds is the
    /// way to add, and it clears the cached size.
    /// </summary>
    private PopsicleList<int> itemids_ = new PopsicleList<int>();
    public scg::IList<int> ItemidsList {
      get { return pbc::Lists.AsReadOnly(itemids_); }
    }
    public int ItemidsCount {
      get { return itemids_.Count; }
    }
    public int GetItemIds(int index) {
      return itemids_[index];
    }
    public void AddItemIds(int value) {
      itemids_.Add(value);
      memoizedSerializedSize = -1;
    }

    private bool hasTarget;
    private int target_ = 0;
    public bool HasTarget {
      get { return hasTarget; }
    }
    /// <summary>
    /// composeItemId and itemId both read and write Target through SetTarget.
    /// </summary>
    public int composeItemId { get { return Target; } set { Target = value; } }
    public int itemId { get { return Target; } set { Target = value; } }
    public int Target {
      get { return target_; }
      set { SetTarget(value); }
    }
    public void SetTarget(int value) {
      hasTarget = true;
      memoizedSerializedSize = -1;
      target_ = value;
    }

    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      {
        // Unpacked sizing as for any repeated varint: one tag byte per element plus its value
        // bytes. Example: [5, 5, 5] costs 3 × (1 + 1) = 6 bytes, since duplicates are counted each
        // time.
        int dataSize = 0;
        foreach (int element in ItemidsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * itemids_.Count;
      }
      if (HasTarget) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Target);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      // Each id is written with its own tag 8, in list order.
      if (itemids_.Count > 0) {
        foreach (int element in ItemidsList) {
          output.WriteInt32(1, element);
        }
      }
      if (HasTarget) {
        output.WriteInt32(2, Target);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGemCompose packet = (CSGemCompose)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case     0: {
            return packet;
          }
          case 8: {
            // Appends, so repeated tag-8 entries accumulate in the order read.
            packet.AddItemIds(input.ReadInt32());
            break;
          }
          case 16: {
            packet.Target = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Request with an equipment uid string (field 1), an item id (field 2), a gem hole index (field
  /// 3), an action value (field 4) and equipGuid (field 6).
  /// </summary>
  [global::System.Serializable]
  public class CSGemMount : PacketDistributed {
    public const int EQUIPUID_FIELD_NUMBER = 1;
    public const int ITEMID_FIELD_NUMBER = 2;
    public const int GEMHOLEIDX_FIELD_NUMBER = 3;
    public const int ACTION_FIELD_NUMBER = 4;

    private int memoizedSerializedSize = -1;

    private bool hasEquipUId;
    /// <summary>
    /// The default value is not written while hasEquipUId is false; only a setter call or a tag-10
    /// entry makes field 1 appear.
    /// </summary>
    private string equipUId_ = string.Empty;
    public bool HasEquipUId {
      get { return hasEquipUId; }
    }
    /// <summary>
    /// eqpGuid and mEqipID both read and write EquipUId through SetEquipUId.
    /// </summary>
    public string eqpGuid { get { return EquipUId; } set { EquipUId = value; } }
    public string mEqipID { get { return EquipUId; } set { EquipUId = value; } }
    public string EquipUId {
      get { return equipUId_; }
      set { SetEquipUId(value); }
    }
    public void SetEquipUId(string value) {
      hasEquipUId = true;
      memoizedSerializedSize = -1;
      equipUId_ = value;
    }

    private bool hasItemId;
    private int itemId_ = 0;
    public bool HasItemId {
      get { return hasItemId; }
    }
    /// <summary>
    /// gemProtoID, mGemID and jewelID all read and write ItemId through SetItemId.
    /// </summary>
    public int gemProtoID { get { return ItemId; } set { ItemId = value; } }
    public int mGemID { get { return ItemId; } set { ItemId = value; } }
    public int jewelID { get { return ItemId; } set { ItemId = value; } }
    public int ItemId {
      get { return itemId_; }
      set { SetItemId(value); }
    }
    public void SetItemId(int value) {
      hasItemId = true;
      memoizedSerializedSize = -1;
      itemId_ = value;
    }

    private bool hasGemHoleIdx;
    private int gemHoleIdx_ = 0;
    public bool HasGemHoleIdx {
      get { return hasGemHoleIdx; }
    }
    /// <summary>
    /// Another name for GemHoleIdx, routed through SetGemHoleIdx.
    /// </summary>
    public int gemHoleIndex { get { return GemHoleIdx; } set { GemHoleIdx = value; } }
    public int GemHoleIdx {
      get { return gemHoleIdx_; }
      set { SetGemHoleIdx(value); }
    }
    public void SetGemHoleIdx(int value) {
      hasGemHoleIdx = true;
      memoizedSerializedSize = -1;
      gemHoleIdx_ = value;
    }

    private bool hasAction;
    private int action_ = 0;
    public bool HasAction {
      get { return hasAction; }
    }
    /// <summary>
    /// requestType and mEnable both read and write Action through SetAction.
    /// </summary>
    public int requestType { get { return Action; } set { Action = value; } }
    public int mEnable { get { return Action; } set { Action = value; } }
    public int Action {
      get { return action_; }
      set { SetAction(value); }
    }
    public void SetAction(int value) {
      hasAction = true;
      memoizedSerializedSize = -1;
      action_ = value;
    }


    /// <summary>The piece's uid, as the replace window names it.</summary>
    public string equipProtoID { get { return EquipUId; } set { EquipUId = value; } }
    private bool hasEquipGuid_;
    private int equipGuid_;
    /// <summary>Field 6, which the client reads and no other field of this message holds.</summary>
    public int equipGuid { get { return equipGuid_; } set { hasEquipGuid_ = true; equipGuid_ = value; memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasEquipUId) {
        // A string costs one tag byte, a varint length, then its UTF-8 bytes; for example, a
        // 3-character ASCII uid gives 1 + 1 + 3 = 5.
        size += pb::CodedOutputStream.ComputeStringSize(1, EquipUId);
      }
      if (HasItemId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, ItemId);
      }
      if (HasGemHoleIdx) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, GemHoleIdx);
      }
      if (HasAction) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, Action);
      }
      // Field 6 as a varint uses tag byte 48 (6 shifted left 3, OR'd with 0), which still fits in
      // one byte.
      if (hasEquipGuid_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, equipGuid_);
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasEquipUId) {
        output.WriteString(1, EquipUId);
      }
      if (HasItemId) {
        output.WriteInt32(2, ItemId);
      }
      if (HasGemHoleIdx) {
        output.WriteInt32(3, GemHoleIdx);
      }
      if (HasAction) {
        output.WriteInt32(4, Action);
      }
      // Written after field 4, keeping ascending field order.
      if (hasEquipGuid_) output.WriteInt32(6, equipGuid_);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGemMount packet = (CSGemMount)extensionRegistry;
      // Cleared before the loop because case 48 stores equipGuid without a setter.
      packet.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case     0: {
            return packet;
          }
          // Tag 10 is field 1 as length-delimited: a varint length followed by the string's bytes.
          case 10: {
            packet.EquipUId = input.ReadString();
            break;
          }
          case 16: {
            packet.ItemId = input.ReadInt32();
            break;
          }
          case 24: {
            packet.GemHoleIdx = input.ReadInt32();
            break;
          }
          case 32: {
            packet.Action = input.ReadInt32();
            break;
          }
          // Tag 48 sets the flag by hand so equipGuid is included when the message is sized and
          // written again.
          case 48: { packet.hasEquipGuid_ = true; packet.equipGuid_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Request with no fields: it sizes to 0 and writes no bytes, and MergeFrom skips whatever it
  /// reads until the end of input.
  /// </summary>
  [global::System.Serializable]
  public class CSGetBagItem : PacketDistributed {

    private int memoizedSerializedSize = -1;

    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      // Caches 0; no setter exists, so the cached value is never cleared.
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSGetBagItem packet = (CSGetBagItem)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case     0: {
            return packet;
          }
          // Every tag is skipped, so any content sent for this message is discarded.
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Request with an equipment id string (field 1) and two int32 values, Lvs (field 2) and Type
  /// (field 3).
  /// </summary>
  [global::System.Serializable]
  public class CSIncEquip : PacketDistributed {
    public const int EQUIPILD_FIELD_NUMBER = 1;
    public const int LVS_FIELD_NUMBER = 2;
    public const int TYPE_FIELD_NUMBER = 3;

    private int memoizedSerializedSize = -1;

    private bool hasEquipIld;
    private string equipIld_ = string.Empty;
    public bool HasEquipIld {
      get { return hasEquipIld; }
    }
    /// <summary>
    /// Another name for EquipIld, routed through SetId.
    /// </summary>
    public string uuid { get { return EquipIld; } set { EquipIld = value; } }
    public string EquipIld {
      get { return equipIld_; }
      set { SetId(value); }
    }
    public void SetId(string value) {
      hasEquipIld = true;
      memoizedSerializedSize = -1;
      equipIld_ = value;
    }

    private bool hasLvs;
    private int lvs_ = 0;
    public bool HasLvs {
      get { return hasLvs; }
    }
    /// <summary>
    /// Another name for Lvs, routed through SetLvs.
    /// </summary>
    public int incId { get { return Lvs; } set { Lvs = value; } }
    public int Lvs {
      get { return lvs_; }
      set { SetLvs(value); }
    }
    public void SetLvs(int value) {
      hasLvs = true;
      memoizedSerializedSize = -1;
      lvs_ = value;
    }

    private bool hasType;
    private int type_ = 0;
    public bool HasType {
      get { return hasType; }
    }
    /// <summary>
    /// Another name for Type, routed through SetType.
    /// </summary>
    public int incCount { get { return Type; } set { Type = value; } }
    public int Type {
      get { return type_; }
      set { SetType(value); }
    }
    public void SetType(int value) {
      hasType = true;
      memoizedSerializedSize = -1;
      type_ = value;
    }


    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasEquipIld) {
        // Tag byte plus varint length plus the string's UTF-8 bytes.
        size += pb::CodedOutputStream.ComputeStringSize(1, EquipIld);
      }
      if (HasLvs) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Lvs);
      }
      if (HasType) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Type);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasEquipIld) {
        output.WriteString(1, EquipIld);
      }
      if (HasLvs) {
        output.WriteInt32(2, Lvs);
      }
      if (HasType) {
        output.WriteInt32(3, Type);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSIncEquip packet = (CSIncEquip)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case     0: {
            return packet;
          }
          // Tag 10 is field 1, length-delimited; the setter marks it present and clears the cache.
          case 10: {
            packet.EquipIld = input.ReadString();
            break;
          }
          case 16: {
            packet.Lvs = input.ReadInt32();
            break;
          }
          case 24: {
            packet.Type = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Request with a nested ItemInfo (field 1) and a target id (field 2).
  /// </summary>
  [global::System.Serializable]
  public class CSUseItem : PacketDistributed {
    public const int ITEMINFO_FIELD_NUMBER = 1;
    public const int TARGETID_FIELD_NUMBER = 2;

    private int memoizedSerializedSize = -1;

    private bool hasItemInfo;
    /// <summary>
    /// Starts as a new ItemInfo, so field 1 is sized and written even while HasItemInfo is false;
    /// it must stay non-null, because SerializedSize and WriteTo call into it unconditionally.
    /// </summary>
    private ItemInfo itemInfo_ = new ItemInfo();
    public bool HasItemInfo {
      get { return hasItemInfo; }
    }
    /// <summary>
    /// item, oItemInfo and Item all read and write ItemInfo through SetItemInfo.
    /// </summary>
    public ItemInfo item { get { return ItemInfo; } set { ItemInfo = value; } }
    public ItemInfo oItemInfo { get { return ItemInfo; } set { ItemInfo = value; } }
    public ItemInfo Item { get { return ItemInfo; } set { ItemInfo = value; } }
    public ItemInfo ItemInfo {
      get { return itemInfo_; }
      set { SetItemInfo(value); }
    }
    public void SetItemInfo(ItemInfo value) {
      hasItemInfo = true;
      memoizedSerializedSize = -1;
      itemInfo_ = value;
    }

    private bool hasTargetID;
    private int targetID_ = 0;
    public bool HasTargetID {
      get { return hasTargetID; }
    }
    /// <summary>
    /// Another name for TargetID, routed through SetTargetID.
    /// </summary>
    public int heroid { get { return TargetID; } set { TargetID = value; } }
    public int TargetID {
      get { return targetID_; }
      set { SetTargetID(value); }
    }
    public void SetTargetID(int value) {
      hasTargetID = true;
      memoizedSerializedSize = -1;
      targetID_ = value;
    }


    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      {
        // A nested message costs a tag byte, a varint of its length, then its body. For example, a
        // 5-byte ItemInfo gives 1 + 1 + 5 = 7, and a body of 128 bytes or more needs a 2-byte
        // length.
        int msgSize = ItemInfo.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      if (HasTargetID) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, TargetID);
      }
      // The cached total holds the nested size as it is now; later changes inside the same
      // ItemInfo object do not clear this cache, and only SetItemInfo does.
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      // Tag, then length, then body. The length must equal the bytes ItemInfo.WriteTo emits, which
      // is why both come from its SerializedSize.
      output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) ItemInfo.SerializedSize());
      ItemInfo.WriteTo(output);
      if (HasTargetID) {
        output.WriteInt32(2, TargetID);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      CSUseItem packet = (CSUseItem)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case     0: {
            return packet;
          }
          case 10: {
            // A fresh ItemInfo is filled and then assigned, so a second field-1 entry replaces the
            // first instead of merging into it.
            global::com.elvitix.mo.message.ItemInfo subBuilder = new global::com.elvitix.mo.message.ItemInfo();
            input.ReadMessage(subBuilder);
            packet.ItemInfo = subBuilder;
            break;
          }
          case 16: {
            packet.TargetID = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Checks the nested message only when the flag is set, so the default instance from the field
    /// initializer is not checked.
    /// </summary>
    public override bool IsInitialized() {
      if (HasItemInfo) {
        if (!ItemInfo.IsInitialized()) return false;
      }
      return true;
    }
  }

  /// <summary>
  /// Reply with a result code (field 1) and a nested RewardMsg (field 2).
  /// </summary>
  [global::System.Serializable]
  public class SCBatchDecomposeRet : PacketDistributed {
    public const int RETCODE_FIELD_NUMBER = 1;
    public const int CRUSHRET_FIELD_NUMBER = 2;

    private int memoizedSerializedSize = -1;

    private bool hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Another name for RetCode, routed through SetRetCode.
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

    private bool hasCrushRet;
    /// <summary>
    /// Starts as a new RewardMsg, so field 2 is always written; it must stay non-null for sizing
    /// and writing.
    /// </summary>
    private RewardMsg crushRet_ = new RewardMsg();
    public bool HasCrushRet {
      get { return hasCrushRet; }
    }
    /// <summary>
    /// mReward and Reward both read and write CrushRet through SetCrushRet.
    /// </summary>
    public RewardMsg mReward { get { return CrushRet; } set { CrushRet = value; } }
    public RewardMsg Reward { get { return CrushRet; } set { CrushRet = value; } }
    public RewardMsg CrushRet {
      get { return crushRet_; }
      set { SetCrushRet(value); }
    }
    public void SetCrushRet(RewardMsg value) {
      hasCrushRet = true;
      memoizedSerializedSize = -1;
      crushRet_ = value;
    }


    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // Tag byte, varint length and body of the nested reward; this cached total does not follow
        // later edits made inside the same RewardMsg object.
        int msgSize = CrushRet.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Written with no flag check, right after field 1, so a reply always carries a reward body,
      // even an empty one.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) CrushRet.SerializedSize());
      CrushRet.WriteTo(output);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCBatchDecomposeRet packet = (SCBatchDecomposeRet)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case     0: {
            return packet;
          }
          case 8: {
            packet.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            // A new RewardMsg per entry; a repeated field 2 replaces the earlier reward.
            global::com.elvitix.mo.message.RewardMsg subBuilder = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(subBuilder);
            packet.CrushRet = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Validates the reward only when HasCrushRet is set.
    /// </summary>
    public override bool IsInitialized() {
      if (HasCrushRet) {
        if (!CrushRet.IsInitialized()) return false;
      }
      return true;
    }
  }

  /// <summary>
  /// Reply with a result code (field 1), a nested hero (field 2), a nested equipment entry (field
  /// 3) and a repeated list of SDataStruct (field 4).
  /// </summary>
  [global::System.Serializable]
  public class SCComposeRet : PacketDistributed {
    public const int RETCODE_FIELD_NUMBER = 1;
    public const int HERO_FIELD_NUMBER = 2;
    public const int EQUIP_FIELD_NUMBER = 3;
    public const int SDATAS_FIELD_NUMBER = 4;

    private int memoizedSerializedSize = -1;

    private bool hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Another name for RetCode, routed through SetRetCode.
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

    private bool hasHero;
    /// <summary>
    /// Starts as a new RewardHero; isHero below reads its HeroID rather than HasHero, so it decides
    /// from content, not from presence.
    /// </summary>
    private RewardHero hero_ = new RewardHero();
    // Both fields are always written (see WriteTo): the reply carries a hero or a piece when it names one.
    public bool isHero { get { return Hero.HeroID != 0; } }
    public bool HasHero {
      get { return hasHero; }
    }
    /// <summary>
    /// Another name for Hero, routed through SetHero.
    /// </summary>
    public RewardHero HeroData { get { return Hero; } set { Hero = value; } }
    public RewardHero Hero {
      get { return hero_; }
      set { SetHero(value); }
    }
    public void SetHero(RewardHero value) {
      hasHero = true;
      memoizedSerializedSize = -1;
      hero_ = value;
    }

    private bool hasEquip;
    private EquipmentInfo equip_ = new EquipmentInfo();
    /// <summary>
    /// Decides from the entry's EquipID, not from HasEquip, so an entry received with EquipID 0
    /// reads as no equipment.
    /// </summary>
    public bool isEquip { get { return Equip.EquipID != 0; } }
    public bool HasEquip {
      get { return hasEquip; }
    }
    /// <summary>
    /// Another name for Equip, routed through SetEquip.
    /// </summary>
    public EquipmentInfo NewEquip { get { return Equip; } set { Equip = value; } }
    public EquipmentInfo Equip {
      get { return equip_; }
      set { SetEquip(value); }
    }
    public void SetEquip(EquipmentInfo value) {
      hasEquip = true;
      memoizedSerializedSize = -1;
      equip_ = value;
    }

    /// <summary>
    /// Backing list for field 4. ResSummary and SDatasList both return read-only views of it, so
    /// AddSDatas is the way to add, and it clears the cached size.
    /// </summary>
    private PopsicleList<global::com.elvitix.mo.message.SDataStruct> sdatas_ = new PopsicleList<global::com.elvitix.mo.message.SDataStruct>();
    public scg::IList<global::com.elvitix.mo.message.SDataStruct> ResSummary { get { return SDatasList; } }
    public scg::IList<global::com.elvitix.mo.message.SDataStruct> SDatasList {
      get { return pbc::Lists.AsReadOnly(sdatas_); }
    }
    public int SDatasCount {
      get { return sdatas_.Count; }
    }
    public global::com.elvitix.mo.message.SDataStruct GetSDatas(int index) {
      return sdatas_[index];
    }
    public void AddSDatas(global::com.elvitix.mo.message.SDataStruct value) {
      sdatas_.Add(value);
      memoizedSerializedSize = -1;
    }

    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // Hero and Equip are both sized without checking their flags, matching WriteTo, which
        // writes both.
        int msgSize = Hero.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      {
        int msgSize = Equip.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      // Each element is sized as its own tagged, length-prefixed nested message; for example, two
      // elements of 4 and 6 bytes add (1 + 1 + 4) + (1 + 1 + 6) = 14.
      foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) element.SerializedSize()) + element.SerializedSize();
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Order on the wire is field 1 when present, then hero, then equipment, then each list
      // element in order.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Hero.SerializedSize());
      Hero.WriteTo(output);
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Equip.SerializedSize());
      Equip.WriteTo(output);
      // Each element gets its own tag 4 and length prefix, in list order; an empty list writes
      // nothing.
      foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCComposeRet packet = (SCComposeRet)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case     0: {
            return packet;
          }
          case 8: {
            packet.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18 is field 2, length-delimited; the hero read replaces any earlier one.
          case 18: {
            global::com.elvitix.mo.message.RewardHero subBuilder = new global::com.elvitix.mo.message.RewardHero();
            input.ReadMessage(subBuilder);
            packet.Hero = subBuilder;
            break;
          }
          case 26: {
            global::com.elvitix.mo.message.EquipmentInfo subBuilder = new global::com.elvitix.mo.message.EquipmentInfo();
            input.ReadMessage(subBuilder);
            packet.Equip = subBuilder;
            break;
          }
          case 34: {
            global::com.elvitix.mo.message.SDataStruct subBuilder = new global::com.elvitix.mo.message.SDataStruct();
            input.ReadMessage(subBuilder);
            // Appends, so every tag-34 entry becomes one list element in the order received.
            packet.AddSDatas(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Hero and equipment are validated only when flagged, but every list element is validated, and
    /// the first failure returns false.
    /// </summary>
    public override bool IsInitialized() {
      if (HasHero) {
        if (!Hero.IsInitialized()) return false;
      }
      if (HasEquip) {
        if (!Equip.IsInitialized()) return false;
      }
      foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }

  /// <summary>
  /// Reply with the same wire layout as SCBatchDecomposeRet: a result code (field 1) and a nested
  /// RewardMsg (field 2).
  /// </summary>
  [global::System.Serializable]
  public class SCDecomposeRet : PacketDistributed {
    public const int RETCODE_FIELD_NUMBER = 1;
    public const int CRUSHRET_FIELD_NUMBER = 2;

    private int memoizedSerializedSize = -1;

    private bool hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    private bool hasCrushRet;
    /// <summary>
    /// Starts as a new RewardMsg, so field 2 is always sized and written; it must stay non-null.
    /// </summary>
    private RewardMsg crushRet_ = new RewardMsg();
    public bool HasCrushRet {
      get { return hasCrushRet; }
    }
    public RewardMsg CrushRet {
      get { return crushRet_; }
      set { SetCrushRet(value); }
    }
    public void SetCrushRet(RewardMsg value) {
      hasCrushRet = true;
      memoizedSerializedSize = -1;
      crushRet_ = value;
    }


    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // Same nested cost as elsewhere: tag byte, varint length and body bytes.
        int msgSize = CrushRet.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Written without a flag check, so the reward body always follows any result code.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) CrushRet.SerializedSize());
      CrushRet.WriteTo(output);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCDecomposeRet packet = (SCDecomposeRet)extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case     0: {
            return packet;
          }
          case 8: {
            packet.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            // A fresh RewardMsg per entry; the last field-2 entry read is the one kept.
            global::com.elvitix.mo.message.RewardMsg subBuilder = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(subBuilder);
            packet.CrushRet = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Only a flagged reward is validated; with no required fields of its own, the message is
    /// otherwise initialized.
    /// </summary>
    public override bool IsInitialized() {
      if (HasCrushRet) {
        if (!CrushRet.IsInitialized()) return false;
      }
      return true;
    }
  }
}
