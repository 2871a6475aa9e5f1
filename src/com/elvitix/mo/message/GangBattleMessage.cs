/*
 * Declares the server-to-client messages for a gang battle feature and encodes each one by hand in
 * protocol buffer wire format through the Google.ProtocolBuffers coded streams. In every class,
 * setters or Add methods store a value, flag it as present and clear a cached byte count;
 * SerializedSize walks the present fields to rebuild that count; WriteTo emits the same fields in
 * the same order, with nested messages prefixed by their length; MergeFrom reads tags until the
 * end of input and routes each known tag to its field. IsInitialized reports whether the fields a
 * message treats as required are present. Many classes also expose second names, such as
 * uiWinGangId for Id, that read and write the same stored field.
 */
using pb = global::Google.ProtocolBuffers;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
  /// <summary>
  /// Battle match result with eight fields, field 3 being a repeated list of
  /// GangBattleMatchNumberInfo entries; IsInitialized treats only Countdown and Nomatch, plus each
  /// listed entry's own check, as required.
  /// </summary>
  [global::System.Serializable]
  public class SCGangBattleMatch : PacketDistributed {
    public SCGangBattleMatch() { }
    /// <summary>
    /// -1 means no size is cached; a real size is zero or more, so -1 cannot collide with one, and
    /// an empty message caches 0.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// The case labels in MergeFrom are literal tags derived from these numbers (field &lt;&lt; 3 |
    /// wire type), so renumbering a field here needs a matching change there.
    /// </summary>
    public const int IDFIELD_NUMBER = 1;
    /// <summary>
    /// _hasId separates an explicit 0 from a value never set: after SetId(0), SerializedSize still
    /// counts field 1 and WriteTo still emits it.
    /// </summary>
    private bool _hasId;
    private int id_ = 0;
    public bool HasId {
      get { return _hasId; }
    }
    /// <summary>
    /// uiWinGangId is a second name for Id; writing it goes through SetId, so it also marks the
    /// field present and clears the cached size.
    /// </summary>
    public int uiWinGangId { get { return Id; } set { Id = value; } }
    public int Id {
      get { return id_; }
      set { SetId(value); }
    }
    /// <summary>
    /// Clearing memoizedSerializedSize here keeps a size cached by SerializedSize in step with the
    /// stored value; assigning id_ directly would leave the old count in place.
    /// </summary>
    public void SetId(int value) {
      _hasId = true;
      memoizedSerializedSize = -1;
      id_ = value;
    }

    public const int NAMEFIELD_NUMBER = 2;
    private bool _hasName;
    private string name_ = string.Empty;
    public bool HasName {
      get { return _hasName; }
    }
    /// <summary>
    /// defenceGangName_ and enemyName are both further names for Name; a write through any of the
    /// three replaces the one stored string.
    /// </summary>
    public string defenceGangName_ { get { return Name; } set { Name = value; } }
    public string enemyName { get { return Name; } set { Name = value; } }
    public string Name {
      get { return name_; }
      set { SetName(value); }
    }
    public void SetName(string value) {
      _hasName = true;
      memoizedSerializedSize = -1;
      name_ = value;
    }

    public const int NUMBERFIELD_NUMBER = 3;
    /// <summary>
    /// Repeated field 3; entries stay in insertion order, which is the order WriteTo emits them and
    /// MergeFrom appends them, and duplicates are kept.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GangBattleMatchNumberInfo> number_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GangBattleMatchNumberInfo>();
    public scg::IList<global::com.elvitix.mo.message.GangBattleMatchNumberInfo> matchNumList_ { get { return NumberList; } }
    /// <summary>
    /// Returns a read-only list, so outside code appends only through AddNumber, which also clears
    /// the cached size.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.GangBattleMatchNumberInfo> NumberList {
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(number_); }
    }
    public int numbers { get { return NumberCount; } }
    public int NumberCount {
      get { return number_.Count; }
    }
    /// <summary>
    /// No bounds check here; an index outside 0 to NumberCount - 1 fails inside the list itself.
    /// </summary>
    public global::com.elvitix.mo.message.GangBattleMatchNumberInfo GetNumber(int index) {
      return number_[index];
    }
    /// <summary>
    /// Only this message's cached size is cleared; an entry changed after it was added is not
    /// reflected in a size this message has already cached.
    /// </summary>
    public void AddNumber(global::com.elvitix.mo.message.GangBattleMatchNumberInfo value) {
      number_.Add(value);
      memoizedSerializedSize = -1;
    }

    public const int COUNTDOWNFIELD_NUMBER = 4;
    private bool _hasCountdown;
    private int countdown_ = 0;
    public bool HasCountdown {
      get { return _hasCountdown; }
    }
    public int Countdown {
      get { return countdown_; }
      set { SetCountdown(value); }
    }
    public void SetCountdown(int value) {
      _hasCountdown = true;
      memoizedSerializedSize = -1;
      countdown_ = value;
    }

    public const int NOMATCHFIELD_NUMBER = 5;
    private bool _hasNomatch;
    private int nomatch_ = 0;
    public bool HasNomatch {
      get { return _hasNomatch; }
    }
    /// <summary>
    /// match_res is another name for Nomatch, one of the two scalars IsInitialized requires.
    /// </summary>
    public int match_res { get { return Nomatch; } set { Nomatch = value; } }
    public int Nomatch {
      get { return nomatch_; }
      set { SetNomatch(value); }
    }
    public void SetNomatch(int value) {
      _hasNomatch = true;
      memoizedSerializedSize = -1;
      nomatch_ = value;
    }

    public const int MYHPFIELD_NUMBER = 6;
    private bool _hasMyhp;
    /// <summary>
    /// Both HP fields are 64-bit and written as int64 varints; a negative value takes ten bytes
    /// plus the one-byte tag.
    /// </summary>
    private long myhp_ = 0L;
    public bool HasMyhp {
      get { return _hasMyhp; }
    }
    public long attackGangHP_ { get { return Myhp; } set { Myhp = value; } }
    public long Myhp {
      get { return myhp_; }
      set { SetMyhp(value); }
    }
    public void SetMyhp(long value) {
      _hasMyhp = true;
      memoizedSerializedSize = -1;
      myhp_ = value;
    }

    public const int ENEMYHPFIELD_NUMBER = 7;
    private bool _hasEnemyhp;
    private long enemyhp_ = 0L;
    public bool HasEnemyhp {
      get { return _hasEnemyhp; }
    }
    public long defenceGangHP_ { get { return Enemyhp; } set { Enemyhp = value; } }
    public long Enemyhp {
      get { return enemyhp_; }
      set { SetEnemyhp(value); }
    }
    public void SetEnemyhp(long value) {
      _hasEnemyhp = true;
      memoizedSerializedSize = -1;
      enemyhp_ = value;
    }

    public const int ERRORFIELD_NUMBER = 8;
    private bool _hasError;
    private int error_ = 0;
    public bool HasError {
      get { return _hasError; }
    }
    /// <summary>
    /// result is another name for Error, field 8.
    /// </summary>
    public int result { get { return Error; } set { Error = value; } }
    public int Error {
      get { return error_; }
      set { SetError(value); }
    }
    public void SetError(int value) {
      _hasError = true;
      memoizedSerializedSize = -1;
      error_ = value;
    }

    public override int SerializedSize() {
      // The size is cached after the first call, and each setter resets it.
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      // Each present scalar costs one tag byte (field numbers 1 to 15 fit in one) plus its varint,
      // so Id = 300 costs 1 + 2 = 3 bytes; an unset Id costs nothing.
      if (HasId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Id);
      }
      if (HasName) {
        // A string costs tag + length varint + its UTF-8 bytes, so "abc" costs 1 + 1 + 3 = 5; the
        // length counts bytes, not chars.
        size += pb::CodedOutputStream.ComputeStringSize(2, Name);
      }
      foreach(global::com.elvitix.mo.message.GangBattleMatchNumberInfo element in NumberList) {
        int serializedSize = element.SerializedSize();
        // Each entry is framed as tag + length + body: a 10-byte entry adds 1 + 1 + 10 = 12, a
        // 200-byte one adds 1 + 2 + 200 = 203, since lengths from 128 need a second varint byte.
        // An empty list adds nothing.
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
      }
      if (HasCountdown) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, Countdown);
      }
      if (HasNomatch) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, Nomatch);
      }
      if (HasMyhp) {
        size += pb::CodedOutputStream.ComputeInt64Size(6, Myhp);
      }
      if (HasEnemyhp) {
        size += pb::CodedOutputStream.ComputeInt64Size(7, Enemyhp);
      }
      if (HasError) {
        size += pb::CodedOutputStream.ComputeInt32Size(8, Error);
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      // Sizing first walks every nested entry before any byte is written. WriteTo does not consult
      // IsInitialized, so a message without Countdown or Nomatch is written with those fields
      // absent.
      int size = SerializedSize();
      // The field order and presence tests here match SerializedSize, so the bytes written equal
      // the cached count.
      if (HasId) {
        output.WriteInt32(1, Id);
      }
      if (HasName) {
        output.WriteString(2, Name);
      }
      foreach (global::com.elvitix.mo.message.GangBattleMatchNumberInfo element in NumberList) {
        // The length prefix and the bytes that element.WriteTo produces come from the same element
        // in the same pass, so the reader can bound the entry by that length.
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      if (HasCountdown) {
        output.WriteInt32(4, Countdown);
      }
      if (HasNomatch) {
        output.WriteInt32(5, Nomatch);
      }
      if (HasMyhp) {
        output.WriteInt64(6, Myhp);
      }
      if (HasEnemyhp) {
        output.WriteInt64(7, Enemyhp);
      }
      if (HasError) {
        output.WriteInt32(8, Error);
      }
    }

    /// <summary>
    /// Fills and returns the message passed as extensionRegistry, not this; any other
    /// PacketDistributed type makes the cast throw InvalidCastException. A scalar read again
    /// overwrites the earlier value, while list entries append, so merging into a used instance
    /// adds to its lists.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCGangBattleMatch _this = (SCGangBattleMatch) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        // Tags that match no case have their payload skipped by default.
        switch (tag) {
          // ReadTag yields 0 at the end of the input, which is the only way out of the loop.
          case 0: {
            return _this;
          }
          // Tags are field number << 3 | wire type: 8 is field 1 as a varint, 18 is field 2
          // length-delimited, 26 is field 3 length-delimited; the same field sent with another
          // wire type matches no case and is skipped.
          case 8: {
            _this.Id = input.ReadInt32();
            break;
          }
          case 18: {
            _this.Name = input.ReadString();
            break;
          }
          // input.ReadMessage fills a fresh entry, which is then appended through AddNumber so the
          // cached size is cleared.
          case 26: {
            global::com.elvitix.mo.message.GangBattleMatchNumberInfo subBuilder = new global::com.elvitix.mo.message.GangBattleMatchNumberInfo();
            input.ReadMessage(subBuilder);
            _this.AddNumber(subBuilder);
            break;
          }
          case 32: {
            _this.Countdown = input.ReadInt32();
            break;
          }
          case 40: {
            _this.Nomatch = input.ReadInt32();
            break;
          }
          case 48: {
            _this.Myhp = input.ReadInt64();
            break;
          }
          case 56: {
            _this.Enemyhp = input.ReadInt64();
            break;
          }
          case 64: {
            _this.Error = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Countdown and Nomatch must be present and every entry must pass its own check; Id, Name,
    /// both HP values and Error may be absent, and an empty list passes.
    /// </summary>
    public override bool IsInitialized() {
      foreach (global::com.elvitix.mo.message.GangBattleMatchNumberInfo element in NumberList) {
        if (!element.IsInitialized()) return false;
      }
      if (!HasCountdown) return false;
      if (!HasNomatch) return false;
      return true;
    }
  }
}

namespace com.elvitix.mo.message {
  /// <summary>
  /// Holds only repeated GangBattleRank entries under field 1; an empty message sizes to 0 and
  /// writes no bytes.
  /// </summary>
  [global::System.Serializable]
  public class SCGangBattleRank : PacketDistributed {
    public SCGangBattleRank() { }
    private int memoizedSerializedSize = -1;
    public const int RANKFIELD_NUMBER = 1;
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GangBattleRank> rank_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GangBattleRank>();
    public scg::IList<global::com.elvitix.mo.message.GangBattleRank> RankList {
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(rank_); }
    }
    public int RankCount {
      get { return rank_.Count; }
    }
    public global::com.elvitix.mo.message.GangBattleRank GetRank(int index) {
      return rank_[index];
    }
    public void AddRank(global::com.elvitix.mo.message.GangBattleRank value) {
      rank_.Add(value);
      memoizedSerializedSize = -1;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      foreach(global::com.elvitix.mo.message.GangBattleRank element in RankList) {
        int serializedSize = element.SerializedSize();
        // Three entries of 5 bytes give 3 × (1 tag + 1 length + 5) = 21.
        size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
      }
      memoizedSerializedSize = size;
      return size;
    }

    /// <summary>
    /// Each rank is written as tag 1, its length and its body, in list order.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      foreach (global::com.elvitix.mo.message.GangBattleRank element in RankList) {
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCGangBattleRank _this = (SCGangBattleRank) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return _this;
          }
          // Tag 10 is field 1 with wire type 2 (1 << 3 | 2).
          case 10: {
            global::com.elvitix.mo.message.GangBattleRank subBuilder = new global::com.elvitix.mo.message.GangBattleRank();
            input.ReadMessage(subBuilder);
            _this.AddRank(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Passes for an empty list; otherwise every rank entry must pass its own check.
    /// </summary>
    public override bool IsInitialized() {
      foreach (global::com.elvitix.mo.message.GangBattleRank element in RankList) {
        if (!element.IsInitialized()) return false;
      }
      return true; 
    }
  }
}

namespace com.elvitix.mo.message {
  /// <summary>
  /// Start-of-fight reply with four scalar fields, all of which IsInitialized requires, plus a
  /// status value held only in memory.
  /// </summary>
  [global::System.Serializable]
  public class SCGangBattleStartFight : PacketDistributed {
    public SCGangBattleStartFight() { }
    private int memoizedSerializedSize = -1;
    public const int COUNTDOWNFIELD_NUMBER = 1;
    private bool _hasCountdown;
    private int countdown_ = 0;
    public bool HasCountdown {
      get { return _hasCountdown; }
    }
    public int Countdown {
      get { return countdown_; }
      set { SetCountdown(value); }
    }
    public void SetCountdown(int value) {
      _hasCountdown = true;
      memoizedSerializedSize = -1;
      countdown_ = value;
    }

    /// <summary>
    /// Enemyhp is field 2 and Myhp field 3 here, unlike the 7 and 6 they use in SCGangBattleMatch,
    /// so tags cannot be shared between the two messages.
    /// </summary>
    public const int ENEMYHPFIELD_NUMBER = 2;
    private bool _hasEnemyhp;
    private long enemyhp_ = 0L;
    public bool HasEnemyhp {
      get { return _hasEnemyhp; }
    }
    /// <summary>
    /// defenceGangHP and attackGangHP are further names for Enemyhp and Myhp.
    /// </summary>
    public long defenceGangHP { get { return Enemyhp; } set { Enemyhp = value; } }
    public long Enemyhp {
      get { return enemyhp_; }
      set { SetEnemyhp(value); }
    }
    public void SetEnemyhp(long value) {
      _hasEnemyhp = true;
      memoizedSerializedSize = -1;
      enemyhp_ = value;
    }

    public const int MYHPFIELD_NUMBER = 3;
    private bool _hasMyhp;
    private long myhp_ = 0L;
    public bool HasMyhp {
      get { return _hasMyhp; }
    }
    public long attackGangHP { get { return Myhp; } set { Myhp = value; } }
    // Not on the wire: the reply to a start-fight request puts the battle in its fight status.
    public GangBattleStatus status = GangBattleStatus.fight;
    public long Myhp {
      get { return myhp_; }
      set { SetMyhp(value); }
    }
    public void SetMyhp(long value) {
      _hasMyhp = true;
      memoizedSerializedSize = -1;
      myhp_ = value;
    }

    public const int DAMAGEFIELD_NUMBER = 4;
    private bool _hasDamage;
    private int damage_ = 0;
    public bool HasDamage {
      get { return _hasDamage; }
    }
    public int Damage {
      get { return damage_; }
      set { SetDamage(value); }
    }
    public void SetDamage(int value) {
      _hasDamage = true;
      memoizedSerializedSize = -1;
      damage_ = value;
    }

    /// <summary>
    /// With all four fields set to values from 0 to 127, each costs 1 tag + 1 varint byte, giving
    /// 8.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasCountdown) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Countdown);
      }
      if (HasEnemyhp) {
        size += pb::CodedOutputStream.ComputeInt64Size(2, Enemyhp);
      }
      if (HasMyhp) {
        size += pb::CodedOutputStream.ComputeInt64Size(3, Myhp);
      }
      if (HasDamage) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, Damage);
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasCountdown) {
        output.WriteInt32(1, Countdown);
      }
      if (HasEnemyhp) {
        output.WriteInt64(2, Enemyhp);
      }
      if (HasMyhp) {
        output.WriteInt64(3, Myhp);
      }
      if (HasDamage) {
        output.WriteInt32(4, Damage);
      }
    }

    /// <summary>
    /// MergeFrom does not touch status, so a decoded message keeps whatever status the instance
    /// held, fight for a new one.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCGangBattleStartFight _this = (SCGangBattleStartFight) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return _this;
          }
          case 8: {
            _this.Countdown = input.ReadInt32();
            break;
          }
          // 16, 24 and 32 are fields 2, 3 and 4 as varints; Enemyhp and Myhp are read as int64.
          case 16: {
            _this.Enemyhp = input.ReadInt64();
            break;
          }
          case 24: {
            _this.Myhp = input.ReadInt64();
            break;
          }
          case 32: {
            _this.Damage = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// All four fields must be present; a Damage of 0 set explicitly passes, while a Damage never
    /// set does not.
    /// </summary>
    public override bool IsInitialized() {
      if (!HasCountdown) return false;
      if (!HasEnemyhp) return false;
      if (!HasMyhp) return false;
      if (!HasDamage) return false;
      return true;
    }
  }
}

