/*
 * Defines eight protocol buffer message classes on top of the Google.ProtocolBuffers coded
 * streams. Each holds optional int32, int64 or string fields and repeated int32 or nested-message
 * lists. Setting a scalar raises its has-flag and clears a cached byte count, and adding to a list
 * clears that count too; SerializedSize recomputes and caches it, counting only flagged fields and
 * every list entry. WriteTo first asks for the size, then writes the flagged fields and list
 * entries in field-number order, framing each nested entry with a tag and a length prefix taken
 * from that entry's own SerializedSize. MergeFrom reads tags until ReadTag returns 0, fills the
 * instance passed to it, returns that instance and skips any tag it does not know. Many classes
 * add alias properties that forward to one field's property, so several names share one stored
 * value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  #region Messages
  /// <summary>
  /// Message with two optional int32 fields, 1 and 2, and a repeated int32 list in field 3.
  /// MergeFrom appends to the list, so merging into an instance that already holds entries keeps
  /// them and adds the new ones after them.
  /// </summary>
  [System.Serializable]
  public class CSSweep : PacketDistributed {
    #region Extensible message support
  
    #endregion

    /// <summary>
    /// Field numbers on the wire. Each tag that MergeFrom switches on is one of these numbers
    /// shifted left three bits, with the wire type in the low three bits: 1 becomes 8, 2 becomes 16
    /// and 3 becomes 24, all with wire type 0 for varints.
    /// </summary>
    public const int CopyIDFieldTag = 1;
    public const int TimesFieldTag = 2;
    public const int HeroListFieldTag = 3;
    #region Fields

    /// <summary>
    /// Each optional scalar pairs a value with a has-flag. The flag, not the value, decides whether
    /// the field is sized and written, so a field set to 0 is still sent and one never set is left
    /// out. No method in these classes clears a has-flag, so once a field is set it is written
    /// every time after.
    /// </summary>
    private bool _hasCopyID;
    private int copyID_;
    private bool _hasTimes;
    private int times_;

    /// <summary>
    /// Repeated field 3, kept in the order entries were added; duplicates are kept as separate
    /// entries.
    /// </summary>
    private pbc::PopsicleList<int> heroList_ = new pbc::PopsicleList<int>();
    /// <summary>
    /// A value of -1 means no size is cached; any other value is the byte count that SerializedSize
    /// last computed. Every setter and Add method puts it back to -1.
    /// </summary>
    private int memoizedSerializedSize = -1;
    #endregion
    #region Properties
    public bool HasCopyID {
      get { return _hasCopyID; }
    }
    public int CopyID {
      get { return copyID_; }
      set { SetCopyID(value); }
    }
    public void SetCopyID(int value) {
      _hasCopyID = true;
      memoizedSerializedSize = -1;
      copyID_ = value;
    }

    public bool HasTimes {
      get { return _hasTimes; }
    }
    public int Times {
      get { return times_; }
      set { SetTimes(value); }
    }
    public void SetTimes(int value) {
      _hasTimes = true;
      memoizedSerializedSize = -1;
      times_ = value;
    }

    /// <summary>
    /// Returns the list wrapped read-only, so entries can be added only through AddHeroList, which
    /// also clears the cached size.
    /// </summary>
    public scg::IList<int> HeroListList {
      get { return pbc::Lists.AsReadOnly(heroList_); }
    }
    public int HeroListCount {
      get { return heroList_.Count; }
    }
    public int GetHeroList(int index) {
      return heroList_[index];
    }
    public void AddHeroList(int value) {
	  heroList_.Add(value);
	  memoizedSerializedSize = -1;
    }
    #endregion
    
    #region PacketDistributed methods
    public override int SerializedSize() {
        // The size is cached after the first call, and the setters and Add methods reset it, so a
        // message changed after its size was taken reports its new size.
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        // ComputeInt32Size counts the one-byte tag plus the value's varint. CopyID 150 takes 1 + 2
        // = 3 bytes. A negative value takes 1 + 10 = 11 bytes, because an int32 below zero is
        // encoded as a sign-extended 64-bit varint.
        if (HasCopyID) {
          size += CodedOutputStream.ComputeInt32Size(1, CopyID);
        }
        if (HasTimes) {
          size += CodedOutputStream.ComputeInt32Size(2, Times);
        }
        // Each list entry is written with its own tag rather than packed, so the list costs each
        // value's varint size plus one tag byte per entry, since tag 24 fits in one byte. For
        // entries 1 and 300, dataSize is 1 + 2 = 3 and the list adds 3 + 2 = 5 bytes; an empty
        // list adds 0.
        int dataSize = 0;
        foreach (int element in HeroListList) {
          dataSize += CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * heroList_.Count;
        memoizedSerializedSize = size;
        return size;
    }
    
    /// <summary>
    /// Writes only the flagged fields, in field-number order, then each list entry as its own
    /// field-3 varint. Calling SerializedSize first leaves the size cached for later callers.
    /// </summary>
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasCopyID) {
        output.WriteInt32(1, CopyID);
      }
      if (HasTimes) {
        output.WriteInt32(2, Times);
      }
      if (heroList_.Count > 0) {
        foreach (int element in HeroListList) {
          output.WriteInt32(3, element);
        }
      }
    }
    /// <summary>
    /// Decodes into the instance passed as data, not into this, and returns that same instance.
    /// data must be a CSSweep, or the cast throws an InvalidCastException.
    /// </summary>
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed data) {
      CSSweep builder = (CSSweep)(object)data;
      // Reading stops only when ReadTag returns 0 at the end of input. Any other tag, such as a
      // packed form of field 3 (tag 26) or a field added later, matches no case and is
      // skipped by default.
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case       0: {
				return builder;}
          // If field 1 appears more than once, each read replaces the one before it, so the last
          // value in the input is the one kept. Fields 2 and 3 come in through their setter and
          // AddHeroList, which clear the cached size as they store.
          case       8: { builder.CopyID = input.ReadInt32(); 
				break;}
          case      16: { builder.Times = input.ReadInt32(); 
				break;}
          case      24: { builder.AddHeroList(input.ReadInt32()); 
				break;}
          default: { input.SkipField(tag); break; }
        } //switch end
      } //while end
    
    }
    /// <summary>
    /// No field is required, so every instance counts as initialized.
    /// </summary>
    public override bool IsInitialized() {
        return true; 
    }
    #endregion
    #region To extend
   
	#endregion
  }
  /// <summary>
  /// Message with four optional int32 fields (1 to 4) and an extra int32 field 5, most reachable
  /// through several alias properties that all store into the same backing fields.
  /// </summary>
  [System.Serializable]
  public class CopyInfo : PacketDistributed {
    #region Extensible message support
  
    #endregion

    public const int CopyIDFieldTag = 1;
    public const int ChgNumFieldTag = 2;
    public const int StateFieldTag = 3;
    public const int RefreshFieldTag = 4;
    #region Fields

    private bool _hasCopyID;
    private int copyID_;
    private bool _hasChgNum;
    private int chgNum_;
    private bool _hasState;
    private int state_;
    private bool _hasRefresh;
    private int refresh_;
    private int memoizedSerializedSize = -1;
    #endregion
    #region Properties
    public bool HasCopyID {
      get { return _hasCopyID; }
    }
    /// <summary>
    /// These three aliases read and write CopyID through its setter, so assigning any of them marks
    /// field 1 present and clears the cached size.
    /// </summary>
    public int copyId { get { return CopyID; } set { CopyID = value; } }
    public int niFbId { get { return CopyID; } set { CopyID = value; } }
    public int ullCopyId { get { return CopyID; } set { CopyID = value; } }
    public int CopyID {
      get { return copyID_; }
      set { SetCopyID(value); }
    }
    public void SetCopyID(int value) {
      _hasCopyID = true;
      memoizedSerializedSize = -1;
      copyID_ = value;
    }

    public bool HasChgNum {
      get { return _hasChgNum; }
    }
    /// <summary>
    /// Four aliases of field 2. They share one stored value, so writing through one changes what
    /// the others and ChgNum return.
    /// </summary>
    public int fightNum { get { return ChgNum; } set { ChgNum = value; } }
    public int clearCount { get { return ChgNum; } set { ChgNum = value; } }
    public int todayCount { get { return ChgNum; } set { ChgNum = value; } }
    public int fightResetCount { get { return ChgNum; } set { ChgNum = value; } }
    public int ChgNum {
      get { return chgNum_; }
      set { SetChgNum(value); }
    }
    public void SetChgNum(int value) {
      _hasChgNum = true;
      memoizedSerializedSize = -1;
      chgNum_ = value;
    }

    public bool HasState {
      get { return _hasState; }
    }
    /// <summary>
    /// Eleven aliases of field 3 that all read and write state_ through SetState. An instance can
    /// hold only one value behind all of these names at a time.
    /// </summary>
    public int status { get { return State; } set { State = value; } }
    public int state { get { return State; } set { State = value; } }
    public int star { get { return State; } set { State = value; } }
    public int nPass { get { return State; } set { State = value; } }
    public int currFightLevel { get { return State; } set { State = value; } }
    public int killGateNum { get { return State; } set { State = value; } }
    public int mState { get { return State; } set { State = value; } }
    public int preStarNum { get { return State; } set { State = value; } }
    public int copyStar { get { return State; } set { State = value; } }
    public int battleState { get { return State; } set { State = value; } }
    public int copyActivated { get { return State; } set { State = value; } }
    // The item a win uses up and its count ([0] item, [1] count); not sent on the wire.
    public int[] LockItemList = new int[2];
    public int State {
      get { return state_; }
      set { SetState(value); }
    }
    public void SetState(int value) {
      _hasState = true;
      memoizedSerializedSize = -1;
      state_ = value;
    }

    public bool HasRefresh {
      get { return _hasRefresh; }
    }
    /// <summary>
    /// Alias of field 4, Refresh.
    /// </summary>
    public int refreshTimes { get { return Refresh; } set { Refresh = value; } }
    public int Refresh {
      get { return refresh_; }
      set { SetRefresh(value); }
    }
    public void SetRefresh(int value) {
      _hasRefresh = true;
      memoizedSerializedSize = -1;
      refresh_ = value;
    }

    #endregion
    
    #region PacketDistributed methods
    /// <summary>
    /// Field 5 has its own has-flag. Only the m_CopyDifficulty setter and case 40 of MergeFrom set
    /// it, and its bytes are counted and written last, after field 4.
    /// </summary>
    private bool hasM_CopyDifficulty_;
    private int m_CopyDifficulty_;
    /// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
    public int m_CopyDifficulty { get { return m_CopyDifficulty_; } set { hasM_CopyDifficulty_ = true; m_CopyDifficulty_ = value; memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasCopyID) {
          size += CodedOutputStream.ComputeInt32Size(1, CopyID);
        }
        if (HasChgNum) {
          size += CodedOutputStream.ComputeInt32Size(2, ChgNum);
        }
        if (HasState) {
          size += CodedOutputStream.ComputeInt32Size(3, State);
        }
        if (HasRefresh) {
          size += CodedOutputStream.ComputeInt32Size(4, Refresh);
        }
        // Field 5 is sized like fields 1 to 4: a difficulty of 3 adds a one-byte tag plus a
        // one-byte varint, 2 bytes in all.
        if (hasM_CopyDifficulty_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, m_CopyDifficulty_);
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasCopyID) {
        output.WriteInt32(1, CopyID);
      }
      if (HasChgNum) {
        output.WriteInt32(2, ChgNum);
      }
      if (HasState) {
        output.WriteInt32(3, State);
      }
      if (HasRefresh) {
        output.WriteInt32(4, Refresh);
      }
      if (hasM_CopyDifficulty_) output.WriteInt32(5, m_CopyDifficulty_);
    }
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed data) {
      CopyInfo builder = (CopyInfo)(object)data;
      // Clears the cached size before reading. Case 40 stores into the backing fields without
      // going through a setter, so this reset is what keeps SerializedSize from returning a size
      // cached before the merge.
      builder.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case        0: {
				return builder;}
          case        8: { builder.CopyID = input.ReadInt32(); 
				break;}
          case       16: { builder.ChgNum = input.ReadInt32(); 
				break;}
          case       24: { builder.State = input.ReadInt32(); 
				break;}
          case       32: { builder.Refresh = input.ReadInt32(); 
				break;}
          // Tag 40 is field 5 with wire type 0 (5 << 3 = 40).
          case 40: { builder.hasM_CopyDifficulty_ = true; builder.m_CopyDifficulty_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        } //switch end
      } //while end
    
    }
    public override bool IsInitialized() {
        return true; 
    }
    #endregion
    #region To extend
   
	#endregion
  }
  /// <summary>
  /// Message holding a repeated list of nested CopyMonsterInfo entries in field 1 and an optional
  /// int32 in field 2.
  /// </summary>
  [System.Serializable]
  public class CopyMonsterGroup : PacketDistributed {
    #region Extensible message support
  
    #endregion

    public const int MonsterListFieldTag = 1;
    public const int MonsterAiFieldTag = 2;
    #region Fields

    /// <summary>
    /// Each entry is a nested message written length-delimited. MergeFrom adds one new
    /// CopyMonsterInfo for each occurrence of tag 10, in input order.
    /// </summary>
    private pbc::PopsicleList<CopyMonsterInfo> monsterList_ = new pbc::PopsicleList<CopyMonsterInfo>();

    private bool _hasMonsterAi;
    private int monsterAi_;
    private int memoizedSerializedSize = -1;
    #endregion
    #region Properties
    public scg::IList<CopyMonsterInfo> MonsterListList {
      get { return pbc::Lists.AsReadOnly(monsterList_); }
    }
    /// <summary>
    /// MonsterCount and MonsterListLength both return the same number as MonsterListCount.
    /// </summary>
    public int MonsterCount { get { return MonsterListCount; } }
    public int MonsterListLength { get { return MonsterListCount; } }
    public int MonsterListCount {
      get { return monsterList_.Count; }
    }
    public CopyMonsterInfo GetMonsterList(int index) {
      return monsterList_[index];
    }
    public void AddMonsterList(CopyMonsterInfo value) {
	  monsterList_.Add(value);
	  memoizedSerializedSize = -1;
    }

    public bool HasMonsterAi {
      get { return _hasMonsterAi; }
    }
    /// <summary>
    /// AIID is an alias of field 2; assigning it goes through SetMonsterAI and so marks the field
    /// present.
    /// </summary>
    public int AIID { get { return MonsterAi; } set { MonsterAi = value; } }
    public int MonsterAi {
      get { return monsterAi_; }
      set { SetMonsterAI(value); }
    }
    public void SetMonsterAI(int value) {
      _hasMonsterAi = true;
      memoizedSerializedSize = -1;
      monsterAi_ = value;
    }

    #endregion
    
    #region PacketDistributed methods
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        // Each entry costs its tag (one byte for field 1), a varint length prefix and the entry's
        // own bytes. An entry of 5 bytes adds 1 + 1 + 5 = 7; one of 200 bytes adds 1 + 2 + 200 =
        // 203, since 200 needs a two-byte varint.
        foreach (CopyMonsterInfo element in MonsterListList) {
          int subsize = element.SerializedSize();
          size += CodedOutputStream.ComputeTagSize(1) + CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
        }
        if (HasMonsterAi) {
          size += CodedOutputStream.ComputeInt32Size(2, MonsterAi);
        }
        memoizedSerializedSize = size;
        return size;
    }
    
    /// <summary>
    /// For each child, this writes the tag and the length prefix before the child writes its body.
    /// The prefix must equal the number of bytes the child's WriteTo emits, or a reader would split
    /// the stream at the wrong place.
    /// </summary>
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      foreach (CopyMonsterInfo element in MonsterListList) {
        output.WriteTag(1, WireFormat.WireType.LengthDelimited);
        // The length prefix comes from the child's size, which the child's setters reset when it
        // changes.
        output.WriteRawVarint32((uint)element.SerializedSize());
        element.WriteTo(output);
      }
      if (HasMonsterAi) {
        output.WriteInt32(2, MonsterAi);
      }
    }
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed data) {
      CopyMonsterGroup builder = (CopyMonsterGroup)(object)data;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case        0: {
				return builder;}
          // Tag 10 is field 1 with wire type 2 (length-delimited). A fresh CopyMonsterInfo is
          // filled by input.ReadMessage and then appended, so each occurrence adds exactly one
          // entry.
          case       10: { CopyMonsterInfo subBuilder = new CopyMonsterInfo(); 
				input.ReadMessage(subBuilder); builder.AddMonsterList(subBuilder); 
				break;}
          case       16: { builder.MonsterAi = input.ReadInt32(); 
				break;}
          default: { input.SkipField(tag); break; }
        } //switch end
      } //while end
    
    }
    /// <summary>
    /// Returns false at the first monster entry that reports itself uninitialized; an empty list
    /// gives true.
    /// </summary>
    public override bool IsInitialized() {
        foreach (CopyMonsterInfo value in MonsterListList) {
          if (!value.IsInitialized())
            return false;
        }
        
        return true; 
    }
    #endregion
    #region To extend
   
	#endregion
  }
  /// <summary>
  /// Message for one monster entry: optional int32 fields 1, 3, 4, 6 and 7, and a repeated list of
  /// nested ItemInfo entries in field 5. Tags are matched by their field numbers as listed here.
  /// </summary>
  [System.Serializable]
  public class CopyMonsterInfo : PacketDistributed {
    #region Extensible message support
  
    #endregion

    public const int MonsterIDFieldTag = 1;
    public const int DropItemIDFieldTag = 3;
    public const int DropGoldNumFieldTag = 4;
    public const int ActivityItemListFieldTag = 5;
    #region Fields

    private bool _hasMonsterID;
    private int monsterID_;

    private bool _hasDropItemID;
    private int dropItemID_;
    private bool _hasDropGoldNum;
    private int dropGoldNum_;
    private pbc::PopsicleList<ItemInfo> activityItemList_ = new pbc::PopsicleList<ItemInfo>();
    private int memoizedSerializedSize = -1;

    #endregion
    #region Properties
    public bool HasMonsterID {
      get { return _hasMonsterID; }
    }
    /// <summary>
    /// Alias of field 1, MonsterID, going through its setter.
    /// </summary>
    public int copy_monModelId { get { return MonsterID; } set { MonsterID = value; } }
    public int MonsterID {
      get { return monsterID_; }
      set { SetMonsterID(value); }
    }
    public void SetMonsterID(int value) {
      _hasMonsterID = true;
      memoizedSerializedSize = -1;
      monsterID_ = value;
    }

    public bool HasDropItemID {
      get { return _hasDropItemID; }
    }
    public int DropItemID {
      get { return dropItemID_; }
      set { SetDropItemID(value); }
    }
    public void SetDropItemID(int value) {
      _hasDropItemID = true;
      memoizedSerializedSize = -1;
      dropItemID_ = value;
    }

    public bool HasDropGoldNum {
      get { return _hasDropGoldNum; }
    }
    public int DropGoldNum {
      get { return dropGoldNum_; }
      set { SetDropGoldNum(value); }
    }
    public void SetDropGoldNum(int value) {
      _hasDropGoldNum = true;
      memoizedSerializedSize = -1;
      dropGoldNum_ = value;
    }

    public scg::IList<ItemInfo> ActivityItemListList {
      get { return pbc::Lists.AsReadOnly(activityItemList_); }
    }
    public int ActivityItemListCount {
      get { return activityItemList_.Count; }
    }
    public ItemInfo GetActivityItemList(int index) {
      return activityItemList_[index];
    }
    public void AddActivityItemList(ItemInfo value) {
	  activityItemList_.Add(value);
	  memoizedSerializedSize = -1;
    }
    #endregion
    
    #region PacketDistributed methods
    /// <summary>
    /// Fields 6 and 7 keep their own has-flags and are sized and written after the item list, which
    /// keeps field-number order on the wire.
    /// </summary>
    private bool hasMonsterRelativeStatus_;
    private int MonsterRelativeStatus_;
    /// <summary>Field 6, which the client reads and no other field of this message holds.</summary>
    public int MonsterRelativeStatus { get { return MonsterRelativeStatus_; } set { hasMonsterRelativeStatus_ = true; MonsterRelativeStatus_ = value; memoizedSerializedSize = -1; } }
    private bool hasMonsterActionType_;
    private int MonsterActionType_;
    /// <summary>Field 7, which the client reads and no other field of this message holds.</summary>
    public int MonsterActionType { get { return MonsterActionType_; } set { hasMonsterActionType_ = true; MonsterActionType_ = value; memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasMonsterID) {
          size += CodedOutputStream.ComputeInt32Size(1, MonsterID);
        }
        if (HasDropItemID) {
          size += CodedOutputStream.ComputeInt32Size(3, DropItemID);
        }
        if (HasDropGoldNum) {
          size += CodedOutputStream.ComputeInt32Size(4, DropGoldNum);
        }
        // Each ItemInfo entry adds its one-byte tag, a varint length and its body; two entries of
        // 3 bytes each add 2 * (1 + 1 + 3) = 10 bytes.
        foreach (ItemInfo element in ActivityItemListList) {
          int subsize = element.SerializedSize();
          size += CodedOutputStream.ComputeTagSize(5) + CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
        }
        if (hasMonsterRelativeStatus_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, MonsterRelativeStatus_);
        if (hasMonsterActionType_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(7, MonsterActionType_);
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasMonsterID) {
        output.WriteInt32(1, MonsterID);
      }
      if (HasDropItemID) {
        output.WriteInt32(3, DropItemID);
      }
      if (HasDropGoldNum) {
        output.WriteInt32(4, DropGoldNum);
      }
      foreach (ItemInfo element in ActivityItemListList) {
        output.WriteTag(5, WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint)element.SerializedSize());
        element.WriteTo(output);
      }
      if (hasMonsterRelativeStatus_) output.WriteInt32(6, MonsterRelativeStatus_);
      if (hasMonsterActionType_) output.WriteInt32(7, MonsterActionType_);
    }
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed data) {
      CopyMonsterInfo builder = (CopyMonsterInfo)(object)data;
      // Cases 48 and 56 store fields 6 and 7 without a setter, so this early reset is what
      // invalidates any size cached before the merge.
      builder.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case        0: {
				return builder;}
          case        8: { builder.MonsterID = input.ReadInt32(); 
				break;}
          case       24: { builder.DropItemID = input.ReadInt32(); 
				break;}
          case       32: { builder.DropGoldNum = input.ReadInt32(); 
				break;}
          // Tag 42 is field 5 with wire type 2 (5 << 3 | 2). Each occurrence decodes one new
          // ItemInfo and appends it.
          case       42: { ItemInfo subBuilder = new ItemInfo(); 
				input.ReadMessage(subBuilder); builder.AddActivityItemList(subBuilder); 
				break;}
          // Tags 48 and 56 are fields 6 and 7 as varints; they raise the flag and store the value
          // directly.
          case 48: { builder.hasMonsterRelativeStatus_ = true; builder.MonsterRelativeStatus_ = input.ReadInt32(); break; }
          case 56: { builder.hasMonsterActionType_ = true; builder.MonsterActionType_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        } //switch end
      } //while end
    
    }
    /// <summary>
    /// Returns false at the first item entry that reports itself uninitialized; the scalar fields
    /// are never checked.
    /// </summary>
    public override bool IsInitialized() {
        foreach (ItemInfo value in ActivityItemListList) {
          if (!value.IsInitialized())
            return false;
        }
        
        return true; 
    }
    #endregion
    #region To extend
   
	#endregion
  }
  /// <summary>
  /// Message with two optional int32 values in fields 1 and 2, and four repeated nested lists in
  /// fields 3 to 6 holding AttStruct, HeroAtt, ItemInfo and EquipmentInfo entries.
  /// </summary>
  [System.Serializable]
  public class CopyRewardDataMsg : PacketDistributed {
    #region Extensible message support
  
    #endregion

    public const int PlayerExpFieldTag = 1;
    public const int HeroExpFieldTag = 2;
    public const int PlayerAttArrayFieldTag = 3;
    public const int HeroAttArrayFieldTag = 4;
    public const int ItemListFieldTag = 5;
    public const int EquipListFieldTag = 6;
    #region Fields

    private bool _hasPlayerExp;
    private int playerExp_;
    private bool _hasHeroExp;
    private int heroExp_;
    /// <summary>
    /// Each list keeps entries in the order added. WriteTo emits all of one list before starting
    /// the next, so on the wire every field-3 entry comes before any field-4 entry, and so on
    /// through field 6.
    /// </summary>
    private pbc::PopsicleList<AttStruct> playerAttArray_ = new pbc::PopsicleList<AttStruct>();
    private pbc::PopsicleList<HeroAtt> heroAttArray_ = new pbc::PopsicleList<HeroAtt>();
    private pbc::PopsicleList<ItemInfo> itemList_ = new pbc::PopsicleList<ItemInfo>();
    private pbc::PopsicleList<EquipmentInfo> equipList_ = new pbc::PopsicleList<EquipmentInfo>();
    private int memoizedSerializedSize = -1;

    #endregion
    #region Properties
    public bool HasPlayerExp {
      get { return _hasPlayerExp; }
    }
    public int PlayerExp {
      get { return playerExp_; }
      set { SetPlayerExp(value); }
    }
    public void SetPlayerExp(int value) {
      _hasPlayerExp = true;
      memoizedSerializedSize = -1;
      playerExp_ = value;
    }

    public bool HasHeroExp {
      get { return _hasHeroExp; }
    }
    public int HeroExp {
      get { return heroExp_; }
      set { SetHeroExp(value); }
    }
    public void SetHeroExp(int value) {
      _hasHeroExp = true;
      memoizedSerializedSize = -1;
      heroExp_ = value;
    }

    public scg::IList<AttStruct> PlayerAttArrayList {
      get { return pbc::Lists.AsReadOnly(playerAttArray_); }
    }
    public int PlayerAttArrayCount {
      get { return playerAttArray_.Count; }
    }
    public AttStruct GetPlayerAttArray(int index) {
      return playerAttArray_[index];
    }
    public void AddPlayerAttArray(AttStruct value) {
	  playerAttArray_.Add(value);
	  memoizedSerializedSize = -1;
    }

    public scg::IList<HeroAtt> HeroAttArrayList {
      get { return pbc::Lists.AsReadOnly(heroAttArray_); }
    }
    public int HeroAttArrayCount {
      get { return heroAttArray_.Count; }
    }
    public HeroAtt GetHeroAttArray(int index) {
      return heroAttArray_[index];
    }
    public void AddHeroAttArray(HeroAtt value) {
	  heroAttArray_.Add(value);
	  memoizedSerializedSize = -1;
    }

    public scg::IList<ItemInfo> ItemListList {
      get { return pbc::Lists.AsReadOnly(itemList_); }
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

    public scg::IList<EquipmentInfo> EquipListList {
      get { return pbc::Lists.AsReadOnly(equipList_); }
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
    #endregion
    
    #region PacketDistributed methods
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasPlayerExp) {
          size += CodedOutputStream.ComputeInt32Size(1, PlayerExp);
        }
        if (HasHeroExp) {
          size += CodedOutputStream.ComputeInt32Size(2, HeroExp);
        }
        // All four lists are sized the same way, and tags 3 to 6 each fit in one byte. Two
        // ItemInfo entries of 4 and 6 bytes add (1 + 1 + 4) + (1 + 1 + 6) = 14 bytes.
        foreach (AttStruct element in PlayerAttArrayList) {
          int subsize = element.SerializedSize();
          size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
        }
        foreach (HeroAtt element in HeroAttArrayList) {
          int subsize = element.SerializedSize();
          size += CodedOutputStream.ComputeTagSize(4) + CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
        }
        foreach (ItemInfo element in ItemListList) {
          int subsize = element.SerializedSize();
          size += CodedOutputStream.ComputeTagSize(5) + CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
        }
        foreach (EquipmentInfo element in EquipListList) {
          int subsize = element.SerializedSize();
          size += CodedOutputStream.ComputeTagSize(6) + CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
        }
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasPlayerExp) {
        output.WriteInt32(1, PlayerExp);
      }
      if (HasHeroExp) {
        output.WriteInt32(2, HeroExp);
      }
      foreach (AttStruct element in PlayerAttArrayList) {
        output.WriteTag(3, WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint)element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (HeroAtt element in HeroAttArrayList) {
        output.WriteTag(4, WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint)element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (ItemInfo element in ItemListList) {
        output.WriteTag(5, WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint)element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (EquipmentInfo element in EquipListList) {
        output.WriteTag(6, WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint)element.SerializedSize());
        element.WriteTo(output);
      }
    }
    /// <summary>
    /// No reset of the cached size is needed here, because every case stores through a setter or an
    /// Add method, and those clear it.
    /// </summary>
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed data) {
      CopyRewardDataMsg builder = (CopyRewardDataMsg)(object)data;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case        0: {
				return builder;}
          case        8: { builder.PlayerExp = input.ReadInt32(); 
				break;}
          case       16: { builder.HeroExp = input.ReadInt32(); 
				break;}
          // Tags 26, 34, 42 and 50 are fields 3 to 6 with wire type 2. Each occurrence creates and
          // appends one new entry, so repeated entries in the input accumulate rather than replace
          // each other.
          case       26: { AttStruct subBuilder = new AttStruct(); 
				input.ReadMessage(subBuilder); builder.AddPlayerAttArray(subBuilder); 
				break;}
          case       34: { HeroAtt subBuilder = new HeroAtt(); 
				input.ReadMessage(subBuilder); builder.AddHeroAttArray(subBuilder); 
				break;}
          case       42: { ItemInfo subBuilder = new ItemInfo(); 
				input.ReadMessage(subBuilder); builder.AddItemList(subBuilder); 
				break;}
          case       50: { EquipmentInfo subBuilder = new EquipmentInfo(); 
				input.ReadMessage(subBuilder); builder.AddEquipList(subBuilder); 
				break;}
          default: { input.SkipField(tag); break; }
        } //switch end
      } //while end
    
    }
    /// <summary>
    /// Checks every entry of all four lists in field order and returns false at the first one that
    /// reports itself uninitialized.
    /// </summary>
    public override bool IsInitialized() {
        foreach (AttStruct value in PlayerAttArrayList) {
          if (!value.IsInitialized())
            return false;
        }
        foreach (HeroAtt value in HeroAttArrayList) {
          if (!value.IsInitialized())
            return false;
        }
        foreach (ItemInfo value in ItemListList) {
          if (!value.IsInitialized())
            return false;
        }
        foreach (EquipmentInfo value in EquipListList) {
          if (!value.IsInitialized())
            return false;
        }
        
        return true; 
    }
    #endregion
    #region To extend
   
	#endregion
  }
  /// <summary>
  /// Message with a repeated int32 list in field 1 and an optional int32 in field 2.
  /// </summary>
  [System.Serializable]
  public class LadderCopyInfo : PacketDistributed {
    #region Extensible message support
  
    #endregion

    public const int DiedHerosFieldTag = 1;
    public const int TimeFieldTag = 2;
    #region Fields

    private pbc::PopsicleList<int> diedHeros_ = new pbc::PopsicleList<int>();

    private bool _hasTime;
    private int time_;
    private int memoizedSerializedSize = -1;
    #endregion
    #region Properties
    public scg::IList<int> DiedHerosList {
      get { return pbc::Lists.AsReadOnly(diedHeros_); }
    }
    public int DiedHerosCount {
      get { return diedHeros_.Count; }
    }
    public int GetDiedHeros(int index) {
      return diedHeros_[index];
    }
    public void AddDiedHeros(int value) {
	  diedHeros_.Add(value);
	  memoizedSerializedSize = -1;
    }

    public bool HasTime {
      get { return _hasTime; }
    }
    public int Time {
      get { return time_; }
      set { SetTime(value); }
    }
    public void SetTime(int value) {
      _hasTime = true;
      memoizedSerializedSize = -1;
      time_ = value;
    }

    #endregion
    
    #region PacketDistributed methods
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        // The list is sized as unpacked entries: one tag byte (8) per entry plus each value's
        // varint. Entries 1, 2 and 3 add 3 + 3 = 6 bytes; an empty list adds nothing.
        int dataSize = 0;
        foreach (int element in DiedHerosList) {
          dataSize += CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * diedHeros_.Count;
        if (HasTime) {
          size += CodedOutputStream.ComputeInt32Size(2, Time);
        }
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      // Each entry is written as a separate field-1 varint; with no entries, nothing is written
      // for field 1.
      if (diedHeros_.Count > 0) {
        foreach (int element in DiedHerosList) {
          output.WriteInt32(1, element);
        }
      }
      if (HasTime) {
        output.WriteInt32(2, Time);
      }
    }
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed data) {
      LadderCopyInfo builder = (LadderCopyInfo)(object)data;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case        0: {
				return builder;}
          // Each tag 8 appends one entry, so the input order is kept and duplicate values are kept
          // as separate entries.
          case        8: { builder.AddDiedHeros(input.ReadInt32()); 
				break;}
          case       16: { builder.Time = input.ReadInt32(); 
				break;}
          default: { input.SkipField(tag); break; }
        } //switch end
      } //while end
    
    }
    public override bool IsInitialized() {
        return true; 
    }
    #endregion
    #region To extend
   
	#endregion
  }
  /// <summary>
  /// Two optional int32 fields, each with one alias property: floor for field 1 and mgroupId for
  /// field 2.
  /// </summary>
  [System.Serializable]
  public class LadderFloorInfo : PacketDistributed {
    #region Extensible message support
  
    #endregion

    public const int FloorFieldTag = 1;
    public const int ParamFieldTag = 2;
    #region Fields

    private bool _hasFloor;
    private int floor_;
    private bool _hasParam;
    private int param_;
    private int memoizedSerializedSize = -1;
    #endregion
    #region Properties
    public bool HasFloor {
      get { return _hasFloor; }
    }
    public int floor { get { return Floor; } set { Floor = value; } }
    public int Floor {
      get { return floor_; }
      set { SetFloor(value); }
    }
    public void SetFloor(int value) {
      _hasFloor = true;
      memoizedSerializedSize = -1;
      floor_ = value;
    }

    public bool HasParam {
      get { return _hasParam; }
    }
    public int mgroupId { get { return Param; } set { Param = value; } }
    public int Param {
      get { return param_; }
      set { SetParam(value); }
    }
    public void SetParam(int value) {
      _hasParam = true;
      memoizedSerializedSize = -1;
      param_ = value;
    }

    #endregion
    
    #region PacketDistributed methods
    /// <summary>
    /// Floor 12 and Param 1001 give (1 + 1) + (1 + 2) = 5 bytes, since 1001 needs a two-byte
    /// varint.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasFloor) {
          size += CodedOutputStream.ComputeInt32Size(1, Floor);
        }
        if (HasParam) {
          size += CodedOutputStream.ComputeInt32Size(2, Param);
        }
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasFloor) {
        output.WriteInt32(1, Floor);
      }
      if (HasParam) {
        output.WriteInt32(2, Param);
      }
    }
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed data) {
      LadderFloorInfo builder = (LadderFloorInfo)(object)data;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case        0: {
				return builder;}
          case        8: { builder.Floor = input.ReadInt32(); 
				break;}
          case       16: { builder.Param = input.ReadInt32(); 
				break;}
          default: { input.SkipField(tag); break; }
        } //switch end
      } //while end
    
    }
    public override bool IsInitialized() {
        return true; 
    }
    #endregion
    #region To extend
   
	#endregion
  }
  /// <summary>
  /// Message with string fields 1 and 4, int32 fields 2, 5 and 7, and int64 fields 3 and 6. Many of
  /// them are reachable through alias properties that share the same backing values.
  /// </summary>
  [System.Serializable]
  public class RandCopyInfo : PacketDistributed {
    #region Extensible message support
  
    #endregion

    public const int UidFieldTag = 1;
    public const int TypeFieldTag = 2;
    public const int StartTimeFieldTag = 3;
    public const int ParamFieldTag = 4;
    public const int StateFieldTag = 5;
    #region Fields

    private bool _hasUid;
    /// <summary>
    /// String fields start as string.Empty. Only the has-flag, not the contents, decides whether
    /// they are written.
    /// </summary>
    private string uid_ = string.Empty;
    private bool _hasType;
    private int type_;
    private bool _hasStartTime;
    private long startTime_;
    private bool _hasParam;
    private string param_ = string.Empty;
    private bool _hasState;
    private int state_;
    private int memoizedSerializedSize = -1;
    #endregion
    #region Properties
    public bool HasUid {
      get { return _hasUid; }
    }
    // The instance id, which the ruins data keys by.
    public string inst { get { return Uid; } }
    /// <summary>
    /// Parses Uid as a decimal int. int.TryParse leaves id at 0 when Uid is not a valid int, such
    /// as "a12" or a number beyond int range, so 0 is returned instead of an exception being
    /// thrown; "1203" gives 1203. This alias is read-only.
    /// </summary>
    public int cfgId { get { int id; int.TryParse(Uid, out id); return id; } }
    /// <summary>
    /// copyID and cEntityUnionID read and write Uid through its setter; beginTime just below does
    /// the same for StartTime.
    /// </summary>
    public string copyID { get { return Uid; } set { Uid = value; } }
    public string cEntityUnionID { get { return Uid; } set { Uid = value; } }
    public long beginTime { get { return StartTime; } set { StartTime = value; } }
    // The time left of a running attempt, sent as its string param.
    public string time { get { return Param; } set { Param = value; } }
    public string Uid {
      get { return uid_; }
      set { SetUid(value); }
    }
    public void SetUid(string value) {
      _hasUid = true;
      memoizedSerializedSize = -1;
      uid_ = value;
    }

    public bool HasType {
      get { return _hasType; }
    }
    public int type { get { return Type; } set { Type = value; } }
    /// <summary>
    /// type and hasRank both alias field 2, Type.
    /// </summary>
    public int hasRank { get { return Type; } set { Type = value; } }
    public int Type {
      get { return type_; }
      set { SetType(value); }
    }
    public void SetType(int value) {
      _hasType = true;
      memoizedSerializedSize = -1;
      type_ = value;
    }

    public bool HasStartTime {
      get { return _hasStartTime; }
    }
    /// <summary>
    /// Alias of field 3, StartTime.
    /// </summary>
    public long openTime { get { return StartTime; } set { StartTime = value; } }
    public long StartTime {
      get { return startTime_; }
      set { SetStartTime(value); }
    }
    public void SetStartTime(long value) {
      _hasStartTime = true;
      memoizedSerializedSize = -1;
      startTime_ = value;
    }

    public bool HasParam {
      get { return _hasParam; }
    }
    /// <summary>
    /// Three more aliases of field 4, beside time above; all of them share param_.
    /// </summary>
    public string param { get { return Param; } set { Param = value; } }
    public string rinstance { get { return Param; } set { Param = value; } }
    public string rank { get { return Param; } set { Param = value; } }
    public string Param {
      get { return param_; }
      set { SetParam(value); }
    }
    public void SetParam(string value) {
      _hasParam = true;
      memoizedSerializedSize = -1;
      param_ = value;
    }

    public bool HasState {
      get { return _hasState; }
    }
    /// <summary>
    /// UnLockCopyID and state both alias field 5, State.
    /// </summary>
    public int UnLockCopyID { get { return State; } set { State = value; } }
    public int state { get { return State; } set { State = value; } }
    public int State {
      get { return state_; }
      set { SetState(value); }
    }
    public void SetState(int value) {
      _hasState = true;
      memoizedSerializedSize = -1;
      state_ = value;
    }

    #endregion
    
    #region PacketDistributed methods
    /// <summary>
    /// endTime and isBoss, fields 6 and 7, keep their own has-flags. MergeFrom stores them
    /// directly, relying on the cache reset at its start.
    /// </summary>
    private bool hasEndTime_;
    private long endTime_;
    /// <summary>Field 6, which the client reads and no other field of this message holds.</summary>
    public long endTime { get { return endTime_; } set { hasEndTime_ = true; endTime_ = value; memoizedSerializedSize = -1; } }
    private bool hasIsBoss_;
    private int isBoss_;
    /// <summary>Field 7, which the client reads and no other field of this message holds.</summary>
    public int isBoss { get { return isBoss_; } set { hasIsBoss_ = true; isBoss_ = value; memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasUid) {
          // ComputeStringSize counts the tag, a varint length and the UTF-8 bytes, so Uid "1203"
          // takes 1 + 1 + 4 = 6 bytes.
          size += CodedOutputStream.ComputeStringSize(1, Uid);
        }
        if (HasType) {
          size += CodedOutputStream.ComputeInt32Size(2, Type);
        }
        if (HasStartTime) {
          // StartTime is an int64 varint: 1,000,000 needs 3 bytes, so with its tag the field takes
          // 4.
          size += CodedOutputStream.ComputeInt64Size(3, StartTime);
        }
        if (HasParam) {
          size += CodedOutputStream.ComputeStringSize(4, Param);
        }
        if (HasState) {
          size += CodedOutputStream.ComputeInt32Size(5, State);
        }
        if (hasEndTime_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt64Size(6, endTime_);
        if (hasIsBoss_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(7, isBoss_);
        memoizedSerializedSize = size;
        return size;
    }
    
    public override void WriteTo(CodedOutputStream output) {
      int size = SerializedSize();
      if (HasUid) {
        output.WriteString(1, Uid);
      }
      if (HasType) {
        output.WriteInt32(2, Type);
      }
      if (HasStartTime) {
        output.WriteInt64(3, StartTime);
      }
      if (HasParam) {
        output.WriteString(4, Param);
      }
      if (HasState) {
        output.WriteInt32(5, State);
      }
      if (hasEndTime_) output.WriteInt64(6, endTime_);
      if (hasIsBoss_) output.WriteInt32(7, isBoss_);
    }
    public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed data) {
      RandCopyInfo builder = (RandCopyInfo)(object)data;
      // Cases 48 and 56 bypass the setters, so this reset keeps a size cached before the merge
      // from being reused.
      builder.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case        0: {
				return builder;}
          // Tags 10 and 34 are fields 1 and 4 as length-delimited strings; tags 16, 24 and 40 are
          // fields 2, 3 and 5 as varints.
          case       10: { builder.Uid = input.ReadString(); 
				break;}
          case       16: { builder.Type = input.ReadInt32(); 
				break;}
          case       24: { builder.StartTime = input.ReadInt64(); 
				break;}
          case       34: { builder.Param = input.ReadString(); 
				break;}
          case       40: { builder.State = input.ReadInt32(); 
				break;}
          // Tag 48 reads field 6 as an int64 and tag 56 reads field 7 as an int32, both stored
          // without going through a setter.
          case 48: { builder.hasEndTime_ = true; builder.endTime_ = input.ReadInt64(); break; }
          case 56: { builder.hasIsBoss_ = true; builder.isBoss_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        } //switch end
      } //while end
    
    }
    /// <summary>
    /// No field is required and there are no nested entries to check, so this returns true.
    /// </summary>
    public override bool IsInitialized() {
        return true; 
    }
    #endregion
    #region To extend
   
	#endregion
  }
  
  #endregion
  
}
