/*
 * Defines message classes for arena rankings and arena results. Each class is a PacketDistributed
 * that sizes, writes and reads itself with the Google.ProtocolBuffers coded streams. A scalar
 * field pairs a value with a has-flag that its setter sets, and only flagged scalars go on the
 * wire; nested messages such as PRankInfo, ArenaRoomInfo, BRInfo and ArenaInfo are written whether
 * or not they were set. Each class caches its encoded size in memoizedSerializedSize, and WriteTo
 * takes every nested length prefix from the nested SerializedSize, so sizing and writing must
 * agree byte for byte. MergeFrom loops over wire tags, dispatches on the combined field number and
 * wire type, skips unknown tags and returns when ReadTag yields 0.
 */
namespace com.elvitix.mo.message {
  #region Messages

  [global::System.SerializableAttribute()]
  public class PRankEntry : PacketDistributed {
    #region Properties
    public const int RankFieldNumber = 1;
    /// <summary>
    /// Only SetRank sets this, whether called directly or through the rank property. No member
    /// clears it, and it alone decides whether field 1 is sized and written.
    /// </summary>
    private bool _hasRank;
    private int rank_ = 0;
    public bool HasRank {
      get { return _hasRank; }
    }
    public int rank {
      get { return rank_; }
      set { SetRank(value); }
    }

    public const int PInfoFieldNumber = 2;
    private bool _hasPInfo;
    /// <summary>
    /// Starts as an empty PRankInfo so pInfo is usable before any assignment. With no fields set
    /// its body is zero bytes, and field 2 then costs 2 bytes: one tag byte and a zero length byte.
    /// </summary>
    private com.elvitix.mo.message.PRankInfo pInfo_ = new com.elvitix.mo.message.PRankInfo();
    public bool HasPInfo {
      get { return _hasPInfo; }
    }
    /// <summary>
    /// Read-only alias of pInfo that returns the same object. Changes made through it alter the
    /// stored sub-message without touching HasPInfo or this message's cached size.
    /// </summary>
    public com.elvitix.mo.message.PRankInfo rankInfo { get { return pInfo; } }
    public com.elvitix.mo.message.PRankInfo pInfo {
      get { return pInfo_; }
      set { SetPInfo(value); }
    }

    #endregion

    #region Setters

    /// <summary>
    /// Assigning the same value again still flags the field and forces a recount on the next
    /// SerializedSize call.
    /// </summary>
    public void SetRank(int value) {
      _hasRank = true;
      memoizedSerializedSize = -1;
      rank_ = value;
    }

    /// <summary>
    /// Stores the reference as given, so later edits to that PRankInfo show up here. Only this
    /// setter resets this message's cached total, so a nested message edited in place after sizing
    /// leaves the stale total in use until some setter here runs.
    /// </summary>
    public void SetPInfo(PRankInfo value) {
      _hasPInfo = true;
      memoizedSerializedSize = -1;
      pInfo_ = value;
    }
    #endregion

    #region Serialization

