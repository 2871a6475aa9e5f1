/*
 * Defines client request messages as protocol buffer types, each deriving from PacketDistributed
 * and encoding its own wire format. Every scalar field keeps a value plus a has-flag, and each
 * scalar setter raises that flag and clears a per-instance cached size, so SerializedSize
 * recomputes only after a change. WriteTo emits flagged scalars and every element of repeated
 * lists in field-number order. MergeFrom reads tags in a loop, fills the object passed in and
 * returns it when a zero tag ends input. Unrecognised tags are skipped rather than rejected, and
 * IsInitialized accepts every message except a CSUpdMaxFight without Fight.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
  /// <summary>
  /// Carries two optional int32 fields, Type as field 1 and Pid as field 2. Either may be absent,
  /// and an absent field is neither counted nor written.
  /// </summary>
  [global::System.Serializable]
  public class CSGetLineup : PacketDistributed {
    /// <summary>
    /// This field number forms the wire tag: tag 8 in MergeFrom is 1 shifted left three bits,
    /// combined with varint wire type 0.
    /// </summary>
    public const int TypeFieldNumber = 1;
    /// <summary>
    /// Records whether Type was ever assigned, so a Type explicitly set to 0 is still serialized
    /// while an unset one is omitted.
    /// </summary>
    private bool hasType;
    private int type_;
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
    
    /// <summary>
    /// Field 2 appears on the wire as tag 16, which is 2 &lt;&lt; 3 | 0.
    /// </summary>
    public const int PidFieldNumber = 2;
    private bool hasPid;
    private int pid_;
    public bool HasPid {
      get { return hasPid; }
    }
    public int Pid {
      get { return pid_; }
      set { SetPid(value); }
    }
    public void SetPid(int value) {
      hasPid = true;
      memoizedSerializedSize = -1;
      pid_ = value;
    }
    
    /// <summary>
    /// Cached size, where -1 means not yet computed. Each setter resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// Returns the cached byte count when it is not -1; otherwise it sums tag plus varint length
    /// for each present field. For Type = 5 and Pid = 300 that is 1+1 plus 1+2, giving 4. A
    /// negative int32 is encoded sign-extended to ten bytes, so Pid = -1 alone costs 11.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasType) {
        // ComputeInt32Size includes the tag, which is a single byte here because the field number
        // is below 16.
        size += pb::CodedOutputStream.ComputeInt32Size(1, Type);
      }
      if (HasPid) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Pid);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// Writes present fields in ascending field order. The SerializedSize call fills the cache as a
    /// side effect.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasType) {
        output.WriteInt32(1, Type);
      }
      if (HasPid) {
        output.WriteInt32(2, Pid);
      }
    }

    /// <summary>
    /// Decodes into the instance passed as predition, which must be a CSGetLineup or the cast
    /// throws InvalidCastException. The object is modified in place and also returned. A scalar tag
    /// that appears more than once overwrites the earlier value, so the last value in the stream
    /// wins.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input0, PacketDistributed predition) {
      CSGetLineup result = (CSGetLineup) predition;
      while (true) {
        // ReadTag yields 0 once the input is exhausted, and that case is the loop's only return
        // path.
        uint tag = input0.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          // Any other tag, including a field this class does not define, is skipped according to
          // its wire type so decoding can continue past it.
          default: {
            input0.SkipField(tag);
            break;
          }
          case 8: {
            result.Type = input0.ReadInt32();
            break;
          }
          case 16: {
            result.Pid = input0.ReadInt32();
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// No field is required, so an empty message is accepted.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Carries three optional fields: int32 Type, string Lineup and int32 Fight, numbered 1 to 3.
  /// </summary>
  [global::System.Serializable]
  public class CSSetLineup : PacketDistributed {
    public const int TypeFieldNumber = 1;
    private bool hasType;
    private int type_;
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
    
    public const int LineupFieldNumber = 2;
    private bool hasLineup;
    /// <summary>
    /// Starts empty rather than null, and HasLineup stays false until a setter runs, so the default
    /// is never written.
    /// </summary>
    private string lineup_ = "";
    public bool HasLineup {
      get { return hasLineup; }
    }
    public string Lineup {
      get { return lineup_; }
      set { SetLineup(value); }
    }
    public void SetLineup(string value) {
      hasLineup = true;
      memoizedSerializedSize = -1;
      lineup_ = value;
    }
    
    public const int FightFieldNumber = 3;
    private bool hasFight;
    private int fight_;
    public bool HasFight {
      get { return hasFight; }
    }
    public int Fight {
      get { return fight_; }
      set { SetFight(value); }
    }
    public void SetFight(int value) {
      hasFight = true;
      memoizedSerializedSize = -1;
      fight_ = value;
    }
    
    /// <summary>
    /// This cache is independent of the other classes' caches and is cleared by SetType, SetLineup
    /// and SetFight.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// A string field costs a tag byte, a varint length prefix and its UTF-8 bytes. Type = 1,
    /// Lineup = "abc" and Fight = 200 sum to 2 + 5 + 3 = 10, because 200 needs a two-byte varint.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasType) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Type);
      }
      if (HasLineup) {
        size += pb::CodedOutputStream.ComputeStringSize(2, Lineup);
      }
      if (HasFight) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Fight);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasType) {
        output.WriteInt32(1, Type);
      }
      if (HasLineup) {
        // WriteString emits the length prefix followed by the UTF-8 bytes, which matches what
        // ComputeStringSize counted.
        output.WriteString(2, Lineup);
      }
      if (HasFight) {
        output.WriteInt32(3, Fight);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input0, PacketDistributed predition) {
      CSSetLineup result = (CSSetLineup) predition;
      while (true) {
        uint tag = input0.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input0.SkipField(tag);
            break;
          }
          case 8: {
            result.Type = input0.ReadInt32();
            break;
          }
          // Tag 18 is field 2 with wire type 2 (length-delimited), that is 2 << 3 | 2.
          case 18: {
            result.Lineup = input0.ReadString();
            break;
          }
          // Tag 24 is field 3 read as a varint.
          case 24: {
            result.Fight = input0.ReadInt32();
            break;
          }
        }
      }
    }
    
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Carries a single optional int32 HeroID as field 1, and uuid is a second name for the same
  /// value.
  /// </summary>
  [global::System.Serializable]
  public class CSHeroLevelup : PacketDistributed {
    public const int HeroIDFieldNumber = 1;
    private bool hasHeroID;
    private int heroID_;
    public bool HasHeroID {
      get { return hasHeroID; }
    }
    /// <summary>
    /// Reads and writes through HeroID, so setting uuid also raises hasHeroID and clears the cached
    /// size. It has no separate storage.
    /// </summary>
    public int uuid { get { return HeroID; } set { HeroID = value; } }
    public int HeroID {
      get { return heroID_; }
      set { SetHeroID(value); }
    }
    public void SetHeroID(int value) {
      hasHeroID = true;
      memoizedSerializedSize = -1;
      heroID_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// The size is 0 when HeroID is unset, and otherwise one tag byte plus 1 to 10 varint bytes.
    /// For example, HeroID = 1000 gives 1 + 2 = 3.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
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

    public override PacketDistributed MergeFrom(pb::CodedInputStream input0, PacketDistributed predition) {
      // Decodes in place like the other messages here: only tag 8 is recognised, and a later
      // HeroID replaces an earlier one.
      CSHeroLevelup result = (CSHeroLevelup) predition;
      while (true) {
        uint tag = input0.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input0.SkipField(tag);
            break;
          }
          case 8: {
            result.HeroID = input0.ReadInt32();
            break;
          }
        }
      }
    }
    
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Holds three repeated int32 lists as fields 1 to 3, with no has-flags. An empty list simply
  /// contributes nothing to size or output.
  /// </summary>
  [global::System.Serializable]
  public class CSSyncAtt : PacketDistributed {
    public const int PlayerAttIDArrayFieldNumber = 1;
    /// <summary>
    /// Callers see this backing list only through read-only wrappers and append to it with
    /// AddPlayerAttIDArray, which keeps the cached size in step.
    /// </summary>
    private PopsicleList<int> playerAttIDArray_ = new PopsicleList<int>();
    public IList<int> PlayerAttIDArrayList {
      // Returns a read-only view over the backing list, so writes through it are rejected and
      // cannot bypass the cache reset in the Add method.
      get { return pbc::Lists.AsReadOnly(playerAttIDArray_); }
    }
    public int PlayerAttIDArrayCount {
      get { return playerAttIDArray_.Count; }
    }
    /// <summary>
    /// Indexes the list directly, so an index outside 0 to Count-1 throws.
    /// </summary>
    public int GetPlayerAttIDArray(int index) {
      return playerAttIDArray_[index];
    }
    /// <summary>
    /// Appends the value and clears the cached size. The order of calls is the order in which
    /// elements are written.
    /// </summary>
    public void AddPlayerAttIDArray(int value) {
      playerAttIDArray_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public const int HeroAttIDArrayFieldNumber = 2;
    private PopsicleList<int> heroAttIDArray_ = new PopsicleList<int>();
    public IList<int> HeroAttIDArrayList {
      get { return pbc::Lists.AsReadOnly(heroAttIDArray_); }
    }
    public int HeroAttIDArrayCount {
      get { return heroAttIDArray_.Count; }
    }
    public int GetHeroAttIDArray(int index) {
      return heroAttIDArray_[index];
    }
    public void AddHeroAttIDArray(int value) {
      heroAttIDArray_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public const int HeroIDArrayFieldNumber = 3;
    private PopsicleList<int> heroIDArray_ = new PopsicleList<int>();
    public IList<int> HeroIDArrayList {
      get { return pbc::Lists.AsReadOnly(heroIDArray_); }
    }
    public int HeroIDArrayCount {
      get { return heroIDArray_.Count; }
    }
    public int GetHeroIDArray(int index) {
      return heroIDArray_[index];
    }
    public void AddHeroIDArray(int value) {
      heroIDArray_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// Each list costs one tag byte per element plus each element's varint length. Lists [5, 300],
    /// [] and [-1] give (1+2)+2 = 5, 0 and 10+1 = 11, for a total of 16.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      {
        int dataSize = 0;
        foreach (int element in PlayerAttIDArrayList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        // The constant 1 is the tag width per element, which holds because every field number here
        // is below 16.
        size += 1 * PlayerAttIDArrayList.Count;
      }
      {
        int dataSize = 0;
        foreach (int element in HeroAttIDArrayList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * HeroAttIDArrayList.Count;
      }
      {
        int dataSize = 0;
        foreach (int element in HeroIDArrayList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * HeroIDArrayList.Count;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// Writes every element with its own tag rather than as one packed block. Lists go in field
    /// order and elements in insertion order, and the Count checks only skip empty loops.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (playerAttIDArray_.Count > 0) {
        foreach (int element in PlayerAttIDArrayList) {
          output.WriteInt32(1, element);
        }
      }
      if (heroAttIDArray_.Count > 0) {
        foreach (int element in HeroAttIDArrayList) {
          output.WriteInt32(2, element);
        }
      }
      if (heroIDArray_.Count > 0) {
        foreach (int element in HeroIDArrayList) {
          output.WriteInt32(3, element);
        }
      }
    }

    /// <summary>
    /// Each occurrence of tag 8, 16 or 24 appends one element, so merging into an instance that
    /// already holds data extends its lists instead of replacing them. Only the unpacked form is
    /// decoded: a length-delimited block for these fields would carry a different tag and fall to
    /// the skip branch.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input0, PacketDistributed predition) {
      CSSyncAtt result = (CSSyncAtt) predition;
      while (true) {
        uint tag = input0.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input0.SkipField(tag);
            break;
          }
          case 8: {
            result.AddPlayerAttIDArray(input0.ReadInt32());
            break;
          }
          case 16: {
            result.AddHeroAttIDArray(input0.ReadInt32());
            break;
          }
          case 24: {
            result.AddHeroIDArray(input0.ReadInt32());
            break;
          }
        }
      }
    }
    
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Carries five optional int32 fields numbered 1 to 5. Each also has a second property name
  /// (SkillLevel, Level, Mode, SkillID, ActorID) that forwards to it and has no storage of its own.
  /// </summary>
  [global::System.Serializable]
  public class CSUpgradeHeroSkill : PacketDistributed {
    public const int CountFieldNumber = 1;
    private bool hasCount;
    private int count_;
    public bool HasCount {
      get { return hasCount; }
    }
    /// <summary>
    /// Aliases Count (field 1), so assigning it marks Count present and clears the cache.
    /// </summary>
    public int SkillLevel { get { return Count; } set { Count = value; } }
    public int Count {
      get { return count_; }
      set { SetCount(value); }
    }
    public void SetCount(int value) {
      hasCount = true;
      memoizedSerializedSize = -1;
      count_ = value;
    }
    
    public const int SkillPointsFieldNumber = 2;
    private bool hasSkillPoints;
    private int skillPoints_;
    public bool HasSkillPoints {
      get { return hasSkillPoints; }
    }
    /// <summary>
    /// Aliases SkillPoints (field 2), sharing its has-flag.
    /// </summary>
    public int Level { get { return SkillPoints; } set { SkillPoints = value; } }
    public int SkillPoints {
      get { return skillPoints_; }
      set { SetSkillPoints(value); }
    }
    public void SetSkillPoints(int value) {
      hasSkillPoints = true;
      memoizedSerializedSize = -1;
      skillPoints_ = value;
    }
    
    public const int IsResetFieldNumber = 3;
    private bool hasIsReset;
    private int isReset_;
    public bool HasIsReset {
      get { return hasIsReset; }
    }
    /// <summary>
    /// Aliases IsReset (field 3). IsReset is an int rather than a bool, so any int32 value is
    /// carried.
    /// </summary>
    public int Mode { get { return IsReset; } set { IsReset = value; } }
    public int IsReset {
      get { return isReset_; }
      set { SetIsReset(value); }
    }
    public void SetIsReset(int value) {
      hasIsReset = true;
      memoizedSerializedSize = -1;
      isReset_ = value;
    }
    
    public const int SkillIndexFieldNumber = 4;
    private bool hasSkillIndex;
    private int skillIndex_;
    public bool HasSkillIndex {
      get { return hasSkillIndex; }
    }
    /// <summary>
    /// Aliases SkillIndex (field 4).
    /// </summary>
    public int SkillID { get { return SkillIndex; } set { SkillIndex = value; } }
    public int SkillIndex {
      get { return skillIndex_; }
      set { SetSkillIndex(value); }
    }
    public void SetSkillIndex(int value) {
      hasSkillIndex = true;
      memoizedSerializedSize = -1;
      skillIndex_ = value;
    }
    
    public const int HeroIdFieldNumber = 5;
    private bool hasHeroId;
    private int heroId_;
    public bool HasHeroId {
      get { return hasHeroId; }
    }
    /// <summary>
    /// Aliases HeroId (field 5).
    /// </summary>
    public int ActorID { get { return HeroId; } set { HeroId = value; } }
    public int HeroId {
      get { return heroId_; }
      set { SetHeroId(value); }
    }
    public void SetHeroId(int value) {
      hasHeroId = true;
      memoizedSerializedSize = -1;
      heroId_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// With all five fields set to non-negative values below 128, each field costs 2 bytes and the
    /// total is 10. Unset fields add nothing.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasCount) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Count);
      }
      if (HasSkillPoints) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, SkillPoints);
      }
      if (HasIsReset) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, IsReset);
      }
      if (HasSkillIndex) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, SkillIndex);
      }
      if (HasHeroId) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, HeroId);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasCount) {
        output.WriteInt32(1, Count);
      }
      if (HasSkillPoints) {
        output.WriteInt32(2, SkillPoints);
      }
      if (HasIsReset) {
        output.WriteInt32(3, IsReset);
      }
      if (HasSkillIndex) {
        output.WriteInt32(4, SkillIndex);
      }
      if (HasHeroId) {
        output.WriteInt32(5, HeroId);
      }
    }

    /// <summary>
    /// Tags 8, 16, 24, 32 and 40 map to fields 1 to 5 as varints. The cast requires predition to be
    /// a CSUpgradeHeroSkill.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input0, PacketDistributed predition) {
      CSUpgradeHeroSkill result = (CSUpgradeHeroSkill) predition;
      while (true) {
        uint tag = input0.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input0.SkipField(tag);
            break;
          }
          case 8: {
            result.Count = input0.ReadInt32();
            break;
          }
          case 16: {
            result.SkillPoints = input0.ReadInt32();
            break;
          }
          case 24: {
            result.IsReset = input0.ReadInt32();
            break;
          }
          case 32: {
            result.SkillIndex = input0.ReadInt32();
            break;
          }
          case 40: {
            result.HeroId = input0.ReadInt32();
            break;
          }
        }
      }
    }
    
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Has no fields: its encoded form is empty, and decoding consumes and discards whatever tags the
  /// input holds.
  /// </summary>
  [global::System.Serializable]
  public class CSGetHeroInfo : PacketDistributed {
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// The result is always 0, so the -1 check only means that the first call stores 0.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
    }

    /// <summary>
    /// Every nonzero tag goes to SkipField, so every field in the input is ignored and the instance
    /// is returned unchanged.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input0, PacketDistributed predition) {
      CSGetHeroInfo result = (CSGetHeroInfo) predition;
      while (true) {
        uint tag = input0.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input0.SkipField(tag);
            break;
          }
        }
      }
    }
    
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Carries two optional int32 fields, HeroID (1) and LockTrans (2), and switchType forwards to
  /// LockTrans.
  /// </summary>
  [global::System.Serializable]
  public class CSUnLockHeroBSSkill : PacketDistributed {
    public const int HeroIDFieldNumber = 1;
    private bool hasHeroID;
    private int heroID_;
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
    
    public const int LockTransFieldNumber = 2;
    private bool hasLockTrans;
    private int lockTrans_;
    public bool HasLockTrans {
      get { return hasLockTrans; }
    }
    /// <summary>
    /// Forwards both ways to LockTrans, so it shares LockTrans's has-flag and cache reset.
    /// </summary>
    public int switchType { get { return LockTrans; } set { LockTrans = value; } }
    public int LockTrans {
      get { return lockTrans_; }
      set { SetLockTrans(value); }
    }
    public void SetLockTrans(int value) {
      hasLockTrans = true;
      memoizedSerializedSize = -1;
      lockTrans_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasHeroID) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, HeroID);
      }
      if (HasLockTrans) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, LockTrans);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasHeroID) {
        output.WriteInt32(1, HeroID);
      }
      if (HasLockTrans) {
        output.WriteInt32(2, LockTrans);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input0, PacketDistributed predition) {
      CSUnLockHeroBSSkill result = (CSUnLockHeroBSSkill) predition;
      while (true) {
        uint tag = input0.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input0.SkipField(tag);
            break;
          }
          // Tag 8 sets HeroID and tag 16 sets LockTrans, with later values replacing earlier ones.
          case 8: {
            result.HeroID = input0.ReadInt32();
            break;
          }
          case 16: {
            result.LockTrans = input0.ReadInt32();
            break;
          }
        }
      }
    }
    
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Combines two optional scalars, HeroID and SkillPoints, with a repeated int32 SkillLevels list
  /// as field 3.
  /// </summary>
  [global::System.Serializable]
  public class CSSetHeroSkill : PacketDistributed {
    public const int HeroIDFieldNumber = 1;
    private bool hasHeroID;
    private int heroID_;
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
    
    public const int SkillPointsFieldNumber = 2;
    private bool hasSkillPoints;
    private int skillPoints_;
    public bool HasSkillPoints {
      get { return hasSkillPoints; }
    }
    public int SkillPoints {
      get { return skillPoints_; }
      set { SetSkillPoints(value); }
    }
    public void SetSkillPoints(int value) {
      hasSkillPoints = true;
      memoizedSerializedSize = -1;
      skillPoints_ = value;
    }
    
    public const int SkillLevelsFieldNumber = 3;
    /// <summary>
    /// This backing list for field 3 is exposed read-only through SkillLevelsList and grows only
    /// through AddSkillLevels.
    /// </summary>
    private PopsicleList<int> skillLevels_ = new PopsicleList<int>();
    public IList<int> SkillLevelsList {
      get { return pbc::Lists.AsReadOnly(skillLevels_); }
    }
    public int SkillLevelsCount {
      get { return skillLevels_.Count; }
    }
    public int GetSkillLevels(int index) {
      return skillLevels_[index];
    }
    public void AddSkillLevels(int value) {
      skillLevels_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// Each present scalar costs tag plus varint, and the list costs one tag byte per element plus
    /// each varint. HeroID = 7, SkillPoints = 130 and levels [1, 2, 3] give 2 + 3 + (3 + 3) = 11.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasHeroID) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, HeroID);
      }
      if (HasSkillPoints) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, SkillPoints);
      }
      {
        int dataSize = 0;
        foreach (int element in SkillLevelsList) {
          dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * SkillLevelsList.Count;
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasHeroID) {
        output.WriteInt32(1, HeroID);
      }
      if (HasSkillPoints) {
        output.WriteInt32(2, SkillPoints);
      }
      // Writes each level as a separate field-3 entry, keeping list order.
      if (skillLevels_.Count > 0) {
        foreach (int element in SkillLevelsList) {
          output.WriteInt32(3, element);
        }
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input0, PacketDistributed predition) {
      CSSetHeroSkill result = (CSSetHeroSkill) predition;
      while (true) {
        uint tag = input0.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input0.SkipField(tag);
            break;
          }
          case 8: {
            result.HeroID = input0.ReadInt32();
            break;
          }
          case 16: {
            result.SkillPoints = input0.ReadInt32();
            break;
          }
          // Appends one level per tag 24, so levels accumulate across repeated entries and across
          // merges into the same instance.
          case 24: {
            result.AddSkillLevels(input0.ReadInt32());
            break;
          }
        }
      }
    }
    
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Carries two fields, int32 Fight (1) and string Lineup (2). This is the only message here whose
  /// IsInitialized demands a field.
  /// </summary>
  [global::System.Serializable]
  public class CSUpdMaxFight : PacketDistributed {
    public const int FightFieldNumber = 1;
    private bool hasFight;
    private int fight_;
    public bool HasFight {
      get { return hasFight; }
    }
    public int Fight {
      get { return fight_; }
      set { SetFight(value); }
    }
    public void SetFight(int value) {
      hasFight = true;
      memoizedSerializedSize = -1;
      fight_ = value;
    }
    
    public const int LineupFieldNumber = 2;
    private bool hasLineup;
    /// <summary>
    /// Stays empty until SetLineup runs. HasLineup, not the string's content, decides whether it is
    /// written.
    /// </summary>
    private string lineup_ = "";
    public bool HasLineup {
      get { return hasLineup; }
    }
    public string Lineup {
      get { return lineup_; }
      set { SetLineup(value); }
    }
    public void SetLineup(string value) {
      hasLineup = true;
      memoizedSerializedSize = -1;
      lineup_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// Fight = 1000 and a Lineup of 10 ASCII characters give (1+2) + (1+1+10) = 15.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasFight) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Fight);
      }
      if (HasLineup) {
        size += pb::CodedOutputStream.ComputeStringSize(2, Lineup);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasFight) {
        output.WriteInt32(1, Fight);
      }
      if (HasLineup) {
        output.WriteString(2, Lineup);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input0, PacketDistributed predition) {
      CSUpdMaxFight result = (CSUpdMaxFight) predition;
      while (true) {
        uint tag = input0.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input0.SkipField(tag);
            break;
          }
          case 8: {
            result.Fight = input0.ReadInt32();
            break;
          }
          // Tag 18 is field 2 as length-delimited, and the string is read as UTF-8.
          case 18: {
            result.Lineup = input0.ReadString();
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Returns false until Fight has been set, even if it was set to 0. Lineup stays optional.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasFight) return false;
      return true;
    }
  }
  
  /// <summary>
  /// Carries two optional int32 fields, HeroId (1) and StarId (2), read from tags 8 and 16.
  /// </summary>
  [global::System.Serializable]
  public class CSUpdateStarMap : PacketDistributed {
    public const int HeroIdFieldNumber = 1;
    private bool hasHeroId;
    private int heroId_;
    public bool HasHeroId {
      get { return hasHeroId; }
    }
    public int HeroId {
      get { return heroId_; }
      set { SetHeroId(value); }
    }
    public void SetHeroId(int value) {
      hasHeroId = true;
      memoizedSerializedSize = -1;
      heroId_ = value;
    }
    
    public const int StarIdFieldNumber = 2;
    private bool hasStarId;
    private int starId_;
    public bool HasStarId {
      get { return hasStarId; }
    }
    public int StarId {
      get { return starId_; }
      set { SetStarId(value); }
    }
    public void SetStarId(int value) {
      hasStarId = true;
      memoizedSerializedSize = -1;
      starId_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// Uses the same per-field rule as the other messages: StarId = 128 needs a two-byte varint, so
    /// it costs 3 bytes with its tag.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasHeroId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, HeroId);
      }
      if (HasStarId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, StarId);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasHeroId) {
        output.WriteInt32(1, HeroId);
      }
      if (HasStarId) {
        output.WriteInt32(2, StarId);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input0, PacketDistributed predition) {
      CSUpdateStarMap result = (CSUpdateStarMap) predition;
      while (true) {
        uint tag = input0.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input0.SkipField(tag);
            break;
          }
          case 8: {
            result.HeroId = input0.ReadInt32();
            break;
          }
          case 16: {
            result.StarId = input0.ReadInt32();
            break;
          }
        }
      }
    }
    
    public override bool IsInitialized() {
      return true;
    }
  }
  
  /// <summary>
  /// Carries one optional int32 Step as field 1.
  /// </summary>
  [global::System.Serializable]
  public class CSSetGuidStep : PacketDistributed {
    public const int StepFieldNumber = 1;
    private bool hasStep;
    private int step_;
    public bool HasStep {
      get { return hasStep; }
    }
    public int Step {
      get { return step_; }
      set { SetStep(value); }
    }
    public void SetStep(int value) {
      hasStep = true;
      memoizedSerializedSize = -1;
      step_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    
    /// <summary>
    /// Returns 0 when Step is unset, and otherwise 2 to 11 bytes depending on the varint width of
    /// Step.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) {
        return size;
      }
      
      size = 0;
      if (HasStep) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Step);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasStep) {
        output.WriteInt32(1, Step);
      }
    }

    /// <summary>
    /// Reads Step from tag 8, skips any other tag, and ends the loop on tag 0.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input0, PacketDistributed predition) {
      CSSetGuidStep result = (CSSetGuidStep) predition;
      while (true) {
        uint tag = input0.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input0.SkipField(tag);
            break;
          }
          case 8: {
            result.Step = input0.ReadInt32();
            break;
          }
        }
      }
    }
    
    /// <summary>
    /// Step is optional, so a message without it still passes.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  
}