namespace com.elvitix.mo.message {
  /// <summary>
  /// List of GangBattleFightType entries under field 1; tableDatas and count are other names for
  /// FighttypesList and FighttypesCount.
  /// </summary>
  [global::System.Serializable]
  public class SCGangBattleTable : PacketDistributed {
    public SCGangBattleTable() { }
    private int memoizedSerializedSize = -1;
    public const int FIGHTTYPESFIELD_NUMBER = 1;
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GangBattleFightType> fighttypes_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GangBattleFightType>();
    public scg::IList<global::com.elvitix.mo.message.GangBattleFightType> tableDatas { get { return FighttypesList; } }
    public scg::IList<global::com.elvitix.mo.message.GangBattleFightType> FighttypesList {
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(fighttypes_); }
    }
    public int count { get { return FighttypesCount; } }
    public int FighttypesCount {
      get { return fighttypes_.Count; }
    }
    public global::com.elvitix.mo.message.GangBattleFightType GetFighttypes(int index) {
      return fighttypes_[index];
    }
    /// <summary>
    /// Appends at the end and clears the cached size; entries keep the order added, which is the
    /// order written.
    /// </summary>
    public void AddFighttypes(global::com.elvitix.mo.message.GangBattleFightType value) {
      fighttypes_.Add(value);
      memoizedSerializedSize = -1;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      foreach(global::com.elvitix.mo.message.GangBattleFightType element in FighttypesList) {
        int serializedSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      foreach (global::com.elvitix.mo.message.GangBattleFightType element in FighttypesList) {
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCGangBattleTable _this = (SCGangBattleTable) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return _this;
          }
          // Each length-delimited field-1 record becomes one new GangBattleFightType, appended in
          // arrival order.
          case 10: {
            global::com.elvitix.mo.message.GangBattleFightType subBuilder = new global::com.elvitix.mo.message.GangBattleFightType();
            input.ReadMessage(subBuilder);
            _this.AddFighttypes(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      foreach (global::com.elvitix.mo.message.GangBattleFightType element in FighttypesList) {
        if (!element.IsInitialized()) return false;
      }
      return true; 
    }
  }
}

namespace com.elvitix.mo.message {
  /// <summary>
  /// Vote reply: Success is required, Voteinfo is a nested message and City an int; one_vote and
  /// vote both name Voteinfo, result names Success and vote_gang names City.
  /// </summary>
  [global::System.Serializable]
  public class SCGangBattleVote : PacketDistributed {
    public SCGangBattleVote() { }
    private int memoizedSerializedSize = -1;
    public const int SUCCESSFIELD_NUMBER = 1;
    private bool _hasSuccess;
    private int success_ = 0;
    public bool HasSuccess {
      get { return _hasSuccess; }
    }
    public int result { get { return Success; } set { Success = value; } }
    public int Success {
      get { return success_; }
      set { SetSuccess(value); }
    }
    public void SetSuccess(int value) {
      _hasSuccess = true;
      memoizedSerializedSize = -1;
      success_ = value;
    }

    public const int VOTEINFOFIELD_NUMBER = 2;
    private bool _hasVoteinfo;
    /// <summary>
    /// voteinfo_ starts as a new GangBattleVoteInfo, so Voteinfo returns an object even while
    /// HasVoteinfo is false.
    /// </summary>
    private global::com.elvitix.mo.message.GangBattleVoteInfo voteinfo_ = new global::com.elvitix.mo.message.GangBattleVoteInfo();
    public bool HasVoteinfo {
      get { return _hasVoteinfo; }
    }
    public global::com.elvitix.mo.message.GangBattleVoteInfo one_vote { get { return Voteinfo; } set { Voteinfo = value; } }
    public global::com.elvitix.mo.message.GangBattleVoteInfo vote { get { return Voteinfo; } set { Voteinfo = value; } }
    public global::com.elvitix.mo.message.GangBattleVoteInfo Voteinfo {
      get { return voteinfo_; }
      set { SetVoteinfo(value); }
    }
    public void SetVoteinfo(global::com.elvitix.mo.message.GangBattleVoteInfo value) {
      _hasVoteinfo = true;
      memoizedSerializedSize = -1;
      voteinfo_ = value;
    }

    public const int CITYFIELD_NUMBER = 3;
    private bool _hasCity;
    private int city_ = 0;
    public bool HasCity {
      get { return _hasCity; }
    }
    public int vote_gang { get { return City; } set { City = value; } }
    public int City {
      get { return city_; }
      set { SetCity(value); }
    }
    public void SetCity(int value) {
      _hasCity = true;
      memoizedSerializedSize = -1;
      city_ = value;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasSuccess) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Success);
      }
      {
        // Unlike the scalars, Voteinfo is counted without a HasVoteinfo test, so the size includes
        // its tag byte, a length varint and the nested body even for the starting instance.
        int serializedSize = Voteinfo.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
      }
      if (HasCity) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, City);
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasSuccess) {
        output.WriteInt32(1, Success);
      }
      // Written without a HasVoteinfo test to match SerializedSize; the two must agree, or the
      // cached count and the bytes written would differ.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Voteinfo.SerializedSize());
      Voteinfo.WriteTo(output);
      if (HasCity) {
        output.WriteInt32(3, City);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCGangBattleVote _this = (SCGangBattleVote) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return _this;
          }
          case 8: {
            _this.Success = input.ReadInt32();
            break;
          }
          // Replaces voteinfo_ with a freshly read object instead of merging into the existing
          // one, so a later field-2 record discards an earlier one.
          case 18: {
            global::com.elvitix.mo.message.GangBattleVoteInfo subBuilder = new global::com.elvitix.mo.message.GangBattleVoteInfo();
            input.ReadMessage(subBuilder);
            _this.Voteinfo = subBuilder;
            break;
          }
          case 24: {
            _this.City = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Success must be present, Voteinfo is checked only once it has been set, and City is
    /// optional.
    /// </summary>
    public override bool IsInitialized() {
      if (!HasSuccess) return false;
      if (HasVoteinfo) {
        if (!Voteinfo.IsInitialized()) return false;
      }
      return true;
    }
  }
}

