/*
 * Wire messages for a game client in the Google Protocol Buffers encoding, each class one message
 * that derives from PacketDistributed. Each class keeps a has-flag per scalar or nested field and
 * a memoized size that the setters and Add calls clear to -1. SerializedSize fills the memo,
 * WriteTo emits tag and value in field-number order, and MergeFrom reads tags into a given
 * instance until the stream ends. Nested messages repeat the pattern one level down: ChsObjDetail
 * wraps a ChsHeroInfo and an ArtifactInfo, OpCommand carries a list of ChsObjDetail, and
 * GodsWarsEnes and PArenaInfo hold further messages, each written with a length prefix. Many extra
 * properties are aliases that read and write the same backing field as a main property.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
  /// <summary>
  /// Carries a rank type number and a repeated list of RankEntryInfo entries. The list only grows:
  /// entries are added through AddEntryInfo, and the public list view is read-only.
  /// </summary>
  [global::System.Serializable]
  public class ChgRank : PacketDistributed {
    
    /// <summary>
    /// Field numbers as they appear on the wire. A tag is the field number shifted left three bits,
    /// ORed with the wire type, so field 1 as a varint is tag 8 and field 2 as a length-delimited
    /// message is tag 18; these are the cases MergeFrom matches.
    /// </summary>
    public const int RANK_TYPE_FIELD_NUMBER = 1;
    public const int ENTRY_INFO_FIELD_NUMBER = 2;
    
    /// <summary>
    /// Set by SetRankType even when the value is 0. An explicitly set zero is still written, as 2
    /// bytes of tag and value, while an untouched field is left out.
    /// </summary>
    private bool hasRankType;
    private int rankType_;

    
    /// <summary>
    /// Backing list. Callers see only the read-only wrapper from EntryInfoList, so additions go
    /// through AddEntryInfo, which also clears the size memo.
    /// </summary>
    private pbc::PopsicleList<global::com.elvitix.mo.message.RankEntryInfo> entryInfo_ =
      new pbc::PopsicleList<global::com.elvitix.mo.message.RankEntryInfo>();
    
    /// <summary>
    /// Cached result of SerializedSize; -1 means stale. A real size is never negative, so the
    /// sentinel cannot collide with a computed value.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public ChgRank() { }
    
    public bool HasRankType {
      get { return hasRankType; }
    }
    public int RankType {
      get { return rankType_; }
      set { SetRankType(value); }
    }
    /// <summary>
    /// Same three steps as every scalar setter in these classes: mark the field present, clear the
    /// memo, store the value. Without the memo reset, SerializedSize would return a stale size and
    /// a parent would write a wrong length prefix.
    /// </summary>
    public void SetRankType(int value) {
      hasRankType = true;
      memoizedSerializedSize = -1;
      rankType_ = value;
    }
    
    /// <summary>
    /// Returns a read-only view over the backing list rather than the list itself, so no change can
    /// skip the memo reset in AddEntryInfo.
    /// </summary>
    public IList<global::com.elvitix.mo.message.RankEntryInfo> EntryInfoList {
      get { return pbc::Lists.AsReadOnly(entryInfo_); }
    }
    public int EntryInfoCount {
      get { return entryInfo_.Count; }
    }

    /// <summary>
    /// Indexes the backing list directly; index must lie between 0 and EntryInfoCount minus 1.
    /// </summary>
    public global::com.elvitix.mo.message.RankEntryInfo GetEntryInfo(int index) {
      return entryInfo_[index];
    }
    /// <summary>
    /// Appends in arrival order, which is also the order WriteTo emits. Duplicates are kept as
    /// separate entries.
    /// </summary>
    public void AddEntryInfo(global::com.elvitix.mo.message.RankEntryInfo value) {
		    entryInfo_.Add(value);
		    memoizedSerializedSize = -1;
    }
    
    public override int SerializedSize() {
        // The size is memoized, and -1 means not yet computed. Setters and Add calls reset the
        // memo, so a change made after a size call is counted by WriteTo and by any parent that
        // frames this message by length.
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasRankType) {
          // ComputeInt32Size counts the tag and the varint value. The value 150 under field 1
          // takes 1 + 2 = 3 bytes, and a negative value takes 10 value bytes because int32 is
          // sign-extended to 64 bits.
          size += pb::CodedOutputStream.ComputeInt32Size(1, RankType);
        }
        // Each entry is framed as a length-delimited field: one tag byte for field 2, a varint
        // holding the entry size, then the entry bytes. A 300-byte entry costs 1 + 2 + 300 = 303
        // bytes, since 300 needs two varint bytes.
        foreach (com.elvitix.mo.message.RankEntryInfo element in EntryInfoList) {
          int msgSize = element.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        }
        memoizedSerializedSize = size;
        return size;  
    }
    
    /// <summary>
    /// Writes in the same order and under the same conditions that SerializedSize counts, so the
    /// byte count a parent computes matches what is emitted.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRankType) {
        output.WriteInt32(1, RankType);
      }
      foreach (com.elvitix.mo.message.RankEntryInfo element in EntryInfoList) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        // The length prefix must come before the entry body, because a reader uses it to know
        // where the nested message stops.
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    /// <summary>
    /// Merges into the instance passed as builder_, not into this. That instance must be a ChgRank,
    /// or the cast throws InvalidCastException.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder_) {
      ChgRank builder = (ChgRank) builder_;
      // Reads tags until ReadTag returns 0, which marks the end of input. A tag that matches no
      // case is skipped by default.
      while (true) {
        uint tag = input.ReadTag();
        switch(tag) {
          case 0: {
            return builder;
          }
          // Field 1, varint. A repeated tag overwrites the earlier value, so the last occurrence
          // wins.
          case 8: {
            builder.RankType = input.ReadInt32();
            break;
          }
          // Field 2, length-delimited. Each occurrence decodes into a fresh RankEntryInfo and is
          // appended, so a stream with three such tags adds three entries after any already
          // present.
          case 18: {
            com.elvitix.mo.message.RankEntryInfo subBuilder = new com.elvitix.mo.message.RankEntryInfo();
            input.ReadMessage(subBuilder);
            builder.AddEntryInfo(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Returns false at the first entry that fails its own check; an empty list passes. The rank
    /// type is not checked.
    /// </summary>
    public override bool IsInitialized() {
      foreach (com.elvitix.mo.message.RankEntryInfo element in EntryInfoList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }

}
    
namespace com.elvitix.mo.message {
  /// <summary>
  /// Holds one hero's numbers and two strings under fields 1 to 7, plus fields 8 to 11 kept under a
  /// separate set of private flags. Many alias properties map onto Id, Lv, Star, Force, Equips and
  /// Talent, so writing any alias sets that field's has-flag and clears the memo.
  /// </summary>
  [global::System.Serializable]
  public class ChsHeroInfo : PacketDistributed {
    
    public const int ID_FIELD_NUMBER = 1;
    public const int LV_FIELD_NUMBER = 2;
    public const int STAR_FIELD_NUMBER = 3;
    public const int FORCE_FIELD_NUMBER = 4;
    public const int CAN_BS_FIELD_NUMBER = 5;
    public const int EQUIPS_FIELD_NUMBER = 6;
    public const int TALENT_FIELD_NUMBER = 7;
    
    private bool hasId;
    private int id_;

    private bool hasLv;
    private int lv_;

    private bool hasStar;
    private int star_;

    private bool hasForce;
    private int force_;

    private bool hasCanBS;
    private int canBS_;

    private bool hasEquips;
    private string equips_ = string.Empty;

    private bool hasTalent;
    private string talent_ = string.Empty;
    
    /// <summary>
    /// -1 marks the cached size as stale. Both the public setters and MergeFrom reset it.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public ChsHeroInfo() { }
    
    public bool HasId {
      get { return hasId; }
    }
    /// <summary>
    /// heroId is getter-only, unlike the other Id aliases, so it cannot be assigned.
    /// </summary>
    public int heroId { get { return Id; } }
    public int heroID { get { return Id; } set { Id = value; } }
    public int heroNid { get { return Id; } set { Id = value; } }
    public int m_Tid { get { return Id; } set { Id = value; } }
    public int HeroBinID { get { return Id; } set { Id = value; } }
    public int dopplegangerTempId { get { return Id; } set { Id = value; } }
    public int model { get { return Id; } set { Id = value; } }
    public int uid { get { return Id; } set { Id = value; } }
    /// <summary>
    /// Each writable alias above funnels into this property. A write sets the has-flag through
    /// SetId, so even writing 0 makes field 1 appear on the wire.
    /// </summary>
    public int Id {
      get { return id_; }
      set { SetId(value); }
    }
    public void SetId(int value) {
      hasId = true;
      memoizedSerializedSize = -1;
      id_ = value;
    }
    
    public bool HasLv {
      get { return hasLv; }
    }
    /// <summary>
    /// Three aliases over Lv; a write through any of them marks field 2 present.
    /// </summary>
    public int level { get { return Lv; } set { Lv = value; } }
    public int m_Level { get { return Lv; } set { Lv = value; } }
    public int Level { get { return Lv; } set { Lv = value; } }
    public int Lv {
      get { return lv_; }
      set { SetLv(value); }
    }
    public void SetLv(int value) {
      hasLv = true;
      memoizedSerializedSize = -1;
      lv_ = value;
    }
    
    public bool HasStar {
      get { return hasStar; }
    }
    /// <summary>
    /// Four aliases that share the star_ backing field; a write through any of them is a write to
    /// field 3.
    /// </summary>
    public int Quality { get { return Star; } set { Star = value; } }
    public int quality { get { return Star; } set { Star = value; } }
    public int star { get { return Star; } set { Star = value; } }
    public int mWakeup { get { return Star; } set { Star = value; } }
    public int Star {
      get { return star_; }
      set { SetStar(value); }
    }
    public void SetStar(int value) {
      hasStar = true;
      memoizedSerializedSize = -1;
      star_ = value;
    }
    
    public bool HasForce {
      get { return hasForce; }
    }
    /// <summary>
    /// Three aliases over Force, field 4.
    /// </summary>
    public int attPower { get { return Force; } set { Force = value; } }
    public int m_force { get { return Force; } set { Force = value; } }
    public int forceDisplay { get { return Force; } set { Force = value; } }
    public int Force {
      get { return force_; }
      set { SetForce(value); }
    }
    public void SetForce(int value) {
      hasForce = true;
      memoizedSerializedSize = -1;
      force_ = value;
    }
    
    public bool HasCanBS {
      get { return hasCanBS; }
    }
    /// <summary>
    /// CanBS, field 5, has no alias.
    /// </summary>
    public int CanBS {
      get { return canBS_; }
      set { SetCanBS(value); }
    }
    public void SetCanBS(int value) {
      hasCanBS = true;
      memoizedSerializedSize = -1;
      canBS_ = value;
    }
    
    public bool HasEquips {
      get { return hasEquips; }
    }
    /// <summary>
    /// Strings default to empty rather than null, so reading an unset Equips gives an empty string
    /// while HasEquips stays false.
    /// </summary>
    public string equipLst { get { return Equips; } set { Equips = value; } }
    public string equips { get { return Equips; } set { Equips = value; } }
    public string Equips {
      get { return equips_; }
      set { SetEquips(value); }
    }
    public void SetEquips(string value) {
      hasEquips = true;
      memoizedSerializedSize = -1;
      equips_ = value;
    }
    
    public bool HasTalent {
      get { return hasTalent; }
    }
    public string m_Talents { get { return Talent; } set { Talent = value; } }
    public string talents { get { return Talent; } set { Talent = value; } }
    public string Talent {
      get { return talent_; }
      set { SetTalent(value); }
    }
    public void SetTalent(string value) {
      hasTalent = true;
      memoizedSerializedSize = -1;
      talent_ = value;
    }
    
    /// <summary>
    /// Fields 8 to 11 keep their own private flags with no public Has property; only
    /// SerializedSize, WriteTo and MergeFrom read those flags.
    /// </summary>
    private bool hasFashionId_;
    private int fashionId_;
    /// <summary>Field 8, which the client reads and no other field of this message holds.</summary>
    public int fashionId { get { return fashionId_; } set { hasFashionId_ = true; fashionId_ = value; memoizedSerializedSize = -1; } }
    private bool hasDefenseAttrAdd_;
    private int defenseAttrAdd_;
    /// <summary>Field 9, which the client reads and no other field of this message holds.</summary>
    public int defenseAttrAdd { get { return defenseAttrAdd_; } set { hasDefenseAttrAdd_ = true; defenseAttrAdd_ = value; memoizedSerializedSize = -1; } }
    private bool hasM_Job_;
    private int m_Job_;
    /// <summary>Field 10, which the client reads and no other field of this message holds.</summary>
    public int m_Job { get { return m_Job_; } set { hasM_Job_ = true; m_Job_ = value; memoizedSerializedSize = -1; } }
    private bool hasName_;
    private string name_ = string.Empty;
    /// <summary>Field 11, which the client reads and no other field of this message holds.</summary>
    public string name { get { return name_; } set { hasName_ = true; name_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Sums fields 1 to 11 in number order. A string counts as tag, a varint length and the UTF-8
    /// bytes: an Equips of "abc" adds 1 + 1 + 3 = 5.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasId) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, Id);
        }
        if (HasLv) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, Lv);
        }
        if (HasStar) {
          size += pb::CodedOutputStream.ComputeInt32Size(3, Star);
        }
        if (HasForce) {
          size += pb::CodedOutputStream.ComputeInt32Size(4, Force);
        }
        if (HasCanBS) {
          size += pb::CodedOutputStream.ComputeInt32Size(5, CanBS);
        }
        if (HasEquips) {
          size += pb::CodedOutputStream.ComputeStringSize(6, Equips);
        }
        if (HasTalent) {
          size += pb::CodedOutputStream.ComputeStringSize(7, Talent);
        }
        // These four are tested on their private flags instead of Has properties but are counted
        // the same way as fields 1 to 7. Each tag still fits in one byte because every tag value
        // is below 128.
        if (hasFashionId_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, fashionId_);
        if (hasDefenseAttrAdd_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(9, defenseAttrAdd_);
        if (hasM_Job_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(10, m_Job_);
        if (hasName_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(11, name_);
        memoizedSerializedSize = size;
        return size;  
    }
    
    /// <summary>
    /// Emits fields 1 to 11 in ascending order under the same flags SerializedSize tests, so the
    /// written byte count equals the memo.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasId) {
        output.WriteInt32(1, Id);
      }
      if (HasLv) {
        output.WriteInt32(2, Lv);
      }
      if (HasStar) {
        output.WriteInt32(3, Star);
      }
      if (HasForce) {
        output.WriteInt32(4, Force);
      }
      if (HasCanBS) {
        output.WriteInt32(5, CanBS);
      }
      if (HasEquips) {
        output.WriteString(6, Equips);
      }
      if (HasTalent) {
        output.WriteString(7, Talent);
      }
      if (hasFashionId_) output.WriteInt32(8, fashionId_);
      if (hasDefenseAttrAdd_) output.WriteInt32(9, defenseAttrAdd_);
      if (hasM_Job_) output.WriteInt32(10, m_Job_);
      if (hasName_) output.WriteString(11, name_);
    }

    /// <summary>
    /// Clears the target's memo first, because cases 64 to 90 store straight into the backing
    /// fields and bypass the property setters that would otherwise clear it.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder_) {
      ChsHeroInfo builder = (ChsHeroInfo) builder_;
      builder.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch(tag) {
          case 0: {
            return builder;
          }
          case 8: {
            builder.Id = input.ReadInt32();
            break;
          }
          case 16: {
            builder.Lv = input.ReadInt32();
            break;
          }
          case 24: {
            builder.Star = input.ReadInt32();
            break;
          }
          case 32: {
            builder.Force = input.ReadInt32();
            break;
          }
          case 40: {
            builder.CanBS = input.ReadInt32();
            break;
          }
          case 50: {
            builder.Equips = input.ReadString();
            break;
          }
          case 58: {
            builder.Talent = input.ReadString();
            break;
          }
          // Tag 64 is field 8 as a varint (8 × 8 + 0). Tag 90 below is field 11 as a
          // length-delimited string (11 × 8 + 2).
          case 64: { builder.hasFashionId_ = true; builder.fashionId_ = input.ReadInt32(); break; }
          case 72: { builder.hasDefenseAttrAdd_ = true; builder.defenseAttrAdd_ = input.ReadInt32(); break; }
          case 80: { builder.hasM_Job_ = true; builder.m_Job_ = input.ReadInt32(); break; }
          case 90: { builder.hasName_ = true; builder.name_ = input.ReadString(); break; }
          // An unknown tag is consumed and dropped, so fields this class lacks do not stop the
          // read, but they are not kept for a later WriteTo.
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// No field is required, so any instance, even an empty one, counts as initialized.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
}
    
namespace com.elvitix.mo.message {
  /// <summary>
  /// Holds a hero's battle state in eight varint fields numbered 1 to 8, plus field 9 kept under a
  /// private flag. Each of the first seven main properties has one alias; Max_hp has none.
  /// </summary>
  [global::System.Serializable]
  public class ChsHeroState : PacketDistributed {
    
    public const int ID_FIELD_NUMBER = 1;
    public const int POS_FIELD_NUMBER = 2;
    public const int ENDING_SKILL_FIELD_NUMBER = 3;
    public const int TRANS_SKILL_FIELD_NUMBER = 4;
    public const int FORM_FIELD_NUMBER = 5;
    public const int HP_FIELD_NUMBER = 6;
    public const int MP_FIELD_NUMBER = 7;
    public const int MAX_HP_FIELD_NUMBER = 8;
    
    private bool hasId;
    private int id_;
    
    private bool hasPos;
    private int pos_;

    private bool hasEnding_skill;
    private int ending_skill_;

    private bool hasTrans_skill;
    private int trans_skill_;

    private bool hasForm;
    private int form_;

    private bool hasHp;
    private int hp_;

    private bool hasMp;
    private int mp_;

    private bool hasMax_hp;
    private int max_hp_;

    private int memoizedSerializedSize = -1;

    public ChsHeroState() { }
    
    public bool HasId {
      get { return hasId; }
    }
    /// <summary>
    /// m_HeroPos reads and writes Id, field 1.
    /// </summary>
    public int m_HeroPos { get { return Id; } set { Id = value; } }
    public int Id {
      get { return id_; }
      set { SetId(value); }
    }
    public void SetId(int value) {
      hasId = true;
      memoizedSerializedSize = -1;
      id_ = value;
    }
    
    public bool HasPos {
      get { return hasPos; }
    }
    public int m_PosX { get { return Pos; } set { Pos = value; } }
    public int Pos {
      get { return pos_; }
      set { SetPos(value); }
    }
    public void SetPos(int value) {
      hasPos = true;
      memoizedSerializedSize = -1;
      pos_ = value;
    }
    
    public bool HasEnding_skill {
      get { return hasEnding_skill; }
    }
    /// <summary>
    /// m_UltimateSkill maps to field 3 and m_TransformSkill below to field 4.
    /// </summary>
    public int m_UltimateSkill { get { return Ending_skill; } set { Ending_skill = value; } }
    public int Ending_skill {
      get { return ending_skill_; }
      set { SetEnding_skill(value); }
    }
    public void SetEnding_skill(int value) {
      hasEnding_skill = true;
      memoizedSerializedSize = -1;
      ending_skill_ = value;
    }
    
    public bool HasTrans_skill {
      get { return hasTrans_skill; }
    }
    public int m_TransformSkill { get { return Trans_skill; } set { Trans_skill = value; } }
    public int Trans_skill {
      get { return trans_skill_; }
      set { SetTrans_skill(value); }
    }
    public void SetTrans_skill(int value) {
      hasTrans_skill = true;
      memoizedSerializedSize = -1;
      trans_skill_ = value;
    }
    
    public bool HasForm {
      get { return hasForm; }
    }
    /// <summary>
    /// Here m_Job is an alias of Form and is written as field 5, whereas in ChsHeroInfo m_Job is
    /// its own field 10.
    /// </summary>
    public int m_Job { get { return Form; } set { Form = value; } }
    public int Form {
      get { return form_; }
      set { SetForm(value); }
    }
    public void SetForm(int value) {
      hasForm = true;
      memoizedSerializedSize = -1;
      form_ = value;
    }
    
    public bool HasHp {
      get { return hasHp; }
    }
    public int m_Hp { get { return Hp; } set { Hp = value; } }
    public int Hp {
      get { return hp_; }
      set { SetHp(value); }
    }
    public void SetHp(int value) {
      hasHp = true;
      memoizedSerializedSize = -1;
      hp_ = value;
    }
    
    public bool HasMp {
      get { return hasMp; }
    }
    public int m_Mp { get { return Mp; } set { Mp = value; } }
    public int Mp {
      get { return mp_; }
      set { SetMp(value); }
    }
    public void SetMp(int value) {
      hasMp = true;
      memoizedSerializedSize = -1;
      mp_ = value;
    }
    
    public bool HasMax_hp {
      get { return hasMax_hp; }
    }
    public int Max_hp {
      get { return max_hp_; }
      set { SetMax_hp(value); }
    }
    public void SetMax_hp(int value) {
      hasMax_hp = true;
      memoizedSerializedSize = -1;
      max_hp_ = value;
    }
    
    /// <summary>
    /// Field 9 is stored apart from fields 1 to 8 and is reached only through this property. The
    /// flag is set on any write, including 0.
    /// </summary>
    private bool hasM_SlashDamage_;
    private int m_SlashDamage_;
    /// <summary>Field 9, which the client reads and no other field of this message holds.</summary>
    public int m_SlashDamage { get { return m_SlashDamage_; } set { hasM_SlashDamage_ = true; m_SlashDamage_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Each field here is a varint, so each present field adds one tag byte plus 1 to 10 value
    /// bytes. With only Hp = 1000 set, the total is 1 + 2 = 3.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasId) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, Id);
        }
        if (HasPos) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, Pos);
        }
        if (HasEnding_skill) {
          size += pb::CodedOutputStream.ComputeInt32Size(3, Ending_skill);
        }
        if (HasTrans_skill) {
          size += pb::CodedOutputStream.ComputeInt32Size(4, Trans_skill);
        }
        if (HasForm) {
          size += pb::CodedOutputStream.ComputeInt32Size(5, Form);
        }
        if (HasHp) {
          size += pb::CodedOutputStream.ComputeInt32Size(6, Hp);
        }
        if (HasMp) {
          size += pb::CodedOutputStream.ComputeInt32Size(7, Mp);
        }
        if (HasMax_hp) {
          size += pb::CodedOutputStream.ComputeInt32Size(8, Max_hp);
        }
        if (hasM_SlashDamage_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(9, m_SlashDamage_);
        memoizedSerializedSize = size;
        return size;  
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasId) {
        output.WriteInt32(1, Id);
      }
      if (HasPos) {
        output.WriteInt32(2, Pos);
      }
      if (HasEnding_skill) {
        output.WriteInt32(3, Ending_skill);
      }
      if (HasTrans_skill) {
        output.WriteInt32(4, Trans_skill);
      }
      if (HasForm) {
        output.WriteInt32(5, Form);
      }
      if (HasHp) {
        output.WriteInt32(6, Hp);
      }
      if (HasMp) {
        output.WriteInt32(7, Mp);
      }
      if (HasMax_hp) {
        output.WriteInt32(8, Max_hp);
      }
      if (hasM_SlashDamage_) output.WriteInt32(9, m_SlashDamage_);
    }

    /// <summary>
    /// Clears the memo up front because tag 72 writes field 9 directly, skipping the setter that
    /// would do so.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder_) {
      ChsHeroState builder = (ChsHeroState) builder_;
      builder.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch(tag) {
          case 0: {
            return builder;
          }
          case 8: {
            builder.Id = input.ReadInt32();
            break;
          }
          case 16: {
            builder.Pos = input.ReadInt32();
            break;
          }
          case 24: {
            builder.Ending_skill = input.ReadInt32();
            break;
          }
          case 32: {
            builder.Trans_skill = input.ReadInt32();
            break;
          }
          case 40: {
            builder.Form = input.ReadInt32();
            break;
          }
          // Tags 48, 56 and 64 are fields 6, 7 and 8 as varints (field number × 8).
          case 48: {
            builder.Hp = input.ReadInt32();
            break;
          }
          case 56: {
            builder.Mp = input.ReadInt32();
            break;
          }
          case 64: {
            builder.Max_hp = input.ReadInt32();
            break;
          }
          case 72: { builder.hasM_SlashDamage_ = true; builder.m_SlashDamage_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Nothing is required here, so this returns true for every instance.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
}
    
namespace com.elvitix.mo.message {
  /// <summary>
  /// Pairs a ChsHeroInfo with an ArtifactInfo, each created as an empty instance so the getters do
  /// not return null before a set.
  /// </summary>
  [global::System.Serializable]
  public class ChsObjDetail : PacketDistributed {
    
    public const int HERO_DETAIL_FIELD_NUMBER = 1;
    public const int ARTIFACT_DETAIL_FIELD_NUMBER = 2;
    
    private bool hasHeroDetail;
    /// <summary>
    /// Starts as an empty instance, so HeroDetail stays non-null unless a caller assigns null.
    /// </summary>
    private com.elvitix.mo.message.ChsHeroInfo heroDetail_ = new global::com.elvitix.mo.message.ChsHeroInfo();

    private bool hasArtifactDetail;
    private com.elvitix.mo.message.ArtifactInfo artifactDetail_ = new global::com.elvitix.mo.message.ArtifactInfo();
    
    private int memoizedSerializedSize = -1;

    public ChsObjDetail() { }
    
    /// <summary>
    /// haveHeroDetail reports the same flag as HasHeroDetail.
    /// </summary>
    public bool haveHeroDetail { get { return HasHeroDetail; } }
    public bool HasHeroDetail {
      get { return hasHeroDetail; }
    }
    public com.elvitix.mo.message.ChsHeroInfo heroDetail { get { return HeroDetail; } set { HeroDetail = value; } }
    public com.elvitix.mo.message.ChsHeroInfo mChsHero { get { return HeroDetail; } set { HeroDetail = value; } }
    public com.elvitix.mo.message.ChsHeroInfo HeroDetail {
      get { return heroDetail_; }
      set { SetHeroDetail(value); }
    }
    /// <summary>
    /// Stores the given reference, so the object is shared with the caller rather than copied.
    /// </summary>
    public void SetHeroDetail(com.elvitix.mo.message.ChsHeroInfo value) {
      hasHeroDetail = true;
      memoizedSerializedSize = -1;
      heroDetail_ = value;
    }
    
    /// <summary>
    /// haveArtifactDetail, artifactDetail and mArtifact map onto field 2.
    /// </summary>
    public bool haveArtifactDetail { get { return HasArtifactDetail; } }
    public bool HasArtifactDetail {
      get { return hasArtifactDetail; }
    }
    public com.elvitix.mo.message.ArtifactInfo artifactDetail { get { return ArtifactDetail; } set { ArtifactDetail = value; } }
    public com.elvitix.mo.message.ArtifactInfo mArtifact { get { return ArtifactDetail; } set { ArtifactDetail = value; } }
    public com.elvitix.mo.message.ArtifactInfo ArtifactDetail {
      get { return artifactDetail_; }
      set { SetArtifactDetail(value); }
    }
    public void SetArtifactDetail(com.elvitix.mo.message.ArtifactInfo value) {
      hasArtifactDetail = true;
      memoizedSerializedSize = -1;
      artifactDetail_ = value;
    }
    
    /// <summary>
    /// Counts both sub-messages whether or not their has-flags are set. An unset hero detail is an
    /// empty ChsHeroInfo of size 0, so it adds tag 10 and a zero length byte, 2 bytes in all.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        int msgSize = HeroDetail.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        msgSize = ArtifactDetail.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        memoizedSerializedSize = size;
        return size;  
    }
    
    /// <summary>
    /// Writes both sub-messages unconditionally, matching SerializedSize. Each gets a tag, its size
    /// as a varint, then its body.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) HeroDetail.SerializedSize());
      HeroDetail.WriteTo(output);
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) ArtifactDetail.SerializedSize());
      ArtifactDetail.WriteTo(output);
    }

    /// <summary>
    /// A second tag 10 or 18 replaces the earlier sub-message instead of merging into it, because
    /// each case builds a fresh instance and assigns it.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder_) {
      ChsObjDetail builder = (ChsObjDetail) builder_;
      while (true) {
        uint tag = input.ReadTag();
        switch(tag) {
          case 0: {
            return builder;
          }
          case 10: {
            com.elvitix.mo.message.ChsHeroInfo subBuilder = new com.elvitix.mo.message.ChsHeroInfo();
            input.ReadMessage(subBuilder);
            builder.HeroDetail = subBuilder;
            break;
          }
          case 18: {
            com.elvitix.mo.message.ArtifactInfo subBuilder = new com.elvitix.mo.message.ArtifactInfo();
            input.ReadMessage(subBuilder);
            builder.ArtifactDetail = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Only sub-messages whose has-flag is set are checked.
    /// </summary>
    public override bool IsInitialized() {
      if (HasHeroDetail) {
        if (!HeroDetail.IsInitialized()) return false;
      }
      if (HasArtifactDetail) {
        if (!ArtifactDetail.IsInitialized()) return false;
      }
      return true;
    }
  }

}
    
namespace com.elvitix.mo.message {
  /// <summary>
  /// Carries three RankNode sub-messages under fields 1 to 3, each starting as an empty instance.
  /// </summary>
  [global::System.Serializable]
  public class GodsWarsEnes : PacketDistributed {
    
    public const int NODE_A_FIELD_NUMBER = 1;
    public const int NODE_B_FIELD_NUMBER = 2;
    public const int NODE_C_FIELD_NUMBER = 3;
    
    private bool hasNodeA;
    private com.elvitix.mo.message.RankNode nodeA_ = new global::com.elvitix.mo.message.RankNode();

    private bool hasNodeB;
    private com.elvitix.mo.message.RankNode nodeB_ = new global::com.elvitix.mo.message.RankNode();

    private bool hasNodeC;
    private com.elvitix.mo.message.RankNode nodeC_ = new global::com.elvitix.mo.message.RankNode();
    
    private int memoizedSerializedSize = -1;

    public GodsWarsEnes() { }
    
    /// <summary>
    /// noLower reports HasNodeA, and higher reads and writes NodeA.
    /// </summary>
    public bool noLower { get { return HasNodeA; } }
    public bool HasNodeA {
      get { return hasNodeA; }
    }
    public com.elvitix.mo.message.RankNode higher { get { return NodeA; } set { NodeA = value; } }
    public com.elvitix.mo.message.RankNode NodeA {
      get { return nodeA_; }
      set { SetNodeA(value); }
    }
    public void SetNodeA(com.elvitix.mo.message.RankNode value) {
      hasNodeA = true;
      memoizedSerializedSize = -1;
      nodeA_ = value;
    }
    
    /// <summary>
    /// noHigher reports HasNodeB, and lower maps to NodeB.
    /// </summary>
    public bool noHigher { get { return HasNodeB; } }
    public bool HasNodeB {
      get { return hasNodeB; }
    }
    public com.elvitix.mo.message.RankNode lower { get { return NodeB; } set { NodeB = value; } }
    public com.elvitix.mo.message.RankNode NodeB {
      get { return nodeB_; }
      set { SetNodeB(value); }
    }
    public void SetNodeB(com.elvitix.mo.message.RankNode value) {
      hasNodeB = true;
      memoizedSerializedSize = -1;
      nodeB_ = value;
    }
    
    /// <summary>
    /// hasLower2 and lower2 map to field 3, NodeC.
    /// </summary>
    public bool hasLower2 { get { return HasNodeC; } }
    public bool HasNodeC {
      get { return hasNodeC; }
    }
    public com.elvitix.mo.message.RankNode lower2 { get { return NodeC; } set { NodeC = value; } }
    public com.elvitix.mo.message.RankNode NodeC {
      get { return nodeC_; }
      set { SetNodeC(value); }
    }
    public void SetNodeC(com.elvitix.mo.message.RankNode value) {
      hasNodeC = true;
      memoizedSerializedSize = -1;
      nodeC_ = value;
    }
    
    /// <summary>
    /// All three nodes are counted whether set or not. Each adds a one-byte tag, a varint length
    /// and the node's own size.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        int msgSize = NodeA.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        msgSize = NodeB.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        msgSize = NodeC.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        memoizedSerializedSize = size;
        return size;  
    }
    
    /// <summary>
    /// Emits nodes A, B and C in order, each as tag, varint length and body. Each length comes from
    /// the node's SerializedSize, which must equal what its WriteTo produces.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) NodeA.SerializedSize());
      NodeA.WriteTo(output);
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) NodeB.SerializedSize());
      NodeB.WriteTo(output);
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) NodeC.SerializedSize());
      NodeC.WriteTo(output);
    }

    /// <summary>
    /// Tags 10, 18 and 26 are fields 1 to 3 as length-delimited (field × 8 + 2). Each decodes into
    /// a new RankNode that replaces the current one.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder_) {
      GodsWarsEnes builder = (GodsWarsEnes) builder_;
      while (true) {
        uint tag = input.ReadTag();
        switch(tag) {
          case 0: {
            return builder;
          }
          case 10: {
            com.elvitix.mo.message.RankNode subBuilder = new com.elvitix.mo.message.RankNode();
            input.ReadMessage(subBuilder);
            builder.NodeA = subBuilder;
            break;
          }
          case 18: {
            com.elvitix.mo.message.RankNode subBuilder = new com.elvitix.mo.message.RankNode();
            input.ReadMessage(subBuilder);
            builder.NodeB = subBuilder;
            break;
          }
          case 26: {
            com.elvitix.mo.message.RankNode subBuilder = new com.elvitix.mo.message.RankNode();
            input.ReadMessage(subBuilder);
            builder.NodeC = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Checks only the nodes whose has-flag is set.
    /// </summary>
    public override bool IsInitialized() {
      if (HasNodeA) {
        if (!NodeA.IsInitialized()) return false;
      }
      if (HasNodeB) {
        if (!NodeB.IsInitialized()) return false;
      }
      if (HasNodeC) {
        if (!NodeC.IsInitialized()) return false;
      }
      return true;
    }
  }

}
    
namespace com.elvitix.mo.message {
  /// <summary>
  /// Carries one operation: a type, a sender field, a repeated list of target ints, a repeated list
  /// of ChsObjDetail, a flags int and a delay. Either list grows only through AddTarget and
  /// AddObjDetail, which clear the memo.
  /// </summary>
  [global::System.Serializable]
  public class OpCommand : PacketDistributed {
    
    public const int OP_TYPE_FIELD_NUMBER = 1;
    public const int FROM_FIELD_NUMBER = 2;
    public const int TARGET_FIELD_NUMBER = 3;
    public const int OBJ_DETAIL_FIELD_NUMBER = 4;
    public const int IN_FLAGS_FIELD_NUMBER = 5;
    public const int DELAY_TIME_FIELD_NUMBER = 6;
    
    private bool hasOpType;
    private int opType_;

    private bool hasFrom;
    private int from_;
    
    /// <summary>
    /// Repeated int32 field 3; values are kept in arrival order.
    /// </summary>
    private pbc::PopsicleList<int> target_ =
      new pbc::PopsicleList<int>();

    private pbc::PopsicleList<global::com.elvitix.mo.message.ChsObjDetail> objDetail_ =
      new pbc::PopsicleList<global::com.elvitix.mo.message.ChsObjDetail>();

    private bool hasInFlags;
    private int inFlags_;

    private bool hasDelayTime;
    private int delayTime_;
    
    private int memoizedSerializedSize = -1;

    /// <summary>The operation types under the names the local arena opponent uses.</summary>
    public enum Command { opLineupReady = OpID.op_ready, opShowHeros = OpID.op_choseHero, opChooseHero = OpID.op_choseResult, opReady = OpID.op_battleready, opChoosePetBegin = OpID.op_chsArtifact }
    /// <summary>Number the local arena opponent gives its commands; not on the wire.</summary>
    public int mIndex { get; set; }
    public OpCommand() { }
    
    public bool HasOpType {
      get { return hasOpType; }
    }
    public int opID { get { return OpType; } set { OpType = value; } }
    public int mCommand { get { return OpType; } set { OpType = value; } }
    /// <summary>
    /// The setter goes through SetId, which marks field 1 present; opID and mCommand above write
    /// the same field.
    /// </summary>
    public int OpType {
      get { return opType_; }
      set { SetId(value); }
    }
    public void SetId(int value) {
      hasOpType = true;
      memoizedSerializedSize = -1;
      opType_ = value;
    }
    
    public bool HasFrom {
      get { return hasFrom; }
    }
    /// <summary>
    /// fromSeat and mModulePrefix both map to field 2.
    /// </summary>
    public int fromSeat { get { return From; } set { From = value; } }
    public int mModulePrefix { get { return From; } set { From = value; } }
    public int From {
      get { return from_; }
      set { SetFrom(value); }
    }
    public void SetFrom(int value) {
      hasFrom = true;
      memoizedSerializedSize = -1;
      from_ = value;
    }
    
    /// <summary>
    /// objList is an alias for the read-only target view.
    /// </summary>
    public IList<int> objList { get { return TargetList; } }
    public IList<int> TargetList {
      get { return pbc::Lists.AsReadOnly(target_); }
    }
    public int objCount { get { return TargetCount; } }
    public int TargetCount {
      get { return target_.Count; }
    }

    /// <summary>
    /// Index must lie between 0 and TargetCount minus 1.
    /// </summary>
    public int GetTarget(int index) {
      return target_[index];
    }
    /// <summary>
    /// Appends one target. Duplicates are kept, and each is written as its own tag-24 entry.
    /// </summary>
    public void AddTarget(int value) {
		    target_.Add(value);
		    memoizedSerializedSize = -1;
    }

    /// <summary>
    /// Two aliases for the read-only detail view; neither allows adding.
    /// </summary>
    public IList<global::com.elvitix.mo.message.ChsObjDetail> objDetailList { get { return ObjDetailList; } }
    public IList<global::com.elvitix.mo.message.ChsObjDetail> mObjs { get { return ObjDetailList; } }
    public IList<global::com.elvitix.mo.message.ChsObjDetail> ObjDetailList {
      get { return pbc::Lists.AsReadOnly(objDetail_); }
    }
    public int objDetailCount { get { return ObjDetailCount; } }
    public int mObjLen { get { return ObjDetailCount; } }
    public int ObjDetailCount {
      get { return objDetail_.Count; }
    }

    public global::com.elvitix.mo.message.ChsObjDetail GetObjDetail(int index) {
      return objDetail_[index];
    }
    public void AddObjDetail(global::com.elvitix.mo.message.ChsObjDetail value) {
		    objDetail_.Add(value);
		    memoizedSerializedSize = -1;
    }
    
    public bool HasInFlags {
      get { return hasInFlags; }
    }
    /// <summary>
    /// flags and mFlags alias InFlags, whose setter runs SetFlags and marks field 5 present.
    /// </summary>
    public int flags { get { return InFlags; } set { InFlags = value; } }
    public int mFlags { get { return InFlags; } set { InFlags = value; } }
    public int InFlags {
      get { return inFlags_; }
      set { SetFlags(value); }
    }
    public void SetFlags(int value) {
      hasInFlags = true;
      memoizedSerializedSize = -1;
      inFlags_ = value;
    }
    
    public bool HasDelayTime {
      get { return hasDelayTime; }
    }
    /// <summary>
    /// delay is an alias; a write marks field 6 present.
    /// </summary>
    public int delay { get { return DelayTime; } set { DelayTime = value; } }
    public int DelayTime {
      get { return delayTime_; }
      set { SetDelayTime(value); }
    }
    public void SetDelayTime(int value) {
      hasDelayTime = true;
      memoizedSerializedSize = -1;
      delayTime_ = value;
    }
    
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasOpType) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, OpType);
        }
        if (HasFrom) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, From);
        }
        {
          // Targets are written unpacked, one tag per value. Each field-3 tag is one byte, hence 1
          // times the count, and each value adds 1 to 10 bytes. Targets 5 and -1 give 1 + 10 value
          // bytes plus 2 tag bytes, 13 in all.
          int dataSize = 0;
          foreach (int element in TargetList) {
            dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
          }
          size += dataSize;
          size += 1 * target_.Count;
        }
        // Each detail adds tag 4 (one byte), its size as a varint and its body.
        foreach (com.elvitix.mo.message.ChsObjDetail element in ObjDetailList) {
          int msgSize = element.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        }
        if (HasInFlags) {
          size += pb::CodedOutputStream.ComputeInt32Size(5, InFlags);
        }
        if (HasDelayTime) {
          size += pb::CodedOutputStream.ComputeInt32Size(6, DelayTime);
        }
        memoizedSerializedSize = size;
        return size;  
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasOpType) {
        output.WriteInt32(1, OpType);
      }
      if (HasFrom) {
        output.WriteInt32(2, From);
      }
      if (target_.Count > 0) {
        // Writes one field-3 entry per target in list order, matching the unpacked count in
        // SerializedSize.
        foreach (int element in TargetList) {
          output.WriteInt32(3, element);
        }
      }
      foreach (com.elvitix.mo.message.ChsObjDetail element in ObjDetailList) {
        output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      if (HasInFlags) {
        output.WriteInt32(5, InFlags);
      }
      if (HasDelayTime) {
        output.WriteInt32(6, DelayTime);
      }
    }

    /// <summary>
    /// Scalars overwrite on repeat, while tags 24 and 34 append to their lists, so merging into an
    /// instance that already holds targets adds after them.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder_) {
      OpCommand builder = (OpCommand) builder_;
      while (true) {
        uint tag = input.ReadTag();
        switch(tag) {
          case 0: {
            return builder;
          }
          case 8: {
            builder.OpType = input.ReadInt32();
            break;
          }
          case 16: {
            builder.From = input.ReadInt32();
            break;
          }
          // Only the unpacked form, tag 24, is matched; any other tag for field 3 falls to the
          // default case and is skipped.
          case 24: {
            builder.AddTarget(input.ReadInt32());
            break;
          }
          case 34: {
            com.elvitix.mo.message.ChsObjDetail subBuilder = new com.elvitix.mo.message.ChsObjDetail();
            input.ReadMessage(subBuilder);
            builder.AddObjDetail(subBuilder);
            break;
          }
          case 40: {
            builder.InFlags = input.ReadInt32();
            break;
          }
          case 48: {
            builder.DelayTime = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Checks each detail in order and stops at the first that fails; with no details the result is
    /// true.
    /// </summary>
    public override bool IsInitialized() {
      foreach (com.elvitix.mo.message.ChsObjDetail element in ObjDetailList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }

}
    
namespace com.elvitix.mo.message {
  /// <summary>
  /// Holds a PRankEntry under field 2 and a HeroLineup under field 3. No field 1 is defined, so a
  /// field-1 tag is skipped on read.
  /// </summary>
  [global::System.Serializable]
  public class PArenaInfo : PacketDistributed {
    
    public const int RANK_ENTRY_FIELD_NUMBER = 2;
    public const int LINEUP_FIELD_NUMBER = 3;
    
    private bool hasRankEntry;
    private com.elvitix.mo.message.PRankEntry rankEntry_ = new global::com.elvitix.mo.message.PRankEntry();

    private bool hasLineup;
    private com.elvitix.mo.message.HeroLineup lineup_ = new global::com.elvitix.mo.message.HeroLineup();
    
    private int memoizedSerializedSize = -1;

    public PArenaInfo() { }
    
    public bool HasRankEntry {
      get { return hasRankEntry; }
    }
    /// <summary>
    /// ladderInfo is a getter-only alias; assignment must go through RankEntry or SetRankEntry.
    /// </summary>
    public com.elvitix.mo.message.PRankEntry ladderInfo { get { return RankEntry; } }
    public com.elvitix.mo.message.PRankEntry RankEntry {
      get { return rankEntry_; }
      set { SetRankEntry(value); }
    }
    public void SetRankEntry(com.elvitix.mo.message.PRankEntry value) {
      hasRankEntry = true;
      memoizedSerializedSize = -1;
      rankEntry_ = value;
    }
    
    public bool HasLineup {
      get { return hasLineup; }
    }
    /// <summary>
    /// lienUp is a getter-only alias of Lineup.
    /// </summary>
    public com.elvitix.mo.message.HeroLineup lienUp { get { return Lineup; } }
    public com.elvitix.mo.message.HeroLineup Lineup {
      get { return lineup_; }
      set { SetLineup(value); }
    }
    public void SetLineup(com.elvitix.mo.message.HeroLineup value) {
      hasLineup = true;
      memoizedSerializedSize = -1;
      lineup_ = value;
    }
    
    /// <summary>
    /// Both sub-messages are counted even when unset, since each starts as an empty instance. The
    /// tags for fields 2 and 3 are one byte each.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        int msgSize = RankEntry.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        msgSize = Lineup.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        memoizedSerializedSize = size;
        return size;  
    }
    
    /// <summary>
    /// Writes field 2 before field 3, matching the order SerializedSize counts.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) RankEntry.SerializedSize());
      RankEntry.WriteTo(output);
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Lineup.SerializedSize());
      Lineup.WriteTo(output);
    }

    /// <summary>
    /// Tags 18 and 26 are fields 2 and 3, length-delimited. Each occurrence replaces the held
    /// sub-message with a newly decoded one.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder_) {
      PArenaInfo builder = (PArenaInfo) builder_;
      while (true) {
        uint tag = input.ReadTag();
        switch(tag) {
          case 0: {
            return builder;
          }
          case 18: {
            com.elvitix.mo.message.PRankEntry subBuilder = new com.elvitix.mo.message.PRankEntry();
            input.ReadMessage(subBuilder);
            builder.RankEntry = subBuilder;
            break;
          }
          case 26: {
            com.elvitix.mo.message.HeroLineup subBuilder = new com.elvitix.mo.message.HeroLineup();
            input.ReadMessage(subBuilder);
            builder.Lineup = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Checks only the sub-messages whose has-flag is set.
    /// </summary>
    public override bool IsInitialized() {
      if (HasRankEntry) {
        if (!RankEntry.IsInitialized()) return false;
      }
      if (HasLineup) {
        if (!Lineup.IsInitialized()) return false;
      }
      return true;
    }
  }
}
