/*
 * Holds a player summary of eleven scalar fields, nine int32 values and two strings, each with a
 * presence flag, and converts it to and from the protocol buffer wire format. Each setter marks
 * its field present and resets the cached size. SerializedSize sums only the present fields,
 * WriteTo emits them in field-number order, and MergeFrom maps each tag back through the property
 * setters into the instance passed in. No field is required, so IsInitialized always returns true.
 */
using pb = global::Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
  
  #region Messages
  [global::System.Serializable]
  public partial class PlayerObjInfo : PacketDistributed {
    public PlayerObjInfo() {}

    public const int PID_FIELD_NUMBER = 1;
    private bool hasPid;
    private int pid_ = 0;
    /// <summary>
    /// ID, like the other short aliases in this class, forwards to its main property, so it sets
    /// the same field and presence flag.
    /// </summary>
    public int ID { get { return Pid; } set { Pid = value; } }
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

    public const int NAME_FIELD_NUMBER = 2;
    private bool hasName;
    /// <summary>
    /// Empty until set. An assigned empty string is still written, because presence is tracked by
    /// hasName and not by the value.
    /// </summary>
    private string name_ = "";
    public bool HasName {
      get { return hasName; }
    }
    /// <summary>
    /// Both aliases write field 2 through Name.
    /// </summary>
    public string name { get { return Name; } set { Name = value; } }
    public string ZoneName { get { return Name; } set { Name = value; } }
    public string Name {
      get { return name_; }
      set { SetName(value); }
    }
    /// <summary>
    /// Stores the string as given; sizing counts its UTF-8 bytes plus a length varint.
    /// </summary>
    public void SetName(string value) {
      hasName = true;
      memoizedSerializedSize = -1;
      name_ = value;
    }

    public const int HEAD_FIELD_NUMBER = 3;
    private bool hasHead;
    private int head_ = 0;
    public bool HasHead {
      get { return hasHead; }
    }
    public int headIcon { get { return Head; } set { Head = value; } }
    public int Head {
      get { return head_; }
      set { SetHead(value); }
    }
    public void SetHead(int value) {
      hasHead = true;
      memoizedSerializedSize = -1;
      head_ = value;
    }

    public const int MAXFIGHT_FIELD_NUMBER = 4;
    private bool hasMaxFight;
    private int maxFight_ = 0;
    public bool HasMaxFight {
      get { return hasMaxFight; }
    }
    /// <summary>
    /// burserk and Force both read and write field 4 through MaxFight.
    /// </summary>
    public int burserk { get { return MaxFight; } set { MaxFight = value; } }
    public int Force { get { return MaxFight; } set { MaxFight = value; } }
    public int MaxFight {
      get { return maxFight_; }
      set { SetMaxFight(value); }
    }
    public void SetMaxFight(int value) {
      hasMaxFight = true;
      memoizedSerializedSize = -1;
      maxFight_ = value;
    }

    public const int GANGNAME_FIELD_NUMBER = 5;
    private bool hasGangName;
    /// <summary>
    /// Stored and sent as an int32 varint, not as a string.
    /// </summary>
    private int gangName_ = 0;
    public bool HasGangName {
      get { return hasGangName; }
    }
    public int GangName {
      get { return gangName_; }
      set { SetGangName(value); }
    }
    public void SetGangName(int value) {
      hasGangName = true;
      memoizedSerializedSize = -1;
      gangName_ = value;
    }

    public const int LEVEL_FIELD_NUMBER = 6;
    private bool hasLevel;
    private int level_ = 0;
    public bool HasLevel {
      get { return hasLevel; }
    }
    public int Level {
      get { return level_; }
      set { SetLevel(value); }
    }
    public void SetLevel(int value) {
      hasLevel = true;
      memoizedSerializedSize = -1;
      level_ = value;
    }

    public const int BEASTLEVEL_FIELD_NUMBER = 7;
    private bool hasBeastLevel;
    private int beastLevel_ = 0;
    public bool HasBeastLevel {
      get { return hasBeastLevel; }
    }
    public int BeastLevel {
      get { return beastLevel_; }
      set { SetBeastLevel(value); }
    }
    public void SetBeastLevel(int value) {
      hasBeastLevel = true;
      memoizedSerializedSize = -1;
      beastLevel_ = value;
    }

    public const int GANGSKILL_FIELD_NUMBER = 8;
    private bool hasGangSkill;
    private string gangSkill_ = "";
    public bool HasGangSkill {
      get { return hasGangSkill; }
    }
    public string GangSkill {
      get { return gangSkill_; }
      set { SetGangSkill(value); }
    }
    public void SetGangSkill(string value) {
      hasGangSkill = true;
      memoizedSerializedSize = -1;
      gangSkill_ = value;
    }

    public const int RANK_FIELD_NUMBER = 9;
    private bool hasRank;
    private int rank_ = 0;
    public bool HasRank {
      get { return hasRank; }
    }
    public int Rank {
      get { return rank_; }
      set { SetRank(value); }
    }
    public void SetRank(int value) {
      hasRank = true;
      memoizedSerializedSize = -1;
      rank_ = value;
    }

    public const int POINT_FIELD_NUMBER = 10;
    private bool hasPoint;
    private int point_ = 0;
    public bool HasPoint {
      get { return hasPoint; }
    }
    public int Point {
      get { return point_; }
      set { SetPoint(value); }
    }
    public void SetPoint(int value) {
      hasPoint = true;
      memoizedSerializedSize = -1;
      point_ = value;
    }

    public const int GANGBATTLERANK_FIELD_NUMBER = 11;
    private bool hasGangBattleRank;
    private int gangBattleRank_ = 0;
    public bool HasGangBattleRank {
      get { return hasGangBattleRank; }
    }
    public int GangBattleRank {
      get { return gangBattleRank_; }
      set { SetGangBattleRank(value); }
    }
    public void SetGangBattleRank(int value) {
      hasGangBattleRank = true;
      memoizedSerializedSize = -1;
      gangBattleRank_ = value;
    }
    /// <summary>
    /// -1 means not computed. All eleven setters reset it, so the next SerializedSize recomputes.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      // Example: with Pid 300 and Name "abc" set and nothing else, field 1 costs a tag byte plus
      // two varint bytes and field 2 costs a tag byte, one length byte and three UTF-8 bytes, for
      // a total of 3 + 5 = 8.
      size = 0;
      if (HasPid) {
        // A negative int32 is encoded as a ten-byte varint, so a negative Pid, Rank or other int
        // field adds 11 bytes including its tag.
        size += pb::CodedOutputStream.ComputeInt32Size(1, Pid);
      }
      if (HasName) {
        size += pb::CodedOutputStream.ComputeStringSize(2, Name);
      }
      if (HasHead) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Head);
      }
      if (HasMaxFight) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, MaxFight);
      }
      if (HasGangName) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, GangName);
      }
      if (HasLevel) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, Level);
      }
      if (HasBeastLevel) {
        size += pb::CodedOutputStream.ComputeInt32Size(7, BeastLevel);
      }
      if (HasGangSkill) {
        size += pb::CodedOutputStream.ComputeStringSize(8, GangSkill);
      }
      if (HasRank) {
        size += pb::CodedOutputStream.ComputeInt32Size(9, Rank);
      }
      // Fields 10 and 11 still fit a one-byte tag, since tags stay below 128 up to field 15.
      if (HasPoint) {
        size += pb::CodedOutputStream.ComputeInt32Size(10, Point);
      }
      if (HasGangBattleRank) {
        size += pb::CodedOutputStream.ComputeInt32Size(11, GangBattleRank);
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      // Writes only fields whose flag is set, in the same order SerializedSize counts them, so the
      // bytes written match the cached size.
      int size = SerializedSize();
      if (HasPid) {
        output.WriteInt32(1, Pid);
      }
      if (HasName) {
        output.WriteString(2, Name);
      }
      if (HasHead) {
        output.WriteInt32(3, Head);
      }
      if (HasMaxFight) {
        output.WriteInt32(4, MaxFight);
      }
      if (HasGangName) {
        output.WriteInt32(5, GangName);
      }
      if (HasLevel) {
        output.WriteInt32(6, Level);
      }
      if (HasBeastLevel) {
        output.WriteInt32(7, BeastLevel);
      }
      if (HasGangSkill) {
        output.WriteString(8, GangSkill);
      }
      if (HasRank) {
        output.WriteInt32(9, Rank);
      }
      if (HasPoint) {
        output.WriteInt32(10, Point);
      }
      if (HasGangBattleRank) {
        output.WriteInt32(11, GangBattleRank);
      }
    }

    /// <summary>
    /// Merges into _distributed, which must be a PlayerObjInfo, and returns it when the tag is 0.
    /// Each case is the field number times eight plus the wire type: varint fields end in 0 (8, 24
    /// through 56, 72, 80, 88) and the two strings end in 2 (18 for Name, 66 for GangSkill). A
    /// later value for a field overwrites an earlier one; unknown tags, and known fields with an
    /// unexpected wire type, are skipped.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _distributed) {
      global::com.elvitix.mo.message.PlayerObjInfo _distributedPlayerObjInfo = (global::com.elvitix.mo.message.PlayerObjInfo) _distributed;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return _distributedPlayerObjInfo;
          }
          case 8: {
            _distributedPlayerObjInfo.Pid = input.ReadInt32();
            break;
          }
          case 18: {
            _distributedPlayerObjInfo.Name = input.ReadString();
            break;
          }
          case 24: {
            _distributedPlayerObjInfo.Head = input.ReadInt32();
            break;
          }
          case 32: {
            _distributedPlayerObjInfo.MaxFight = input.ReadInt32();
            break;
          }
          case 40: {
            _distributedPlayerObjInfo.GangName = input.ReadInt32();
            break;
          }
          case 48: {
            _distributedPlayerObjInfo.Level = input.ReadInt32();
            break;
          }
          case 56: {
            _distributedPlayerObjInfo.BeastLevel = input.ReadInt32();
            break;
          }
          case 66: {
            _distributedPlayerObjInfo.GangSkill = input.ReadString();
            break;
          }
          case 72: {
            _distributedPlayerObjInfo.Rank = input.ReadInt32();
            break;
          }
          case 80: {
            _distributedPlayerObjInfo.Point = input.ReadInt32();
            break;
          }
          case 88: {
            _distributedPlayerObjInfo.GangBattleRank = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// There are no required fields and no nested messages, so there is nothing to check.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
  #endregion
  
}