namespace com.elvitix.mo.message {
  /// <summary>
  /// Single required int, Cityid, under field 1; with Cityid unset the message sizes to 0, writes
  /// nothing and fails IsInitialized.
  /// </summary>
  [global::System.Serializable]
  public class SCGangBattleWinner : PacketDistributed {
    public SCGangBattleWinner() { }
    private int memoizedSerializedSize = -1;
    public const int CITYIDFIELD_NUMBER = 1;
    private bool _hasCityid;
    private int cityid_ = 0;
    public bool HasCityid {
      get { return _hasCityid; }
    }
    public int Cityid {
      get { return cityid_; }
      set { SetCityid(value); }
    }
    public void SetCityid(int value) {
      _hasCityid = true;
      memoizedSerializedSize = -1;
      cityid_ = value;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasCityid) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Cityid);
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasCityid) {
        output.WriteInt32(1, Cityid);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCGangBattleWinner _this = (SCGangBattleWinner) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return _this;
          }
          // Tag 8 is field 1 as a varint; if field 1 arrives twice, the last value read wins.
          case 8: {
            _this.Cityid = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      if (!HasCityid) return false;
      return true;
    }
  }
}

namespace com.elvitix.mo.message {
  /// <summary>
  /// Six optional ints, none required: fields 1 to 3 use the usual setters, while fields 4 to 6 are
  /// kept in paired flag and value fields.
  /// </summary>
  [global::System.Serializable]
  public class SCGetNoMatchInfo : PacketDistributed {
    public SCGetNoMatchInfo() { }
    private int memoizedSerializedSize = -1;
    public const int GANGSCOREFIELD_NUMBER = 1;
    private bool _hasGangScore;
    private int gangScore_ = 0;
    public bool HasGangScore {
      get { return _hasGangScore; }
    }
    public int GangScore {
      get { return gangScore_; }
      set { SetGangScore(value); }
    }
    public void SetGangScore(int value) {
      _hasGangScore = true;
      memoizedSerializedSize = -1;
      gangScore_ = value;
    }