    /// <summary>
    /// -1 means the size has not been computed yet. Once computed, the size is cached until a
    /// setter clears it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Returns the cached count unless it is -1. Otherwise it sums the flagged scalar and the
    /// always-present nested field. A computed size of 0 is cached too, since only -1 marks a stale
    /// value.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
          // ComputeInt32Size counts one tag byte plus the varint of the value. Rank 5 gives 2
          // bytes and rank 300 gives 3; any negative rank is sign-extended to a ten-byte varint,
          // for 11 bytes.
          if (HasRank) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, rank);
        // The nested size is counted regardless of HasPInfo, matching WriteTo, which always emits
        // field 2. Example: a PRankInfo holding only pid 7 has a 2-byte body, so field 2 adds 1
        // tag + 1 length + 2 = 4 bytes.
        int pInfoSize = pInfo.SerializedSize();
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)pInfoSize) + pInfoSize;
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo (global::Google.ProtocolBuffers.CodedOutputStream output) {
      // The result is unused. The call computes and caches this message's size, which also caches
      // pInfo's size, so the length prefix below reads that nested cache.
      int size = SerializedSize();
        if (HasRank) output.WriteInt32(1, rank);
      // Field 2 goes out as tag, length varint, then body. The length equals what pInfo.WriteTo
      // emits because both come from PRankInfo's matching SerializedSize and WriteTo.
      output.WriteTag(2, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)pInfo.SerializedSize());
      pInfo.WriteTo(output);
    }

    /// <summary>
    /// Decodes into the instance passed as builder and returns it. The cast throws
    /// InvalidCastException for any other type, and fields already set on the builder stay unless
    /// the input carries them again.
    /// </summary>
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed builder) {
      PRankEntry message = (PRankEntry)builder;
      while (true) {
        // Each tag is the field number shifted left three bits, OR'd with the wire type. ReadTag
        // returns 0 at the end of input, and that 0 ends the loop.
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          // 8 is field 1 with the varint wire type (1 << 3 | 0). A repeated field 1 in the input
          // overwrites the earlier value.
          case 8: {
            message.SetRank(input.ReadInt32());
            break;
          }
          // 18 is field 2, length-delimited (2 << 3 | 2). A fresh PRankInfo is filled and then
          // replaces the stored one, so a second field 2 discards the first rather than merging
          // into it.
          case 18: {
            PRankInfo subMessage = new PRankInfo();
            input.ReadMessage(subMessage);
            message.SetPInfo(subMessage);
            break;
          }
          // Unknown tags are skipped and not kept, including known field numbers sent with another
          // wire type. They are therefore absent if this message is written out again.
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Checks the nested message only when it was set. PRankInfo.IsInitialized returns true
    /// unconditionally, so this method returns true in every case.
    /// </summary>
    public override bool IsInitialized() {
        if (_hasPInfo) {
          if (!pInfo.IsInitialized()) return false;
        }
        return true;
    }

    #endregion
  }

  ////////////////////////////////////////////////////////////
  // message:PRankInfo
  ////////////////////////////////////////////////////////////
  //排行榜，玩家信息
  [global::System.SerializableAttribute()]
  public class PRankInfo : PacketDistributed {
    #region Properties
    public const int PidFieldNumber = 1;
    private bool _hasPid;
    private int pid_ = 0;
    public bool HasPid {
      get { return _hasPid; }
    }
    public int personId { get { return pid; } }
    public int pid {
      get { return pid_; }
      set { SetPid(value); }
    }

    public const int NameFieldNumber = 2;
    private bool _hasName;
    /// <summary>
    /// An unset name is left off the wire. Once set through name or nickName, field 2 is written
    /// whatever the string holds.
    /// </summary>
    private string name_ = string.Empty;
    public bool HasName {
      get { return _hasName; }
    }
    public string nickName { get { return name; } set { name = value; } }
    public string name {
      get { return name_; }
      set { SetName(value); }
    }

    public const int StarsFieldNumber = 3;
    private bool _hasStars;
    private int stars_ = 0;
    public bool HasStars {
      get { return _hasStars; }
    }
    public int stateLv { get { return stars; } set { stars = value; } }
    public int stars {
      get { return stars_; }
      set { SetStars(value); }
    }

    public const int HeadFieldNumber = 4;
    private bool _hasHead;
    private int head_ = 0;
    public bool HasHead {
      get { return _hasHead; }
    }
    public int head {
      get { return head_; }
      set { SetHead(value); }
    }

    public const int DanIDFieldNumber = 5;
    private bool _hasDanID;
    private int danID_ = 0;
    public bool HasDanID {
      get { return _hasDanID; }
    }
    public int danID {
      get { return danID_; }
      set { SetDanID(value); }
    }

    public const int FightFieldNumber = 6;
    private bool _hasFight;
    private int fight_ = 0;
    public bool HasFight {
      get { return _hasFight; }
    }
    public int fight {
      get { return fight_; }
      set { SetFight(value); }
    }

    #endregion

    #region Setters

    public void SetPid(int value) {
      _hasPid = true;
      memoizedSerializedSize = -1;
      pid_ = value;
    }

    /// <summary>
    /// Stores the string as passed. Sizing later measures it in UTF-8, so non-ASCII names take more
    /// than one byte per character.
    /// </summary>
    public void SetName(string value) {
      _hasName = true;
      memoizedSerializedSize = -1;
      name_ = value;
    }

    public void SetStars(int value) {
      _hasStars = true;
      memoizedSerializedSize = -1;
      stars_ = value;
    }

    public void SetHead(int value) {
      _hasHead = true;
      memoizedSerializedSize = -1;
      head_ = value;
    }

    public void SetDanID(int value) {
      _hasDanID = true;
      memoizedSerializedSize = -1;
      danID_ = value;
    }

    public void SetFight(int value) {
      _hasFight = true;
      memoizedSerializedSize = -1;
      fight_ = value;
    }
    #endregion

    #region Serialization

    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Adds one term per flagged field. With nothing set the size is 0, and that 0 is cached like
    /// any other result.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
          if (HasPid) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, pid);
          // A string field costs tag + length varint + UTF-8 bytes; a name of "ab" gives 1 + 1 + 2
          // = 4 bytes.
          if (HasName) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(2, name);
          if (HasStars) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, stars);
          if (HasHead) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, head);
          if (HasDanID) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, danID);
          if (HasFight) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, fight);
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo (global::Google.ProtocolBuffers.CodedOutputStream output) {
      // Computed only to fill the cache; the writes below do not read it.
      int size = SerializedSize();
        // Fields go out in ascending field number, the same set and order that SerializedSize
        // counted.
        if (HasPid) output.WriteInt32(1, pid);
        if (HasName) output.WriteString(2, name);
        if (HasStars) output.WriteInt32(3, stars);
        if (HasHead) output.WriteInt32(4, head);
        if (HasDanID) output.WriteInt32(5, danID);
        if (HasFight) output.WriteInt32(6, fight);
    }

    /// <summary>
    /// Each value read replaces any earlier one for that field, and the loop exits only on tag 0.
    /// </summary>
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed builder) {
      PRankInfo message = (PRankInfo)builder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          // Tags 8, 24, 32, 40 and 48 are fields 1, 3, 4, 5 and 6 as varints; 18 is field 2 as a
          // length-delimited string.
          case 8: {
            message.SetPid(input.ReadInt32());
            break;
          }
          case 18: {
            message.SetName(input.ReadString());
            break;
          }
          case 24: {
            message.SetStars(input.ReadInt32());
            break;
          }
          case 32: {
            message.SetHead(input.ReadInt32());
            break;
          }
          case 40: {
            message.SetDanID(input.ReadInt32());
            break;
          }
          case 48: {
            message.SetFight(input.ReadInt32());
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// No field is required, so any instance, even one with nothing set, counts as initialized.
    /// </summary>
    public override bool IsInitialized() {
        return true;
    }

    #endregion
  }

  ////////////////////////////////////////////////////////////
  // message:RankEntryInfo
  ////////////////////////////////////////////////////////////
  //排行榜，玩家信息
  [global::System.SerializableAttribute()]
  public class RankEntryInfo : PacketDistributed {
    #region Properties
    public const int DanIDFieldNumber = 1;
    private bool _hasDanID;
    private int danID_ = 0;
    public bool HasDanID {
      get { return _hasDanID; }
    }
    public int danID {
      get { return danID_; }
      set { SetDanID(value); }
    }

    public const int DanIDChgFieldNumber = 2;
    private bool _hasDanIDChg;
    private int danIDChg_ = 0;
    public bool HasDanIDChg {
      get { return _hasDanIDChg; }
    }
    public int danIDChg {
      get { return danIDChg_; }
      set { SetDanIDChg(value); }
    }

    public const int RankV1FieldNumber = 3;
    private bool _hasRankV1;
    private int rankV1_ = 0;
    public bool HasRankV1 {
      get { return _hasRankV1; }
    }
    public int rankV1 {
      get { return rankV1_; }
      set { SetRankV1(value); }
    }

    public const int RankV2FieldNumber = 4;
    private bool _hasRankV2;
    private int rankV2_ = 0;
    public bool HasRankV2 {
      get { return _hasRankV2; }
    }
    public int rankV2 {
      get { return rankV2_; }
      set { SetRankV2(value); }
    }

    public const int RankV3FieldNumber = 5;
    private bool _hasRankV3;
    private int rankV3_ = 0;
    public bool HasRankV3 {
      get { return _hasRankV3; }
    }
    public int rankV3 {
      get { return rankV3_; }
      set { SetRankV3(value); }
    }

    public const int WinningStreakFieldNumber = 6;
    private bool _hasWinningStreak;
    private int winningStreak_ = 0;
    public bool HasWinningStreak {
      get { return _hasWinningStreak; }
    }
    public int winningStreak {
      get { return winningStreak_; }
      set { SetWinningStreak(value); }
    }

    public const int PInfoFieldNumber = 7;
    private bool _hasPInfo;
    /// <summary>
    /// The default empty instance keeps pInfo non-null. When unset, field 7 still costs 2 bytes:
    /// tag 58 and a zero length.
    /// </summary>
    private com.elvitix.mo.message.PRankInfo pInfo_ = new com.elvitix.mo.message.PRankInfo();
    public bool HasPInfo {
      get { return _hasPInfo; }
    }
    public com.elvitix.mo.message.PRankInfo pInfo {
      get { return pInfo_; }
      set { SetPInfo(value); }
    }

    #endregion

    #region Setters

    public void SetDanID(int value) {
      _hasDanID = true;
      memoizedSerializedSize = -1;
      danID_ = value;
    }

    public void SetDanIDChg(int value) {
      _hasDanIDChg = true;
      memoizedSerializedSize = -1;
      danIDChg_ = value;
    }

    public void SetRankV1(int value) {
      _hasRankV1 = true;
      memoizedSerializedSize = -1;
      rankV1_ = value;
    }

    public void SetRankV2(int value) {
      _hasRankV2 = true;
      memoizedSerializedSize = -1;
      rankV2_ = value;
    }

    public void SetRankV3(int value) {
      _hasRankV3 = true;
      memoizedSerializedSize = -1;
      rankV3_ = value;
    }

    public void SetWinningStreak(int value) {
      _hasWinningStreak = true;
      memoizedSerializedSize = -1;
      winningStreak_ = value;
    }

    public void SetPInfo(PRankInfo value) {
      _hasPInfo = true;
      memoizedSerializedSize = -1;
      pInfo_ = value;
    }
    #endregion

    #region Serialization

    /// <summary>
    /// The size is cached on first use, and each setter resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Scalars are summed under their flags, then field 7 is always added. Example: danID 3 and
    /// rankV1 10 with an empty pInfo gives 2 + 2 + 2 = 6 bytes.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
          if (HasDanID) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, danID);
          if (HasDanIDChg) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, danIDChg);
          if (HasRankV1) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, rankV1);
          if (HasRankV2) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, rankV2);
          if (HasRankV3) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, rankV3);
          if (HasWinningStreak) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, winningStreak);
        // pInfo caches its own size, so this call reads that cache when it is current.
        int pInfoSize = pInfo.SerializedSize();
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(7) + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)pInfoSize) + pInfoSize;
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo (global::Google.ProtocolBuffers.CodedOutputStream output) {
      // Fills the cache so the nested length prefix below reuses it.
      int size = SerializedSize();
        if (HasDanID) output.WriteInt32(1, danID);
        if (HasDanIDChg) output.WriteInt32(2, danIDChg);
        if (HasRankV1) output.WriteInt32(3, rankV1);
        if (HasRankV2) output.WriteInt32(4, rankV2);
        if (HasRankV3) output.WriteInt32(5, rankV3);
        if (HasWinningStreak) output.WriteInt32(6, winningStreak);
      // Field 7 is emitted after field 6 even when HasPInfo is false, keeping the output in
      // field-number order.
      output.WriteTag(7, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)pInfo.SerializedSize());
      pInfo.WriteTo(output);
    }

    /// <summary>
    /// Decodes into builder. Tags 8 through 48 step by 8 for fields 1 to 6 as varints, and 58 is
    /// field 7 length-delimited.
    /// </summary>
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed builder) {
      RankEntryInfo message = (RankEntryInfo)builder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          case 8: {
            message.SetDanID(input.ReadInt32());
            break;
          }
          // 16 is field 2 as a varint. A negative change arrives as a ten-byte varint, and
          // ReadInt32 restores the sign.
          case 16: {
            message.SetDanIDChg(input.ReadInt32());
            break;
          }
          case 24: {
            message.SetRankV1(input.ReadInt32());
            break;
          }
          case 32: {
            message.SetRankV2(input.ReadInt32());
            break;
          }
          case 40: {
            message.SetRankV3(input.ReadInt32());
            break;
          }
          case 48: {
            message.SetWinningStreak(input.ReadInt32());
            break;
          }
          case 58: {
            // A new PRankInfo is read from the length-delimited bytes and replaces the stored one.
            PRankInfo subMessage = new PRankInfo();
            input.ReadMessage(subMessage);
            message.SetPInfo(subMessage);
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Reduces to true for the same reason as in PRankEntry: the nested PRankInfo check cannot
    /// fail.
    /// </summary>
    public override bool IsInitialized() {
        if (_hasPInfo) {
          if (!pInfo.IsInitialized()) return false;
        }
        return true;
    }

    #endregion
  }

  ////////////////////////////////////////////////////////////
  // message:RankNode
  ////////////////////////////////////////////////////////////
  //排行榜，玩家信息
  [global::System.SerializableAttribute()]
  public class RankNode : PacketDistributed {
    #region Properties
    public const int RankFieldNumber = 1;
    private bool _hasRank;
    private int rank_ = 0;
    public bool HasRank {
      get { return _hasRank; }
    }
    /// <summary>
    /// nodeValue and ForceWeekRank both read and write rank, so setting either one flags field 1.
    /// </summary>
    public int nodeValue { get { return rank; } set { rank = value; } }
    public int rank {
      get { return rank_; }
      set { SetRank(value); }
    }

    public const int PidFieldNumber = 2;
    private bool _hasPid;
    private int pid_ = 0;
    public bool HasPid {
      get { return _hasPid; }
    }
    public int pid {
      get { return pid_; }
      set { SetPid(value); }
    }

    public const int PheadFieldNumber = 3;
    private bool _hasPhead;
    private int phead_ = 0;
    public bool HasPhead {
      get { return _hasPhead; }
    }
    public int phead {
      get { return phead_; }
      set { SetPhead(value); }
    }

    public const int WinningNumFieldNumber = 4;
    private bool _hasWinningNum;
    private int winningNum_ = 0;
    public bool HasWinningNum {
      get { return _hasWinningNum; }
    }
    public int winningNum {
      get { return winningNum_; }
      set { SetWinningNum(value); }
    }

    public const int PnameFieldNumber = 5;
    private bool _hasPname;
    private string pname_ = string.Empty;
    public bool HasPname {
      get { return _hasPname; }
    }
    public string pname {
      get { return pname_; }
      set { SetPname(value); }
    }

    public const int CustomerFieldNumber = 6;
    private bool _hasCustomer;
    private string customer_ = string.Empty;
    public bool HasCustomer {
      get { return _hasCustomer; }
    }
    /// <summary>
    /// contents and MessageEx alias customer, id aliases pid, and ForceWeekLastRank aliases
    /// winningNum. Each goes through the real field's setter, so presence flags and the cached size
    /// stay consistent.
    /// </summary>
    public string contents { get { return customer; } set { customer = value; } }
    public string MessageEx { get { return customer; } set { customer = value; } }
    public int id { get { return pid; } set { pid = value; } }
    public int ForceWeekRank { get { return rank; } set { rank = value; } }
    public int ForceWeekLastRank { get { return winningNum; } set { winningNum = value; } }
    public string customer {
      get { return customer_; }
      set { SetCustomer(value); }
    }

    #endregion

    #region Setters

    public void SetRank(int value) {
      _hasRank = true;
      memoizedSerializedSize = -1;
      rank_ = value;
    }

    public void SetPid(int value) {
      _hasPid = true;
      memoizedSerializedSize = -1;
      pid_ = value;
    }

    public void SetPhead(int value) {
      _hasPhead = true;
      memoizedSerializedSize = -1;
      phead_ = value;
    }

    public void SetWinningNum(int value) {
      _hasWinningNum = true;
      memoizedSerializedSize = -1;
      winningNum_ = value;
    }

    public void SetPname(string value) {
      _hasPname = true;
      memoizedSerializedSize = -1;
      pname_ = value;
    }

    public void SetCustomer(string value) {
      _hasCustomer = true;
      memoizedSerializedSize = -1;
      customer_ = value;
    }
    #endregion

    #region Serialization

    /// <summary>
    /// Cached once computed; setting a field resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// No public Has property exists for this field. Its presence shows only in whether
    /// SerializedSize and WriteTo include field 7.
    /// </summary>
    private bool hasFocusEnemyName_;
    private string focusEnemyName_ = string.Empty;
    /// <summary>Field 7, which the client reads and no other field of this message holds.</summary>
    public string focusEnemyName { get { return focusEnemyName_; } set { hasFocusEnemyName_ = true; focusEnemyName_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Sums the six flagged fields, then adds focusEnemyName as field 7 when its private flag is
    /// set.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
          if (HasRank) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, rank);
          if (HasPid) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, pid);
          if (HasPhead) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, phead);
          if (HasWinningNum) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, winningNum);
          if (HasPname) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(5, pname);
          if (HasCustomer) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(6, customer);
        if (hasFocusEnemyName_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(7, focusEnemyName_);
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo (global::Google.ProtocolBuffers.CodedOutputStream output) {
      // Fills the cache; the writes below do not use the value.
      int size = SerializedSize();
        if (HasRank) output.WriteInt32(1, rank);
        if (HasPid) output.WriteInt32(2, pid);
        if (HasPhead) output.WriteInt32(3, phead);
        if (HasWinningNum) output.WriteInt32(4, winningNum);
        if (HasPname) output.WriteString(5, pname);
        if (HasCustomer) output.WriteString(6, customer);
      // Tag 58 (field 7, length-delimited) is written last, matching its place in SerializedSize.
      if (hasFocusEnemyName_) output.WriteString(7, focusEnemyName_);
    }

    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed builder) {
      RankNode message = (RankNode)builder;
      // Reset up front because tag 58 assigns its fields directly rather than through a setter.
      // Without it, a size cached before the merge would still be returned after focusEnemyName
      // changed.
      message.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          case 8: {
            message.SetRank(input.ReadInt32());
            break;
          }
          case 16: {
            message.SetPid(input.ReadInt32());
            break;
          }
          case 24: {
            message.SetPhead(input.ReadInt32());
            break;
          }
          case 32: {
            message.SetWinningNum(input.ReadInt32());
            break;
          }
          // 42 is field 5 and 50 is field 6, both length-delimited strings (5 << 3 | 2 and 6 << 3
          // | 2).
          case 42: {
            message.SetPname(input.ReadString());
            break;
          }
          case 50: {
            message.SetCustomer(input.ReadString());
            break;
          }
          // 58 is field 7 as a string. It sets the flag and value directly and relies on the reset
          // before the loop to invalidate the cache.
          case 58: { message.hasFocusEnemyName_ = true; message.focusEnemyName_ = input.ReadString(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// No required fields and no nested messages, so this is always true.
    /// </summary>
    public override bool IsInitialized() {
        return true;
    }

    #endregion
  }

  ////////////////////////////////////////////////////////////
  // message:SCArenaMatch
  ////////////////////////////////////////////////////////////
  //返回给客户端
  [global::System.SerializableAttribute()]
  public class SCArenaMatch : PacketDistributed {
    #region Properties
    public const int RetCodeFieldNumber = 1;
    private bool _hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode {
      get { return _hasRetCode; }
    }
    /// <summary>
    /// result and ret both alias retCode, and opcode aliases opCode. All of them route through the
    /// setters.
    /// </summary>
    public int result { get { return retCode; } set { retCode = value; } }
    public int ret { get { return retCode; } set { retCode = value; } }
    public int retCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }

    public const int OpCodeFieldNumber = 2;
    private bool _hasOpCode;
    private int opCode_ = 0;
    public bool HasOpCode {
      get { return _hasOpCode; }
    }
    public int opcode { get { return opCode; } set { opCode = value; } }
    public int opCode {
      get { return opCode_; }
      set { SetOpCode(value); }
    }

    public const int RoomInfoFieldNumber = 3;
    private bool _hasRoomInfo;
    /// <summary>
    /// The default instance keeps roomInfo non-null for the always-written field 3. A decoded reply
    /// without field 3 still returns this object, with HasRoomInfo false.
    /// </summary>
    private com.elvitix.mo.message.ArenaRoomInfo roomInfo_ = new com.elvitix.mo.message.ArenaRoomInfo();
    public bool HasRoomInfo {
      get { return _hasRoomInfo; }
    }
    /// <summary>
    /// ip returns and replaces the same ArenaRoomInfo object as roomInfo.
    /// </summary>
    public com.elvitix.mo.message.ArenaRoomInfo ip { get { return roomInfo; } set { roomInfo = value; } }
    public com.elvitix.mo.message.ArenaRoomInfo roomInfo {
      get { return roomInfo_; }
      set { SetRoomInfo(value); }
    }

    public const int ArenaTokenFieldNumber = 4;
    private bool _hasArenaToken;
    private string arenaToken_ = string.Empty;
    public bool HasArenaToken {
      get { return _hasArenaToken; }
    }
    /// <summary>
    /// port is the arenaToken string under another name; setting it flags field 4.
    /// </summary>
    public string port { get { return arenaToken; } set { arenaToken = value; } }
    public string arenaToken {
      get { return arenaToken_; }
      set { SetArenaToken(value); }
    }

    #endregion

    #region Setters

    public void SetRetCode(int value) {
      _hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    public void SetOpCode(int value) {
      _hasOpCode = true;
      memoizedSerializedSize = -1;
      opCode_ = value;
    }

    /// <summary>
    /// Keeps the caller's reference. Edits made to it afterwards change what is written but do not
    /// reset this message's cached size.
    /// </summary>
    public void SetRoomInfo(ArenaRoomInfo value) {
      _hasRoomInfo = true;
      memoizedSerializedSize = -1;
      roomInfo_ = value;
    }

    public void SetArenaToken(string value) {
      _hasArenaToken = true;
      memoizedSerializedSize = -1;
      arenaToken_ = value;
    }
    #endregion

    #region Serialization

    /// <summary>
    /// The size is computed once and reused until a setter resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// The order of terms mirrors WriteTo: fields 1 and 2 if flagged, field 3 always, field 4 if
    /// flagged.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
          if (HasRetCode) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, retCode);
          if (HasOpCode) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, opCode);
        int roomInfoSize = roomInfo.SerializedSize();
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3) + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)roomInfoSize) + roomInfoSize;
          if (HasArenaToken) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(4, arenaToken);
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo (global::Google.ProtocolBuffers.CodedOutputStream output) {
      // Fills this message's cache and the nested roomInfo cache before the writes.
      int size = SerializedSize();
        if (HasRetCode) output.WriteInt32(1, retCode);
        if (HasOpCode) output.WriteInt32(2, opCode);
      // The length prefix and the body both come from roomInfo. They agree as long as
      // ArenaRoomInfo's SerializedSize matches its WriteTo.
      output.WriteTag(3, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)roomInfo.SerializedSize());
      roomInfo.WriteTo(output);
        if (HasArenaToken) output.WriteString(4, arenaToken);
    }

    /// <summary>
    /// Decodes into builder. 8 and 16 are fields 1 and 2 as varints; 26 is field 3 and 34 is field
    /// 4, both length-delimited.
    /// </summary>
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed builder) {
      SCArenaMatch message = (SCArenaMatch)builder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          case 8: {
            message.SetRetCode(input.ReadInt32());
            break;
          }
          case 16: {
            message.SetOpCode(input.ReadInt32());
            break;
          }
          // Reads a complete ArenaRoomInfo from the length-delimited bytes, then replaces the
          // stored instance.
          case 26: {
            ArenaRoomInfo subMessage = new ArenaRoomInfo();
            input.ReadMessage(subMessage);
            message.SetRoomInfo(subMessage);
            break;
          }
          case 34: {
            message.SetArenaToken(input.ReadString());
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Consults ArenaRoomInfo.IsInitialized only when room info was set; the default instance is
    /// written but not checked.
    /// </summary>
    public override bool IsInitialized() {
        if (_hasRoomInfo) {
          if (!roomInfo.IsInitialized()) return false;
        }
        return true;
    }

    #endregion
  }

  ////////////////////////////////////////////////////////////
  // message:SCArenaPayoff
  ////////////////////////////////////////////////////////////
  //返回给客户端
  [global::System.SerializableAttribute()]
  public class SCArenaPayoff : PacketDistributed {
    #region Properties
    public const int WinnerSeatFieldNumber = 1;
    private bool _hasWinnerSeat;
    private int winnerSeat_ = 0;
    public bool HasWinnerSeat {
      get { return _hasWinnerSeat; }
    }
    public int winnerSeat {
      get { return winnerSeat_; }
      set { SetWinnerSeat(value); }
    }

    public const int AttsFieldNumber = 2;
    /// <summary>
    /// Backs field 2. Callers see it only through the read-only attsList, and elements are added
    /// only through AddAtts.
    /// </summary>
    private Google.ProtocolBuffers.Collections.PopsicleList<com.elvitix.mo.message.AttStruct> atts_ = new Google.ProtocolBuffers.Collections.PopsicleList<com.elvitix.mo.message.AttStruct>();
    public global::System.Collections.Generic.IList<com.elvitix.mo.message.AttStruct> attsList {
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(atts_); }
    }
    public int attsCount {
      get { return atts_.Count; }
    }
    /// <summary>
    /// Indexes straight into the list, so an index outside 0 to attsCount - 1 throws.
    /// </summary>
    public com.elvitix.mo.message.AttStruct GetAtts(int index) {
      return atts_[index];
    }

    public const int SDatasFieldNumber = 3;
    private Google.ProtocolBuffers.Collections.PopsicleList<com.elvitix.mo.message.SDataStruct> sDatas_ = new Google.ProtocolBuffers.Collections.PopsicleList<com.elvitix.mo.message.SDataStruct>();
    /// <summary>
    /// taskDatas is the same read-only view as sDatasList.
    /// </summary>
    public global::System.Collections.Generic.IList<com.elvitix.mo.message.SDataStruct> taskDatas { get { return sDatasList; } }
    public global::System.Collections.Generic.IList<com.elvitix.mo.message.SDataStruct> sDatasList {
      get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(sDatas_); }
    }
    public int sDatasCount {
      get { return sDatas_.Count; }
    }
    public com.elvitix.mo.message.SDataStruct GetSDatas(int index) {
      return sDatas_[index];
    }

    public const int BrInfoFieldNumber = 4;
    private bool _hasBrInfo;
    /// <summary>
    /// The default BRInfo and ArenaInfo instances keep fields 4 and 5 non-null, since WriteTo
    /// writes both on every call.
    /// </summary>
    private com.elvitix.mo.message.BRInfo brInfo_ = new com.elvitix.mo.message.BRInfo();
    public bool HasBrInfo {
      get { return _hasBrInfo; }
    }
    /// <summary>
    /// warSituation returns and replaces the same BRInfo as brInfo.
    /// </summary>
    public com.elvitix.mo.message.BRInfo warSituation { get { return brInfo; } set { brInfo = value; } }
    public com.elvitix.mo.message.BRInfo brInfo {
      get { return brInfo_; }
      set { SetBrInfo(value); }
    }

    public const int ArenInfoFieldNumber = 5;
    private bool _hasArenInfo;
    private com.elvitix.mo.message.ArenaInfo arenInfo_ = new com.elvitix.mo.message.ArenaInfo();
    public bool HasArenInfo {
      get { return _hasArenInfo; }
    }
    public com.elvitix.mo.message.ArenaInfo arenInfo {
      get { return arenInfo_; }
      set { SetArenInfo(value); }
    }

    public const int RewardStarFieldNumber = 6;
    private bool _hasRewardStar;
    private int rewardStar_ = 0;
    public bool HasRewardStar {
      get { return _hasRewardStar; }
    }
    public int rewardStar {
      get { return rewardStar_; }
      set { SetRewardStar(value); }
    }

    #endregion

    #region Setters

    public void SetWinnerSeat(int value) {
      _hasWinnerSeat = true;
      memoizedSerializedSize = -1;
      winnerSeat_ = value;
    }

    /// <summary>
    /// Repeated fields have no has-flag: an empty list writes nothing, and each add resets the
    /// cached size.
    /// </summary>
    public void AddAtts(AttStruct value) {
      atts_.Add(value);
      memoizedSerializedSize = -1;
    }

    public void AddSDatas(SDataStruct value) {
      sDatas_.Add(value);
      memoizedSerializedSize = -1;
    }

    public void SetBrInfo(BRInfo value) {
      _hasBrInfo = true;
      memoizedSerializedSize = -1;
      brInfo_ = value;
    }

    public void SetArenInfo(ArenaInfo value) {
      _hasArenInfo = true;
      memoizedSerializedSize = -1;
      arenInfo_ = value;
    }

    public void SetRewardStar(int value) {
      _hasRewardStar = true;
      memoizedSerializedSize = -1;
      rewardStar_ = value;
    }
    #endregion

    #region Serialization

    /// <summary>
    /// The cached total includes every list element. Adding an element resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Fields 7 to 9 are written only when their private flags are set, the same rule the optional
    /// scalars follow.
    /// </summary>
    private bool hasRankingChange_;
    private int rankingChange_;
    /// <summary>Field 7, which the client reads and no other field of this message holds.</summary>
    public int rankingChange { get { return rankingChange_; } set { hasRankingChange_ = true; rankingChange_ = value; memoizedSerializedSize = -1; } }
    private bool hasRankingBefore_;
    private int rankingBefore_;
    /// <summary>Field 8, which the client reads and no other field of this message holds.</summary>
    public int rankingBefore { get { return rankingBefore_; } set { hasRankingBefore_ = true; rankingBefore_ = value; memoizedSerializedSize = -1; } }
    private bool hasBattleRecord_;
    /// <summary>
    /// Null until assigned. hasBattleRecord_ gates every use, so an unassigned record is neither
    /// sized nor written.
    /// </summary>
    private SCBattleRecord battleRecord_;
    /// <summary>Field 9, which the client reads and no other field of this message holds.</summary>
    public SCBattleRecord battleRecord { get { return battleRecord_; } set { hasBattleRecord_ = true; battleRecord_ = value; memoizedSerializedSize = -1; } }
    /// <summary>The player's vip level after the payoff; this message does not carry it, so it keeps its default.</summary>
    public int vipInfo;
    /// <summary>
    /// Walks the fields in number order. Example: winnerSeat 1, one 3-byte AttStruct, no SDatas,
    /// brInfo and arenInfo bodies of 0 bytes each, and rewardStar 2 give 2 + (1 + 1 + 3) + 2 + 2 +
    /// 2 = 13 bytes.
    /// </summary>
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
          if (HasWinnerSeat) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, winnerSeat);
        // Each element costs its own tag, length varint and body; the tag repeats for every
        // element.
        foreach (com.elvitix.mo.message.AttStruct element in attsList) {
          int elementSize = element.SerializedSize();
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)elementSize) + elementSize;
        }
        foreach (com.elvitix.mo.message.SDataStruct element in sDatasList) {
          int elementSize = element.SerializedSize();
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3) + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)elementSize) + elementSize;
        }
        // brInfo and arenInfo are added unconditionally, matching WriteTo.
        int brInfoSize = brInfo.SerializedSize();
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(4) + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)brInfoSize) + brInfoSize;
        int arenInfoSize = arenInfo.SerializedSize();
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(5) + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)arenInfoSize) + arenInfoSize;
          if (HasRewardStar) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, rewardStar);
        if (hasRankingChange_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(7, rankingChange_);
        if (hasRankingBefore_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, rankingBefore_);
        // Sized like the other nested fields: a one-byte tag 9, the varint of the body length,
        // then the body.
        if (hasBattleRecord_) { int h = battleRecord_.SerializedSize(); size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(9) + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) h) + h; }
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo (global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
        if (HasWinnerSeat) output.WriteInt32(1, winnerSeat);
        // Elements are written in list order, each with its own tag 2 and a length prefix taken
        // from element.SerializedSize.
        foreach (com.elvitix.mo.message.AttStruct element in attsList) {
          output.WriteTag(2, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint)element.SerializedSize());
          element.WriteTo(output);
        }
        foreach (com.elvitix.mo.message.SDataStruct element in sDatasList) {
          output.WriteTag(3, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
          output.WriteRawVarint32((uint)element.SerializedSize());
          element.WriteTo(output);
        }
      // Fields 4 and 5 follow the lists regardless of HasBrInfo and HasArenInfo.
      output.WriteTag(4, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)brInfo.SerializedSize());
      brInfo.WriteTo(output);
      output.WriteTag(5, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)arenInfo.SerializedSize());
      arenInfo.WriteTo(output);
        if (HasRewardStar) output.WriteInt32(6, rewardStar);
      // The flag, not the value, decides: a zero set through rankingChange or rankingBefore is
      // still written.
      if (hasRankingChange_) output.WriteInt32(7, rankingChange_);
      if (hasRankingBefore_) output.WriteInt32(8, rankingBefore_);
      if (hasBattleRecord_) { output.WriteTag(9, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited); output.WriteRawVarint32((uint) battleRecord_.SerializedSize()); battleRecord_.WriteTo(output); }
    }

    /// <summary>
    /// Decodes into builder. List elements are appended to any already present, so merging into a
    /// message that already holds atts adds to them rather than replacing them.
    /// </summary>
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed builder) {
      SCArenaPayoff message = (SCArenaPayoff)builder;
      // Reset first because tags 56, 64 and 74 assign fields directly and skip the setters that
      // would otherwise invalidate the cache.
      message.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return message;
          }
          case 8: {
            message.SetWinnerSeat(input.ReadInt32());
            break;
          }
          // 18 is field 2, length-delimited. Each occurrence adds one AttStruct, so n occurrences
          // yield n elements in input order.
          case 18: {
            AttStruct subMessage = new AttStruct();
            input.ReadMessage(subMessage);
            message.AddAtts(subMessage);
            break;
          }
          // 26 is field 3; each occurrence adds one SDataStruct after those already in the list.
          case 26: {
            SDataStruct subMessage = new SDataStruct();
            input.ReadMessage(subMessage);
            message.AddSDatas(subMessage);
            break;
          }
          // 34 and 42 are fields 4 and 5. Each replaces the stored BRInfo or ArenaInfo with a
          // freshly read one.
          case 34: {
            BRInfo subMessage = new BRInfo();
            input.ReadMessage(subMessage);
            message.SetBrInfo(subMessage);
            break;
          }
          case 42: {
            ArenaInfo subMessage = new ArenaInfo();
            input.ReadMessage(subMessage);
            message.SetArenInfo(subMessage);
            break;
          }
          case 48: {
            message.SetRewardStar(input.ReadInt32());
            break;
          }
          // 56 and 64 are fields 7 and 8 as varints (7 << 3 and 8 << 3); a repeat overwrites the
          // earlier value.
          case 56: { message.hasRankingChange_ = true; message.rankingChange_ = input.ReadInt32(); break; }
          case 64: { message.hasRankingBefore_ = true; message.rankingBefore_ = input.ReadInt32(); break; }
          // 74 is field 9, length-delimited (9 << 3 | 2). A new SCBattleRecord is read and stored,
          // replacing any earlier one.
          case 74: { SCBattleRecord m = new SCBattleRecord(); input.ReadMessage(m); message.hasBattleRecord_ = true; message.battleRecord_ = m; break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Checks every list element in order, then brInfo and arenInfo only when set. The first
    /// element or message that fails makes it return false.
    /// </summary>
    public override bool IsInitialized() {
        foreach (com.elvitix.mo.message.AttStruct element in attsList) {
          if (!element.IsInitialized()) return false;
        }
        foreach (com.elvitix.mo.message.SDataStruct element in sDatasList) {
          if (!element.IsInitialized()) return false;
        }
        if (_hasBrInfo) {
          if (!brInfo.IsInitialized()) return false;
        }
        if (_hasArenInfo) {
          if (!arenInfo.IsInitialized()) return false;
        }
        return true;
    }

    #endregion
  }


  #endregion
}
