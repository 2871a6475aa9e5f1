/*
 * Defines Protocol Buffers message classes for server-to-client packets on top of
 * PacketDistributed, each overriding IsInitialized, WriteTo, SerializedSize and MergeFrom. Scalar
 * fields carry a has-flag that their setter turns on. WriteTo and SerializedSize emit scalar
 * fields only when that flag is set, and every setter or adder clears the cached size. MergeFrom
 * reads tags until it gets 0, routes each known tag to a setter or adder and skips the rest.
 * SCBattleRecord nests SCFightActions, so sizes are computed bottom-up, and each parent's length
 * prefix depends on the child's SerializedSize matching the bytes its WriteTo emits.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {

  /// <summary>
  /// Match result packet: a return code, room and seat identifiers, two nested messages and an
  /// optional robot lineup id. Alias properties such as retCode, mRoomIndex and mHero read and
  /// write the same backing fields as the capitalised properties.
  /// </summary>
  [global::System.Serializable]
  public class SCAsyncMatch : PacketDistributed {
    public SCAsyncMatch() { }

    /// <summary>
    /// Wire tags combine field number and wire type as (number &lt;&lt; 3) | type. For example,
    /// field 1 as a varint gives tag 8, which MergeFrom matches.
    /// </summary>
    public const int RetCodeFieldNumber = 1;
    /// <summary>
    /// Set only by SetRetCode or a decoded tag 8. It stays true even if the value set is 0, so 0 is
    /// still written.
    /// </summary>
    private bool hasRetCode;
    private int retCode_;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Alias of RetCode. Assigning through it also sets the has-flag and clears the cached size.
    /// </summary>
    public int retCode { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    /// <summary>
    /// Clearing memoizedSerializedSize here makes the next SerializedSize recompute, so WriteTo's
    /// length prefixes match the new value.
    /// </summary>
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    public const int RoomIDFieldNumber = 2;
    private bool hasRoomID;
    private string roomID_ = "";
    public bool HasRoomID {
      get { return hasRoomID; }
    }
    /// <summary>
    /// Despite the name, this is the string RoomID (field 2), not an integer. SCEnterRoom has an
    /// int property of the same name that maps to its seat field instead.
    /// </summary>
    public string mRoomIndex { get { return RoomID; } set { RoomID = value; } }
    public string RoomID {
      get { return roomID_; }
      set { SetRoomID(value); }
    }
    public void SetRoomID(string value) {
      hasRoomID = true;
      memoizedSerializedSize = -1;
      roomID_ = value;
    }

    public const int YourSeatIDFieldNumber = 3;
    private bool hasYourSeatID;
    private int yourSeatID_;
    public bool HasYourSeatID {
      get { return hasYourSeatID; }
    }
    /// <summary>
    /// Alias of YourSeatID (field 3). It goes through SetYourSeatID, so writes mark the field
    /// present.
    /// </summary>
    public int mModulePrefix { get { return YourSeatID; } set { YourSeatID = value; } }
    public int YourSeatID {
      get { return yourSeatID_; }
      set { SetYourSeatID(value); }
    }
    public void SetYourSeatID(int value) {
      hasYourSeatID = true;
      memoizedSerializedSize = -1;
      yourSeatID_ = value;
    }

    public const int CptInfoFieldNumber = 4;
    private bool hasCptInfo;
    /// <summary>
    /// Starts as an empty ChgInfo, so CptInfo is non-null before any set or decode, and WriteTo can
    /// serialise it without a null check.
    /// </summary>
    private ChgInfo cptInfo_ = new ChgInfo();
    public bool HasCptInfo {
      get { return hasCptInfo; }
    }
    public ChgInfo mChgInfo { get { return CptInfo; } set { CptInfo = value; } }
    public ChgInfo CptInfo {
      get { return cptInfo_; }
      set { SetCptInfo(value); }
    }
    /// <summary>
    /// Replaces the nested object by reference. Changing fields on the old or new ChgInfo
    /// afterwards does not clear this message's cached size, so finish the child before calling
    /// SerializedSize here.
    /// </summary>
    public void SetCptInfo(ChgInfo value) {
      hasCptInfo = true;
      memoizedSerializedSize = -1;
      cptInfo_ = value;
    }

    public const int CptLineupFieldNumber = 5;
    private bool hasCptLineup;
    private HeroLineup cptLineup_ = new HeroLineup();
    public bool HasCptLineup {
      get { return hasCptLineup; }
    }
    public HeroLineup mHero { get { return CptLineup; } set { CptLineup = value; } }
    public HeroLineup CptLineup {
      get { return cptLineup_; }
      set { SetCptLineup(value); }
    }
    public void SetCptLineup(HeroLineup value) {
      hasCptLineup = true;
      memoizedSerializedSize = -1;
      cptLineup_ = value;
    }

    public const int RobotLineupIDFieldNumber = 6;
    private bool hasRobotLineupID;
    private int robotLineupID_;
    /// <summary>
    /// True once field 6 has been set or decoded, whatever its value. A robot lineup id of 0 still
    /// reports true.
    /// </summary>
    public bool mIsRobot { get { return HasRobotLineupID; } }
    public bool HasRobotLineupID {
      get { return hasRobotLineupID; }
    }
    public int mRobotId { get { return RobotLineupID; } set { RobotLineupID = value; } }
    public int RobotLineupID {
      get { return robotLineupID_; }
      set { SetRobotLineupID(value); }
    }
    public void SetRobotLineupID(int value) {
      hasRobotLineupID = true;
      memoizedSerializedSize = -1;
      robotLineupID_ = value;
    }

    /// <summary>
    /// -1 is the "not computed" marker. Any non-negative value is the byte count WriteTo will
    /// produce, reused until a setter resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;

    /// <summary>
    /// Only nested messages whose has-flag is set are checked. This message has no required scalar
    /// fields, so an empty instance is initialized.
    /// </summary>
    public override bool IsInitialized() {
      if (HasCptInfo) {
        if (!CptInfo.IsInitialized()) return false;
      }
      if (HasCptLineup) {
        if (!CptLineup.IsInitialized()) return false;
      }
      return true;
    }
    
    /// <summary>
    /// Fields are written in ascending field-number order. The byte count must stay equal to
    /// SerializedSize, because a parent message writes that count as this message's length prefix.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (hasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (hasRoomID) {
        output.WriteString(2, RoomID);
      }
      if (hasYourSeatID) {
        output.WriteInt32(3, YourSeatID);
      }
      // Fields 4 and 5 are written whether or not HasCptInfo or HasCptLineup is set, using the
      // default empty objects if never assigned. SerializedSize counts them the same way.
      output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) CptInfo.SerializedSize());
      CptInfo.WriteTo(output);
      output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) CptLineup.SerializedSize());
      CptLineup.WriteTo(output);
      if (hasRobotLineupID) {
        output.WriteInt32(6, RobotLineupID);
      }
    }
    
    /// <summary>
    /// Adds up tag, length and payload bytes for each field WriteTo emits, then caches the total.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      // -1 means the size has not been computed yet. Once it is cached, the value is returned as is
      // until a field is set, which resets it.
      if (size != -1) return size;
      
      size = 0;
      if (hasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (hasRoomID) {
        size += pb::CodedOutputStream.ComputeStringSize(2, RoomID);
      }
      if (hasYourSeatID) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, YourSeatID);
      }
      int cptInfoSize = CptInfo.SerializedSize();
      // Nested-message cost is tag + varint(length) + length. For example, a 300-byte ChgInfo adds
      // 1 + 2 + 300 = 303 bytes, since 300 needs two varint bytes.
      size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) cptInfoSize) + cptInfoSize;
      int cptLineupSize = CptLineup.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) cptLineupSize) + cptLineupSize;
      if (hasRobotLineupID) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, RobotLineupID);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// The second parameter is cast to SCAsyncMatch and filled in place, and that same object is
    /// returned. A non-SCAsyncMatch argument raises InvalidCastException at the cast.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCAsyncMatch output = (SCAsyncMatch) extensionRegistry;
      while (true) {
        // ReadTag yields 0 once the input is exhausted, which ends the loop through case 0.
        uint tag = input.ReadTag();
        switch (tag) {
          // Returning here is the only exit. A field seen twice leaves the last value, because
          // each case assigns through the setter.
          case 0: {
            return output;
          }
          case 8: {
            output.RetCode = input.ReadInt32();
            break;
          }
          // 18 is field 2 with wire type 2 (length-delimited): (2 << 3) | 2.
          case 18: {
            output.RoomID = input.ReadString();
            break;
          }
          case 24: {
            output.YourSeatID = input.ReadInt32();
            break;
          }
          // A fresh ChgInfo is decoded and then replaces CptInfo, so a repeated field 4 keeps only
          // the last occurrence rather than merging them.
          case 34: {
            ChgInfo subBuilder = new ChgInfo();
            input.ReadMessage(subBuilder);
            output.CptInfo = subBuilder;
            break;
          }
          case 42: {
            HeroLineup subBuilder = new HeroLineup();
            input.ReadMessage(subBuilder);
            output.CptLineup = subBuilder;
            break;
          }
          case 48: {
            output.RobotLineupID = input.ReadInt32();
            break;
          }
          // Unknown tags, including known field numbers arriving with a different wire type, are
          // skipped rather than rejected, so extra fields from the sender are dropped.
          default: { input.SkipField(tag); break; }
        }
      }
    }
  }
  
  /// <summary>
  /// Payoff packet: return code, reward stars, current rank, two repeated nested lists and a BRInfo
  /// message.
  /// </summary>
  [global::System.Serializable]
  public class SCAsyncPayoff : PacketDistributed {
    public SCAsyncPayoff() { }

    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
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

    public const int RewardStarFieldNumber = 2;
    private bool hasRewardStar;
    private int rewardStar_;
    public bool HasRewardStar {
      get { return hasRewardStar; }
    }
    public int RewardStar {
      get { return rewardStar_; }
      set { SetRewardStar(value); }
    }
    public void SetRewardStar(int value) {
      hasRewardStar = true;
      memoizedSerializedSize = -1;
      rewardStar_ = value;
    }

    public const int CurRankFieldNumber = 3;
    private bool hasCurRank;
    private int curRank_;
    public bool HasCurRank {
      get { return hasCurRank; }
    }
    public int CurRank {
      get { return curRank_; }
      set { SetCurRank(value); }
    }
    public void SetCurRank(int value) {
      hasCurRank = true;
      memoizedSerializedSize = -1;
      curRank_ = value;
    }

    public const int AttsFieldNumber = 4;
    /// <summary>
    /// Backing list for repeated field 4. Entries are added only through AddAtts, which also clears
    /// the cached size.
    /// </summary>
    private pbc::PopsicleList<AttStruct> atts_ = new pbc::PopsicleList<AttStruct>();
    public scg::IList<AttStruct> AttsList {
      // Callers get a read-only wrapper, so the list cannot bypass AddAtts and leave a stale
      // cached size.
      get { return pbc::Lists.AsReadOnly(atts_); }
    }
    public int AttsCount {
      get { return atts_.Count; }
    }
    public AttStruct GetAtts(int index) {
      return atts_[index];
    }
    /// <summary>
    /// Appends without de-duplicating, so adding the same AttStruct twice serialises it twice.
    /// </summary>
    public void AddAtts(AttStruct value) {
      atts_.Add(value);
      memoizedSerializedSize = -1;
    }

    public const int SDatasFieldNumber = 5;
    private pbc::PopsicleList<SDataStruct> sDatas_ = new pbc::PopsicleList<SDataStruct>();
    public scg::IList<SDataStruct> SDatasList {
      get { return pbc::Lists.AsReadOnly(sDatas_); }
    }
    public int SDatasCount {
      get { return sDatas_.Count; }
    }
    public SDataStruct GetSDatas(int index) {
      return sDatas_[index];
    }
    public void AddSDatas(SDataStruct value) {
      sDatas_.Add(value);
      memoizedSerializedSize = -1;
    }

    public const int BrInfoFieldNumber = 6;
    private bool hasBrInfo;
    private BRInfo brInfo_ = new BRInfo();
    public bool HasBrInfo {
      get { return hasBrInfo; }
    }
    public BRInfo BrInfo {
      get { return brInfo_; }
      set { SetBrInfo(value); }
    }
    public void SetBrInfo(BRInfo value) {
      hasBrInfo = true;
      memoizedSerializedSize = -1;
      brInfo_ = value;
    }

    private int memoizedSerializedSize = -1;

    /// <summary>
    /// Every list entry must be initialized, and BrInfo only when its flag is set. Empty lists
    /// pass.
    /// </summary>
    public override bool IsInitialized() {
      foreach (AttStruct element in AttsList) {
        if (!element.IsInitialized()) return false;
      }
      foreach (SDataStruct element in SDatasList) {
        if (!element.IsInitialized()) return false;
      }
      if (HasBrInfo) {
        if (!BrInfo.IsInitialized()) return false;
      }
      return true;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (hasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (hasRewardStar) {
        output.WriteInt32(2, RewardStar);
      }
      if (hasCurRank) {
        output.WriteInt32(3, CurRank);
      }
      // Each repeated element gets its own tag 4 and length prefix; this is not the packed
      // encoding. An empty list writes nothing.
      foreach (AttStruct element in AttsList) {
        output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (SDataStruct element in SDatasList) {
        output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      // Field 6 is always emitted, even when HasBrInfo is false, in which case the default empty
      // BRInfo is written.
      output.WriteTag(6, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) BrInfo.SerializedSize());
      BrInfo.WriteTo(output);
    }
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (hasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (hasRewardStar) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, RewardStar);
      }
      if (hasCurRank) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, CurRank);
      }
      // Each element costs tag + varint(length) + length. For example, three 10-byte AttStructs
      // add 3 × (1 + 1 + 10) = 36 bytes.
      foreach (AttStruct element in AttsList) {
        int elementSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
      }
      foreach (SDataStruct element in SDatasList) {
        int elementSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
      }
      int brInfoSize = BrInfo.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(6) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) brInfoSize) + brInfoSize;
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// Fills the passed object in place. Repeated fields append to whatever entries it already
    /// holds, while scalars and BrInfo are overwritten.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCAsyncPayoff output = (SCAsyncPayoff) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return output;
          }
          case 8: {
            output.RetCode = input.ReadInt32();
            break;
          }
          case 16: {
            output.RewardStar = input.ReadInt32();
            break;
          }
          case 24: {
            output.CurRank = input.ReadInt32();
            break;
          }
          // Each tag-34 record becomes one appended AttStruct, so the list order follows the order
          // on the wire.
          case 34: {
            AttStruct subBuilder = new AttStruct();
            input.ReadMessage(subBuilder);
            output.AddAtts(subBuilder);
            break;
          }
          case 42: {
            SDataStruct subBuilder = new SDataStruct();
            input.ReadMessage(subBuilder);
            output.AddSDatas(subBuilder);
            break;
          }
          case 50: {
            BRInfo subBuilder = new BRInfo();
            input.ReadMessage(subBuilder);
            output.BrInfo = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
  }
  
  /// <summary>
  /// Battle record packet: the viewer's seat, hero lists for both sides, a list of SCFightActions
  /// rounds, two artifacts, a version and an extra field 8 flag.
  /// </summary>
  [global::System.Serializable]
  public class SCBattleRecord : PacketDistributed {
    public SCBattleRecord() { }

    public const int my_seatFieldNumber = 1;
    private bool hasMy_seat;
    private int my_seat_;
    public bool HasMy_seat {
      get { return hasMy_seat; }
    }
    /// <summary>
    /// Alias of My_seat (field 1), the one field IsInitialized requires.
    /// </summary>
    public int reportSeatID { get { return My_seat; } set { My_seat = value; } }
    public int My_seat {
      get { return my_seat_; }
      set { SetMy_seat(value); }
    }
    public void SetMy_seat(int value) {
      hasMy_seat = true;
      memoizedSerializedSize = -1;
      my_seat_ = value;
    }

    public const int my_hero_infoFieldNumber = 2;
    private pbc::PopsicleList<ChsHeroInfo> myHeroInfo_ = new pbc::PopsicleList<ChsHeroInfo>();
    /// <summary>
    /// my_hero and peer_hero are read-only views over fields 2 and 3. Items are added with
    /// AddMy_hero_info and AddHis_hero_info.
    /// </summary>
    public scg::IList<ChsHeroInfo> my_hero { get { return My_hero_infoList; } }
    public scg::IList<ChsHeroInfo> My_hero_infoList {
      get { return pbc::Lists.AsReadOnly(myHeroInfo_); }
    }
    public int My_hero_infoCount {
      get { return myHeroInfo_.Count; }
    }
    public ChsHeroInfo GetMy_hero_info(int index) {
      return myHeroInfo_[index];
    }
    public void AddMy_hero_info(ChsHeroInfo value) {
      myHeroInfo_.Add(value);
      memoizedSerializedSize = -1;
    }

    public const int his_hero_infoFieldNumber = 3;
    private pbc::PopsicleList<ChsHeroInfo> hisHeroInfo_ = new pbc::PopsicleList<ChsHeroInfo>();
    public scg::IList<ChsHeroInfo> peer_hero { get { return His_hero_infoList; } }
    public scg::IList<ChsHeroInfo> His_hero_infoList {
      get { return pbc::Lists.AsReadOnly(hisHeroInfo_); }
    }
    public int His_hero_infoCount {
      get { return hisHeroInfo_.Count; }
    }
    public ChsHeroInfo GetHis_hero_info(int index) {
      return hisHeroInfo_[index];
    }
    public void AddHis_hero_info(ChsHeroInfo value) {
      hisHeroInfo_.Add(value);
      memoizedSerializedSize = -1;
    }

    public const int fight_actionFieldNumber = 4;
    private pbc::PopsicleList<SCFightActions> fightAction_ = new pbc::PopsicleList<SCFightActions>();
    /// <summary>
    /// warActionsList, action_sets, fightActions and recordPackage all return the same read-only
    /// view of field 4.
    /// </summary>
    public scg::IList<SCFightActions> warActionsList { get { return Fight_actionList; } }
    public scg::IList<SCFightActions> action_sets { get { return Fight_actionList; } }
    public scg::IList<SCFightActions> fightActions { get { return Fight_actionList; } }
    public scg::IList<SCFightActions> recordPackage { get { return Fight_actionList; } }
    public scg::IList<SCFightActions> Fight_actionList {
      get { return pbc::Lists.AsReadOnly(fightAction_); }
    }
    /// <summary>
    /// winside, actions_count, round and the other int properties here all return the number of
    /// SCFightActions entries, not a separate decoded value.
    /// </summary>
    public int winside { get { return Fight_actionCount; } }
    public int actions_count { get { return Fight_actionCount; } }
    public int round { get { return Fight_actionCount; } }
    public int action_sets_count { get { return Fight_actionCount; } }
    public int fight_actionListCount { get { return Fight_actionCount; } }
    public int fightActionCount { get { return Fight_actionCount; } }
    public int fightAction { get { return Fight_actionCount; } }
    public int Fight_actionCount {
      get { return fightAction_.Count; }
    }
    public SCFightActions GetFight_action(int index) {
      return fightAction_[index];
    }
    public void AddFight_action(SCFightActions value) {
      fightAction_.Add(value);
      memoizedSerializedSize = -1;
    }

    public const int my_artifactFieldNumber = 5;
    private bool hasMy_artifact;
    private ArtifactInfo myArtifact_ = new ArtifactInfo();
    public bool HasMy_artifact {
      get { return hasMy_artifact; }
    }
    public ArtifactInfo my_artifact { get { return My_artifact; } set { My_artifact = value; } }
    public ArtifactInfo My_artifact {
      get { return myArtifact_; }
      set { SetMy_artifact(value); }
    }
    public void SetMy_artifact(ArtifactInfo value) {
      hasMy_artifact = true;
      memoizedSerializedSize = -1;
      myArtifact_ = value;
    }

    public const int his_artifactFieldNumber = 6;
    private bool hasHis_artifact;
    private ArtifactInfo hisArtifact_ = new ArtifactInfo();
    public bool HasHis_artifact {
      get { return hasHis_artifact; }
    }
    public ArtifactInfo peer_artifact { get { return His_artifact; } set { His_artifact = value; } }
    public ArtifactInfo His_artifact {
      get { return hisArtifact_; }
      set { SetHis_artifact(value); }
    }
    public void SetHis_artifact(ArtifactInfo value) {
      hasHis_artifact = true;
      memoizedSerializedSize = -1;
      hisArtifact_ = value;
    }

    public const int versionFieldNumber = 7;
    private bool hasVersion;
    private int version_;
    public bool HasVersion {
      get { return hasVersion; }
    }
    public int Version {
      get { return version_; }
      set { SetVersion(value); }
    }
    public void SetVersion(int value) {
      hasVersion = true;
      memoizedSerializedSize = -1;
      version_ = value;
    }

    private int memoizedSerializedSize = -1;

    public override bool IsInitialized() {
      // Field 1 is required: an instance without My_seat is reported uninitialized even if all
      // nested messages are valid.
      if (!hasMy_seat) return false;
      foreach (ChsHeroInfo element in My_hero_infoList) {
        if (!element.IsInitialized()) return false;
      }
      foreach (ChsHeroInfo element in His_hero_infoList) {
        if (!element.IsInitialized()) return false;
      }
      foreach (SCFightActions element in Fight_actionList) {
        if (!element.IsInitialized()) return false;
      }
      if (HasMy_artifact) {
        if (!My_artifact.IsInitialized()) return false;
      }
      if (HasHis_artifact) {
        if (!His_artifact.IsInitialized()) return false;
      }
      return true;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (hasMy_seat) {
        output.WriteInt32(1, My_seat);
      }
      foreach (ChsHeroInfo element in My_hero_infoList) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (ChsHeroInfo element in His_hero_infoList) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      foreach (SCFightActions element in Fight_actionList) {
        output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) My_artifact.SerializedSize());
      My_artifact.WriteTo(output);
      output.WriteTag(6, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) His_artifact.SerializedSize());
      His_artifact.WriteTo(output);
      if (hasVersion) {
        output.WriteInt32(7, Version);
      }
      // Field 8 is written last, and only after succeed, is_finished or bResult was assigned or
      // tag 64 was decoded.
      if (hasSucceed_) output.WriteInt32(8, succeed_);
    }
    
    /// <summary>
    /// Backing for field 8. The flag is kept separately from the value, so an explicit false (0) is
    /// still written once set.
    /// </summary>
    private bool hasSucceed_;
    private int succeed_;
    /// <summary>Field 8, which the client reads and no other field of this message holds.</summary>
    public bool is_finished { get { return succeed; } set { succeed = value; } }
    public bool bResult { get { return succeed; } set { succeed = value; } }
    /// <summary>
    /// The wire value is an int: any non-zero decoded value reads as true, and setting writes 1 or
    /// 0.
    /// </summary>
    public bool succeed { get { return succeed_ != 0; } set { hasSucceed_ = true; succeed_ = (value ? 1 : 0); memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (hasMy_seat) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, My_seat);
      }
      foreach (ChsHeroInfo element in My_hero_infoList) {
        int elementSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
      }
      foreach (ChsHeroInfo element in His_hero_infoList) {
        int elementSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
      }
      foreach (SCFightActions element in Fight_actionList) {
        int elementSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
      }
      int myArtifactSize = My_artifact.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) myArtifactSize) + myArtifactSize;
      int hisArtifactSize = His_artifact.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(6) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) hisArtifactSize) + hisArtifactSize;
      if (hasVersion) {
        size += pb::CodedOutputStream.ComputeInt32Size(7, Version);
      }
      // Adds field 8's cost under the same flag WriteTo checks. For example, succeed = true adds 1
      // tag byte + 1 value byte.
      if (hasSucceed_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, succeed_);
      memoizedSerializedSize = size;
      return size;
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCBattleRecord output = (SCBattleRecord) extensionRegistry;
      // Cases 64 writes hasSucceed_ and succeed_ directly, bypassing a setter, so the cache is
      // cleared up front to keep SerializedSize from returning a stale total.
      output.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return output;
          }
          case 8: {
            output.My_seat = input.ReadInt32();
            break;
          }
          case 18: {
            ChsHeroInfo subBuilder = new ChsHeroInfo();
            input.ReadMessage(subBuilder);
            output.AddMy_hero_info(subBuilder);
            break;
          }
          case 26: {
            ChsHeroInfo subBuilder = new ChsHeroInfo();
            input.ReadMessage(subBuilder);
            output.AddHis_hero_info(subBuilder);
            break;
          }
          case 34: {
            SCFightActions subBuilder = new SCFightActions();
            input.ReadMessage(subBuilder);
            output.AddFight_action(subBuilder);
            break;
          }
          case 42: {
            ArtifactInfo subBuilder = new ArtifactInfo();
            input.ReadMessage(subBuilder);
            output.My_artifact = subBuilder;
            break;
          }
          case 50: {
            ArtifactInfo subBuilder = new ArtifactInfo();
            input.ReadMessage(subBuilder);
            output.His_artifact = subBuilder;
            break;
          }
          case 56: {
            output.Version = input.ReadInt32();
            break;
          }
          // 64 is field 8 as a varint: (8 << 3) | 0. The raw int is stored as is; succeed
          // interprets it.
          case 64: { output.hasSucceed_ = true; output.succeed_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }
  }
  
  /// <summary>
  /// Enter-room reply: return code, seat id, stronger rank and an optional arena id in field 4.
  /// </summary>
  [global::System.Serializable]
  public class SCEnterRoom : PacketDistributed {
    public SCEnterRoom() { }

    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int retval { get { return RetCode; } set { RetCode = value; } }
    public int mLastIndex { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    public const int SeatIDFieldNumber = 2;
    private bool hasSeatID;
    private int seatID_;
    public bool HasSeatID {
      get { return hasSeatID; }
    }
    public int mySeat { get { return SeatID; } set { SeatID = value; } }
    /// <summary>
    /// Alias of SeatID (field 2) with the same name as SCAsyncMatch's string RoomID alias. retval
    /// and mLastIndex both alias RetCode.
    /// </summary>
    public int mRoomIndex { get { return SeatID; } set { SeatID = value; } }
    public int SeatID {
      get { return seatID_; }
      set { SetSeatID(value); }
    }
    public void SetSeatID(int value) {
      hasSeatID = true;
      memoizedSerializedSize = -1;
      seatID_ = value;
    }

    public const int StrongerRankFieldNumber = 3;
    private bool hasStrongerRank;
    private int strongerRank_;
    public bool HasStrongerRank {
      get { return hasStrongerRank; }
    }
    public int StrongerRank {
      get { return strongerRank_; }
      set { SetStrongerRank(value); }
    }
    public void SetStrongerRank(int value) {
      hasStrongerRank = true;
      memoizedSerializedSize = -1;
      strongerRank_ = value;
    }

    private int memoizedSerializedSize = -1;

    /// <summary>
    /// Contains no required or nested fields, so any instance counts as initialized.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (hasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (hasSeatID) {
        output.WriteInt32(2, SeatID);
      }
      if (hasStrongerRank) {
        output.WriteInt32(3, StrongerRank);
      }
      // Field 4 is written only when arenaID was assigned or tag 32 was decoded.
      if (hasArenaID_) output.WriteInt32(4, arenaID_);
    }
    
    private bool hasArenaID_;
    private int arenaID_;
    /// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
    public int arenaID { get { return arenaID_; } set { hasArenaID_ = true; arenaID_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Reports whether field 4 is present, so an arena id of 0 can be told apart from an absent
    /// one.
    /// </summary>
    public bool have_arenaID { get { return hasArenaID_; } }
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (hasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (hasSeatID) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, SeatID);
      }
      if (hasStrongerRank) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, StrongerRank);
      }
      if (hasArenaID_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, arenaID_);
      memoizedSerializedSize = size;
      return size;
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCEnterRoom output = (SCEnterRoom) extensionRegistry;
      // Case 32 sets arenaID_ without the property setter, so the cached size is cleared before
      // decoding begins.
      output.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return output;
          }
          case 8: {
            output.RetCode = input.ReadInt32();
            break;
          }
          case 16: {
            output.SeatID = input.ReadInt32();
            break;
          }
          case 24: {
            output.StrongerRank = input.ReadInt32();
            break;
          }
          // 32 is field 4 as a varint: (4 << 3) | 0.
          case 32: { output.hasArenaID_ = true; output.arenaID_ = input.ReadInt32(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }
  }
  
  /// <summary>
  /// One entry of SCBattleRecord's field 4: a list of BaseActions plus two optional integers.
  /// SCBattleRecord's length prefix for it depends on this class's SerializedSize.
  /// </summary>
  [global::System.Serializable]
  public class SCFightActions : PacketDistributed {
    public SCFightActions() { }

    public const int base_actionFieldNumber = 1;
    private pbc::PopsicleList<BaseActions> baseAction_ = new pbc::PopsicleList<BaseActions>();
    public scg::IList<BaseActions> Base_actionList {
      get { return pbc::Lists.AsReadOnly(baseAction_); }
    }
    /// <summary>
    /// Alias of Base_actionCount: the number of BaseActions entries.
    /// </summary>
    public int base_actionListCount { get { return Base_actionCount; } }
    public int Base_actionCount {
      get { return baseAction_.Count; }
    }
    public BaseActions GetBase_action(int index) {
      return baseAction_[index];
    }
    public void AddBase_action(BaseActions value) {
      baseAction_.Add(value);
      memoizedSerializedSize = -1;
    }

    public const int counterFieldNumber = 2;
    private bool hasCounter;
    private int counter_;
    public bool HasCounter {
      get { return hasCounter; }
    }
    /// <summary>
    /// ticks and time both alias Counter (field 2).
    /// </summary>
    public int ticks { get { return Counter; } set { Counter = value; } }
    public int time { get { return Counter; } set { Counter = value; } }
    public int Counter {
      get { return counter_; }
      set { SetCounter(value); }
    }
    public void SetCounter(int value) {
      hasCounter = true;
      memoizedSerializedSize = -1;
      counter_ = value;
    }

    public const int arena_timeFieldNumber = 3;
    private bool hasArena_time;
    private int arena_time_;
    /// <summary>
    /// Alias of HasArena_time. battleTime reads and writes Arena_time (field 3).
    /// </summary>
    public bool have_battleTime { get { return HasArena_time; } }
    public bool HasArena_time {
      get { return hasArena_time; }
    }
    public int battleTime { get { return Arena_time; } set { Arena_time = value; } }
    public int Arena_time {
      get { return arena_time_; }
      set { SetArena_time(value); }
    }
    public void SetArena_time(int value) {
      hasArena_time = true;
      memoizedSerializedSize = -1;
      arena_time_ = value;
    }

    private int memoizedSerializedSize = -1;

    public override bool IsInitialized() {
      foreach (BaseActions element in Base_actionList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
    
    /// <summary>
    /// The repeated field 1 is written first, then fields 2 and 3 only when their flags are set, in
    /// the same order SerializedSize counts them.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      foreach (BaseActions element in Base_actionList) {
        output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      if (hasCounter) {
        output.WriteInt32(2, Counter);
      }
      if (hasArena_time) {
        output.WriteInt32(3, Arena_time);
      }
    }
    
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      foreach (BaseActions element in Base_actionList) {
        int elementSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
      }
      if (hasCounter) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Counter);
      }
      if (hasArena_time) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Arena_time);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    /// <summary>
    /// Fills the passed SCFightActions in place, appending decoded BaseActions to any already
    /// present.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCFightActions output = (SCFightActions) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return output;
          }
          // 10 is field 1 with wire type 2 (length-delimited): (1 << 3) | 2. Each occurrence
          // appends one BaseActions.
          case 10: {
            BaseActions subBuilder = new BaseActions();
            input.ReadMessage(subBuilder);
            output.AddBase_action(subBuilder);
            break;
          }
          case 16: {
            output.Counter = input.ReadInt32();
            break;
          }
          case 24: {
            output.Arena_time = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
  }
}