    public const int CONTRIBUTIONFIELD_NUMBER = 2;
    private bool _hasContribution;
    private int contribution_ = 0;
    public bool HasContribution {
      get { return _hasContribution; }
    }
    public int Contribution {
      get { return contribution_; }
      set { SetContribution(value); }
    }
    public void SetContribution(int value) {
      _hasContribution = true;
      memoizedSerializedSize = -1;
      contribution_ = value;
    }

    public const int GANGCONTRIFIELD_NUMBER = 3;
    private bool _hasGangContri;
    private int gangContri_ = 0;
    public bool HasGangContri {
      get { return _hasGangContri; }
    }
    public int GangContri {
      get { return gangContri_; }
      set { SetGangContri(value); }
    }
    public void SetGangContri(int value) {
      _hasGangContri = true;
      memoizedSerializedSize = -1;
      gangContri_ = value;
    }

    /// <summary>
    /// Each flag works like _hasGangScore: only a flagged value is counted and written, so an
    /// explicit 0 still goes out.
    /// </summary>
    private bool hasILeftWinTimes_;
    private int iLeftWinTimes_;
    /// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
    public int iLeftWinTimes { get { return iLeftWinTimes_; } set { hasILeftWinTimes_ = true; iLeftWinTimes_ = value; memoizedSerializedSize = -1; } }
    private bool hasIRightWinTimes_;
    private int iRightWinTimes_;
    /// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
    public int iRightWinTimes { get { return iRightWinTimes_; } set { hasIRightWinTimes_ = true; iRightWinTimes_ = value; memoizedSerializedSize = -1; } }
    private bool hasITopWinTimes_;
    private int iTopWinTimes_;
    /// <summary>Field 6, which the client reads and no other field of this message holds.</summary>
    public int iTopWinTimes { get { return iTopWinTimes_; } set { hasITopWinTimes_ = true; iTopWinTimes_ = value; memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasGangScore) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, GangScore);
      }
      if (HasContribution) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Contribution);
      }
      if (HasGangContri) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, GangContri);
      }
      // Fields 4 to 6 are sized like the others, one tag byte plus an int32 varint, so 5 costs 2
      // bytes and -1 costs 11.
      if (hasILeftWinTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, iLeftWinTimes_);
      if (hasIRightWinTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, iRightWinTimes_);
      if (hasITopWinTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, iTopWinTimes_);
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasGangScore) {
        output.WriteInt32(1, GangScore);
      }
      if (HasContribution) {
        output.WriteInt32(2, Contribution);
      }
      if (HasGangContri) {
        output.WriteInt32(3, GangContri);
      }
      // Written after field 3 in the same order they are sized.
      if (hasILeftWinTimes_) output.WriteInt32(4, iLeftWinTimes_);
      if (hasIRightWinTimes_) output.WriteInt32(5, iRightWinTimes_);
      if (hasITopWinTimes_) output.WriteInt32(6, iTopWinTimes_);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCGetNoMatchInfo _this = (SCGetNoMatchInfo) extensionRegistry;
      // Cases 32, 40 and 48 store into the backing fields without a setter, so the cache is
      // cleared once before reading; otherwise a size cached before the merge would survive it.
      _this.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return _this;
          }
          case 8: {
            _this.GangScore = input.ReadInt32();
            break;
          }
          case 16: {
            _this.Contribution = input.ReadInt32();
            break;
          }
          case 24: {
            _this.GangContri = input.ReadInt32();
            break;
          }
          // 32, 40 and 48 are fields 4, 5 and 6 as varints.
          case 32: { _this.hasILeftWinTimes_ = true; _this.iLeftWinTimes_ = input.ReadInt32(); break; }
          case 40: { _this.hasIRightWinTimes_ = true; _this.iRightWinTimes_ = input.ReadInt32(); break; }
          case 48: { _this.hasITopWinTimes_ = true; _this.iTopWinTimes_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Nothing is required, so every instance passes, including an empty one.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
}

namespace com.elvitix.mo.message {
  /// <summary>
  /// Reply holding a return code, a type and a repeated list of killInfo records; none of the
  /// scalars is required.
  /// </summary>
  [global::System.Serializable]
  public class SCGetkillNum : PacketDistributed {
    public SCGetkillNum() { }
    private int memoizedSerializedSize = -1;
    public const int RETCODEFIELD_NUMBER = 1;
    private bool _hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode {
      get { return _hasRetCode; }
    }
    /// <summary>
    /// Error is a read-only second name for RetCode; writes go through RetCode or SetRetCode.
    /// </summary>
    public int Error { get { return RetCode; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      _hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    public const int TYPEFIELD_NUMBER = 2;
    private bool _hasType;
    private int type_ = 0;
    public bool HasType {
      get { return _hasType; }
    }
    /// <summary>
    /// type and Type can both exist because C# names are case-sensitive; both reach type_.
    /// </summary>
    public int type { get { return Type; } set { Type = value; } }
    public int Type {
      get { return type_; }
      set { SetType(value); }
    }
    public void SetType(int value) {
      _hasType = true;
      memoizedSerializedSize = -1;
      type_ = value;
    }

    public const int INFOFIELD_NUMBER = 3;
    /// <summary>
    /// Field-3 records in arrival order; infos and count are other names for InfoList and
    /// InfoCount.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.killInfo> info_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.killInfo>();
    public scg::IList<global::com.elvitix.mo.message.killInfo> infos { get { return InfoList; } }
    public scg::IList<global::com.elvitix.mo.message.killInfo> InfoList {
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(info_); }
    }
    public int count { get { return InfoCount; } }
    public int InfoCount {
      get { return info_.Count; }
    }
    public global::com.elvitix.mo.message.killInfo GetInfo(int index) {
      return info_[index];
    }
    public void AddInfo(global::com.elvitix.mo.message.killInfo value) {
      info_.Add(value);
      memoizedSerializedSize = -1;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasType) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Type);
      }
      // Scalars come first, then each record as tag + length + body: RetCode 0 and Type 2, both
      // set, with one 8-byte record, give 2 + 2 + 10 = 14.
      foreach(global::com.elvitix.mo.message.killInfo element in InfoList) {
        int serializedSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasType) {
        output.WriteInt32(2, Type);
      }
      foreach (global::com.elvitix.mo.message.killInfo element in InfoList) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCGetkillNum _this = (SCGetkillNum) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return _this;
          }
          case 8: {
            _this.RetCode = input.ReadInt32();
            break;
          }
          case 16: {
            _this.Type = input.ReadInt32();
            break;
          }
          // 26 is field 3 with wire type 2; each record is parsed into a new killInfo and
          // appended.
          case 26: {
            global::com.elvitix.mo.message.killInfo subBuilder = new global::com.elvitix.mo.message.killInfo();
            input.ReadMessage(subBuilder);
            _this.AddInfo(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Delegates to each record; killInfo's own check returns true, so this returns true for any
    /// list.
    /// </summary>
    public override bool IsInitialized() {
      foreach (global::com.elvitix.mo.message.killInfo element in InfoList) {
        if (!element.IsInitialized()) return false;
      }
      return true; 
    }
  }
}

namespace com.elvitix.mo.message {
  /// <summary>
  /// Batch of GangHPObj updates under field 1; ChgGangs and Count are other names for GanghpList
  /// and GanghpCount.
  /// </summary>
  [global::System.Serializable]
  public class SCUpdGangHP : PacketDistributed {
    public SCUpdGangHP() { }
    private int memoizedSerializedSize = -1;
    public const int GANGHPFIELD_NUMBER = 1;
    private Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GangHPObj> ganghp_ = new Google.ProtocolBuffers.Collections.PopsicleList<global::com.elvitix.mo.message.GangHPObj>();
    public scg::IList<global::com.elvitix.mo.message.GangHPObj> ChgGangs { get { return GanghpList; } }
    public scg::IList<global::com.elvitix.mo.message.GangHPObj> GanghpList {
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(ganghp_); }
    }
    public int Count { get { return GanghpCount; } }
    public int GanghpCount {
      get { return ganghp_.Count; }
    }
    /// <summary>
    /// GetGangHP and AddGangHP are capitalised differently from GanghpList and GanghpCount but
    /// reach the same ganghp_ list.
    /// </summary>
    public global::com.elvitix.mo.message.GangHPObj GetGangHP(int index) {
      return ganghp_[index];
    }
    public void AddGangHP(global::com.elvitix.mo.message.GangHPObj value) {
      ganghp_.Add(value);
      memoizedSerializedSize = -1;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      foreach(global::com.elvitix.mo.message.GangHPObj element in GanghpList) {
        int serializedSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serializedSize) + serializedSize;
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      foreach (global::com.elvitix.mo.message.GangHPObj element in GanghpList) {
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCUpdGangHP _this = (SCUpdGangHP) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return _this;
          }
          // Tag 10 is field 1, length-delimited; each record becomes a new GangHPObj appended in
          // arrival order.
          case 10: {
            global::com.elvitix.mo.message.GangHPObj subBuilder = new global::com.elvitix.mo.message.GangHPObj();
            input.ReadMessage(subBuilder);
            _this.AddGangHP(subBuilder);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      foreach (global::com.elvitix.mo.message.GangHPObj element in GanghpList) {
        if (!element.IsInitialized()) return false;
      }
      return true; 
    }
  }
}

namespace com.elvitix.mo.message {
  /// <summary>
  /// One kill record, also nested as field 3 of SCGetkillNum, with six optional fields and none
  /// required; name is another name for Name, and fields 3 to 6 are kept in paired flag and value
  /// fields.
  /// </summary>
  [global::System.Serializable]
  public class killInfo : PacketDistributed {
    public killInfo() { }
    private int memoizedSerializedSize = -1;
    public const int NAMEFIELD_NUMBER = 1;
    private bool _hasName;
    private string name_ = string.Empty;
    public bool HasName {
      get { return _hasName; }
    }
    public string name { get { return Name; } set { Name = value; } }
    public string Name {
      get { return name_; }
      set { SetName(value); }
    }
    public void SetName(string value) {
      _hasName = true;
      memoizedSerializedSize = -1;
      name_ = value;
    }

    public const int KILLNUMFIELD_NUMBER = 2;
    private bool _hasKillNum;
    private int killNum_ = 0;
    public bool HasKillNum {
      get { return _hasKillNum; }
    }
    public int KillNum {
      get { return killNum_; }
      set { SetKillNum(value); }
    }
    public void SetKillNum(int value) {
      _hasKillNum = true;
      memoizedSerializedSize = -1;
      killNum_ = value;
    }

    /// <summary>
    /// Like _hasName, hasType_ marks an explicitly set value, so a 0 is still sent.
    /// </summary>
    private bool hasType_;
    private int type_;
    /// <summary>Field 3, which the client reads and no other field of this message holds.</summary>
    public int type { get { return type_; } set { hasType_ = true; type_ = value; memoizedSerializedSize = -1; } }
    private bool hasLv_;
    private int lv_;
    /// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
    public int lv { get { return lv_; } set { hasLv_ = true; lv_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// description is string field 5, sized as tag + length varint + UTF-8 bytes like Name.
    /// </summary>
    private bool hasDescription_;
    private string description_ = string.Empty;
    /// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
    public string description { get { return description_; } set { hasDescription_ = true; description_ = value; memoizedSerializedSize = -1; } }
    private bool hasWealth_;
    private int wealth_;
    /// <summary>Field 6, which the client reads and no other field of this message holds.</summary>
    public int wealth { get { return wealth_; } set { hasWealth_ = true; wealth_ = value; memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasName) {
        size += pb::CodedOutputStream.ComputeStringSize(1, Name);
      }
      if (HasKillNum) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, KillNum);
      }
      if (hasType_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, type_);
      if (hasLv_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, lv_);
      // A description of "ab" adds 1 + 1 + 2 = 4 bytes.
      if (hasDescription_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(5, description_);
      if (hasWealth_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, wealth_);
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasName) {
        output.WriteString(1, Name);
      }
      if (HasKillNum) {
        output.WriteInt32(2, KillNum);
      }
      if (hasType_) output.WriteInt32(3, type_);
      if (hasLv_) output.WriteInt32(4, lv_);
      if (hasDescription_) output.WriteString(5, description_);
      if (hasWealth_) output.WriteInt32(6, wealth_);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      killInfo _this = (killInfo) extensionRegistry;
      // Cases 24 to 48 set backing fields directly, bypassing the setters that clear the cache, so
      // the cache is cleared here first.
      _this.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return _this;
          }
          case 10: {
            _this.Name = input.ReadString();
            break;
          }
          case 16: {
            _this.KillNum = input.ReadInt32();
            break;
          }
          // 24, 32 and 48 are fields 3, 4 and 6 as varints; 42 is field 5 length-delimited (5 << 3
          // | 2).
          case 24: { _this.hasType_ = true; _this.type_ = input.ReadInt32(); break; }
          case 32: { _this.hasLv_ = true; _this.lv_ = input.ReadInt32(); break; }
          case 42: { _this.hasDescription_ = true; _this.description_ = input.ReadString(); break; }
          case 48: { _this.hasWealth_ = true; _this.wealth_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// No field is required, so any instance passes, which in turn lets SCGetkillNum's check pass.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
}
