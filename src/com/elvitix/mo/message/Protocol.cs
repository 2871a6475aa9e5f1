/*
 * Defines messages exchanged with a server; each is a PacketDistributed subclass that encodes and
 * decodes itself in protocol buffer wire format through the library's coded streams. Each field
 * has a private value and a presence flag, and its setter raises the flag and clears a cached byte
 * size. SerializedSize adds up the encoded length of the present fields and caches the total.
 * WriteTo writes those fields in ascending field-number order, and MergeFrom reads tags until the
 * end tag 0, sending each known tag to a setter and skipping the rest. Many messages also expose
 * extra property names that read and write the same field, so writing any one of them changes all
 * of them.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {

  #region Messages

  /// <summary>
  /// Arena status message with int32 fields 1 to 4, int64 fields 5 to 7, string fields 8 and 9, and
  /// int32 fields 10 and 11. Fields 10 and 11 have no FieldNumber constant and no Has property;
  /// only their private flags gate whether they are written.
  /// </summary>
  [global::System.Serializable]
  public class ArenaRaceInfo : PacketDistributed {
    public const int IdFieldNumber = 1;
    private bool hasId;
    private int id_;
    public bool HasId {
      get { return hasId; }
    }
    /// <summary>
    /// mCurSeason and excessCount are further names for field 1. Setting either goes through SetId,
    /// so HasId becomes true and the cached size is cleared exactly as when Id is set directly.
    /// </summary>
    public int mCurSeason { get { return Id; } set { Id = value; } }
    public int excessCount { get { return Id; } set { Id = value; } }
    public int Id {
      get { return id_; }
      set { SetId(value); }
    }
    /// <summary>
    /// Every setter here follows the same three steps. It marks the field present so SerializedSize
    /// and WriteTo include it, and it sets the cache to -1 so the next SerializedSize call recounts
    /// instead of returning a length that no longer matches the data.
    /// </summary>
    public void SetId(int value) {
      hasId = true;
      memoizedSerializedSize = -1;
      id_ = value;
    }

    public const int DurationFieldNumber = 2;
    private bool hasDuration;
    private int duration_;
    public bool HasDuration {
      get { return hasDuration; }
    }
    public int mSelectTime { get { return Duration; } set { Duration = value; } }
    public int Duration {
      get { return duration_; }
      set { SetDuration(value); }
    }
    public void SetDuration(int value) {
      hasDuration = true;
      memoizedSerializedSize = -1;
      duration_ = value;
    }

    public const int errorStageFieldNumber = 3;
    private bool haserrorStage;
    private int errorStage_;
    public bool HaserrorStage {
      get { return haserrorStage; }
    }
    /// <summary>
    /// mSettleState is another name for field 3 (errorStage); reading or writing it goes through
    /// the errorStage property.
    /// </summary>
    public int mSettleState { get { return errorStage; } set { errorStage = value; } }
    public int errorStage {
      get { return errorStage_; }
      set { SetErrorStage(value); }
    }
    public void SetErrorStage(int value) {
      haserrorStage = true;
      memoizedSerializedSize = -1;
      errorStage_ = value;
    }

    public const int stageFieldNumber = 4;
    private bool hasstage;
    private int stage_;
    public bool Hasstage {
      get { return hasstage; }
    }
    /// <summary>
    /// mArenaState and phase are both further names for field 4, so the three properties always
    /// hold the same value.
    /// </summary>
    public int mArenaState { get { return stage; } set { stage = value; } }
    public int phase { get { return stage; } set { stage = value; } }
    public int stage {
      get { return stage_; }
      set { SetStage(value); }
    }
    public void SetStage(int value) {
      hasstage = true;
      memoizedSerializedSize = -1;
      stage_ = value;
    }

    public const int startTimeFieldNumber = 5;
    private bool hasstartTime;
    private long startTime_;
    public bool HasstartTime {
      get { return hasstartTime; }
    }
    /// <summary>
    /// mSettleTime is another name for the int64 field 5 (startTime). A long value set here is
    /// encoded as a varint of up to 10 bytes plus a one-byte tag.
    /// </summary>
    public long mSettleTime { get { return startTime; } set { startTime = value; } }
    public long startTime {
      get { return startTime_; }
      set { SetStartTime(value); }
    }
    public void SetStartTime(long value) {
      hasstartTime = true;
      memoizedSerializedSize = -1;
      startTime_ = value;
    }

    public const int nextStartTimeFieldNumber = 6;
    private bool hasnextStartTime;
    private long nextStartTime_;
    public bool HasnextStartTime {
      get { return hasnextStartTime; }
    }
    /// <summary>
    /// mNextOpenTime is another name for field 6 (nextStartTime).
    /// </summary>
    public long mNextOpenTime { get { return nextStartTime; } set { nextStartTime = value; } }
    public long nextStartTime {
      get { return nextStartTime_; }
      set { SetNextStartTime(value); }
    }
    public void SetNextStartTime(long value) {
      hasnextStartTime = true;
      memoizedSerializedSize = -1;
      nextStartTime_ = value;
    }

    public const int nextEndTimeFieldNumber = 7;
    private bool hasnextEndTime;
    private long nextEndTime_;
    public bool HasnextEndTime {
      get { return hasnextEndTime; }
    }
    /// <summary>
    /// mResoltTime is another name for field 7 (nextEndTime).
    /// </summary>
    public long mResoltTime { get { return nextEndTime; } set { nextEndTime = value; } }
    public long nextEndTime {
      get { return nextEndTime_; }
      set { SetNextEndTime(value); }
    }
    public void SetNextEndTime(long value) {
      hasnextEndTime = true;
      memoizedSerializedSize = -1;
      nextEndTime_ = value;
    }

    public const int noticeFieldNumber = 8;
    private bool hasnotice;
    /// <summary>
    /// Starts as an empty string, so reading notice before anything is assigned returns "" rather
    /// than null. HasNotice stays false until a setter or MergeFrom assigns a value.
    /// </summary>
    private string notice_ = "";
    public bool Hasnotice {
      get { return hasnotice; }
    }
    /// <summary>
    /// mErrorMsg is another name for the string field 8 (notice).
    /// </summary>
    public string mErrorMsg { get { return notice; } set { notice = value; } }
    public string notice {
      get { return notice_; }
      set { SetNotice(value); }
    }
    public void SetNotice(string value) {
      hasnotice = true;
      memoizedSerializedSize = -1;
      notice_ = value;
    }

    public const int pointRaceChgTimeFieldNumber = 9;
    private bool haspointRaceChgTime;
    private string pointRaceChgTime_ = "";
    public bool HaspointRaceChgTime {
      get { return haspointRaceChgTime; }
    }
    /// <summary>
    /// mArenaLimitTime is another name for the string field 9 (pointRaceChgTime). The value is
    /// carried as text, not as a number.
    /// </summary>
    public string mArenaLimitTime { get { return pointRaceChgTime; } set { pointRaceChgTime = value; } }
    public string pointRaceChgTime {
      get { return pointRaceChgTime_; }
      set { SetPointRaceChgTime(value); }
    }
    public void SetPointRaceChgTime(string value) {
      haspointRaceChgTime = true;
      memoizedSerializedSize = -1;
      pointRaceChgTime_ = value;
    }

    /// <summary>
    /// -1 means the size has not been computed yet. Any other value is the byte count last computed
    /// by SerializedSize, and it is returned unchanged until a setter resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Presence flag for field 10. It is raised by the batch setter and by MergeFrom, and nothing
    /// in this class lowers it. Once raised, field 10 is written on every WriteTo, even when its
    /// value is 0.
    /// </summary>
    private bool hasBatch_;
    private int batch_;
    /// <summary>Field 10, which the client reads and no other field of this message holds.</summary>
    public int batch { get { return batch_; } set { hasBatch_ = true; batch_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Presence flag for field 11, set by the roundID setter and by MergeFrom. Like hasBatch_, it
    /// is never cleared here.
    /// </summary>
    private bool hasRoundID_;
    private int roundID_;
    /// <summary>Field 11, which the client reads and no other field of this message holds.</summary>
    public int roundID { get { return roundID_; } set { hasRoundID_ = true; roundID_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Returns the cached size if there is one. Otherwise it adds up, for each present field, the
    /// tag bytes plus the encoded value, then stores the total. For example, Id = 5 and notice =
    /// "abc" gives (1 + 1) + (1 + 1 + 3) = 7 bytes.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      // ComputeInt32Size adds a one-byte tag (field numbers up to 15 fit in one byte) to the
      // varint of the value. For example, 300 encodes as two varint bytes, giving 3. A negative
      // int32 is sign-extended and takes 10 varint bytes, giving 11.
      if (HasId) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Id);
      }
      if (HasDuration) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, Duration);
      }
      if (HaserrorStage) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, errorStage);
      }
      if (Hasstage) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, stage);
      }
      if (HasstartTime) {
        // int64 fields use the same varint rule over 64 bits, so a value such as a millisecond
        // timestamp around 1.7e12 takes 6 varint bytes plus the tag.
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt64Size(5, startTime);
      }
      if (HasnextStartTime) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt64Size(6, nextStartTime);
      }
      if (HasnextEndTime) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt64Size(7, nextEndTime);
      }
      if (Hasnotice) {
        // String size is tag + varint length + UTF-8 byte count. For example, "abc" on field 8
        // costs 1 + 1 + 3 = 5 bytes, and an empty but present string still costs 2.
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(8, notice);
      }
      if (HaspointRaceChgTime) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(9, pointRaceChgTime);
      }
      // Fields 10 and 11 are counted from their private flags and fields, using the same int32
      // rule as the fields above.
      if (hasBatch_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(10, batch_);
      if (hasRoundID_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(11, roundID_);
      memoizedSerializedSize = size;
      return size;
    }

    /// <summary>
    /// Writes only the present fields, in the same order and with the same checks that
    /// SerializedSize uses to count them. A caller that reserves SerializedSize() bytes therefore
    /// receives exactly that many.
    /// </summary>
    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasId) {
        output.WriteInt32(1, Id);
      }
      if (HasDuration) {
        output.WriteInt32(2, Duration);
      }
      if (HaserrorStage) {
        output.WriteInt32(3, errorStage);
      }
      if (Hasstage) {
        output.WriteInt32(4, stage);
      }
      if (HasstartTime) {
        output.WriteInt64(5, startTime);
      }
      if (HasnextStartTime) {
        output.WriteInt64(6, nextStartTime);
      }
      if (HasnextEndTime) {
        output.WriteInt64(7, nextEndTime);
      }
      if (Hasnotice) {
        output.WriteString(8, notice);
      }
      if (HaspointRaceChgTime) {
        output.WriteString(9, pointRaceChgTime);
      }
      if (hasBatch_) output.WriteInt32(10, batch_);
      if (hasRoundID_) output.WriteInt32(11, roundID_);
    }

    /// <summary>
    /// Decodes into the instance passed as extensionResolver, not into this one. That argument must
    /// be an ArenaRaceInfo or the cast throws. Decoded values overwrite fields already set on the
    /// target, and fields absent from the input keep their current values and flags.
    /// </summary>
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionResolver) {
      ArenaRaceInfo thisPackage = (ArenaRaceInfo)extensionResolver;
      // Clearing the cache up front is needed because cases 80 and 88 assign fields directly
      // without going through a setter. Without this reset, decoding only field 10 or 11 would
      // leave an old cached size in place.
      thisPackage.memoizedSerializedSize = -1;
      while (true) {
        // Each tag is (field number << 3) | wire type. Wire type 0 is a varint and 2 is
        // length-delimited. For example, field 4 as a varint gives 4 << 3 | 0 = 32.
        uint tag = input.ReadTag();
        switch (tag) {
          // ReadTag returns 0 once the input is exhausted, so this is the only way out of the
          // loop. The filled target instance is returned.
          case 0: return thisPackage;
          default: {
            // Tags this message does not know, including known field numbers arriving with an
            // unexpected wire type, are read past and dropped. Continue goes back to ReadTag.
            input.SkipField(tag);
            continue;
          }
          // Tag 8 is field 1 with wire type 0 (varint).
          case 8: {
            thisPackage.SetId(input.ReadInt32());
            break;
          }
          case 16: {
            thisPackage.SetDuration(input.ReadInt32());
            break;
          }
          case 24: {
            thisPackage.SetErrorStage(input.ReadInt32());
            break;
          }
          case 32: {
            thisPackage.SetStage(input.ReadInt32());
            break;
          }
          // Tags 40, 48 and 56 carry fields 5, 6 and 7 as int64 varints.
          case 40: {
            thisPackage.SetStartTime(input.ReadInt64());
            break;
          }
          case 48: {
            thisPackage.SetNextStartTime(input.ReadInt64());
            break;
          }
          case 56: {
            thisPackage.SetNextEndTime(input.ReadInt64());
            break;
          }
          // Tag 66 is field 8 with wire type 2 (8 << 3 | 2): a length prefix followed by UTF-8
          // bytes, read as one string.
          case 66: {
            thisPackage.SetNotice(input.ReadString());
            break;
          }
          case 74: {
            thisPackage.SetPointRaceChgTime(input.ReadString());
            break;
          }
          // Tag 80 is field 10 and tag 88 is field 11, both varints (10 << 3 = 80, 11 << 3 = 88).
          case 80: { thisPackage.hasBatch_ = true; thisPackage.batch_ = input.ReadInt32(); break; }
          case 88: { thisPackage.hasRoundID_ = true; thisPackage.roundID_ = input.ReadInt32(); break; }
        }
      }
    }


    /// <summary>
    /// No field is required, so any instance, including an empty one, reports itself initialized.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Battle record message with int32 field 1, int64 field 2, int32 field 3 and string fields 4 to
  /// 6. Most fields are reachable under several names.
  /// </summary>
  [global::System.Serializable]
  public class BRInfo : PacketDistributed {
    public const int ArenaTypeFieldNumber = 1;
    private bool hasArenaType;
    private int ArenaType_;
    public bool HasArenaType {
      get { return hasArenaType; }
    }
    /// <summary>
    /// arenaType, type and eventTypeNo all read and write field 1 through ArenaType.
    /// </summary>
    public int arenaType { get { return ArenaType; } set { ArenaType = value; } }
    public int type { get { return ArenaType; } set { ArenaType = value; } }
    public int eventTypeNo { get { return ArenaType; } set { ArenaType = value; } }
    public int ArenaType {
      get { return ArenaType_; }
      set { SetArenaType(value); }
    }
    public void SetArenaType(int value) {
      hasArenaType = true;
      memoizedSerializedSize = -1;
      ArenaType_ = value;
    }

    public const int TimeFieldNumber = 2;
    private bool hasTime;
    private long Time_;
    public bool HasTime {
      get { return hasTime; }
    }
    /// <summary>
    /// time, beginTime, brId and recordId are four names for the single int64 field 2. Writing one
    /// of them replaces the value that all the others return.
    /// </summary>
    public long time { get { return Time; } set { Time = value; } }
    public long beginTime { get { return Time; } set { Time = value; } }
    public long brId { get { return Time; } set { Time = value; } }
    public long recordId { get { return Time; } set { Time = value; } }
    public long Time {
      get { return Time_; }
      set { SetTime(value); }
    }
    public void SetTime(long value) {
      hasTime = true;
      memoizedSerializedSize = -1;
      Time_ = value;
    }

    public const int result__FieldNumber = 3;
    private bool hasresult_;
    private int result_;
    public bool Hasresult_ {
      get { return hasresult_; }
    }
    /// <summary>
    /// result is another name for field 3. The public property is result__, and its presence flag
    /// is Hasresult_.
    /// </summary>
    public int result { get { return result__; } set { result__ = value; } }
    public int result__ {
      get { return result_; }
      set { SetResult(value); }
    }
    public void SetResult(int value) {
      hasresult_ = true;
      memoizedSerializedSize = -1;
      result_ = value;
    }

    public const int OppInfoFieldNumber = 4;
    private bool hasOppInfo;
    private string OppInfo_ = "";
    public bool HasOppInfo {
      get { return hasOppInfo; }
    }
    /// <summary>
    /// resultMeta is another name for the string field 4 (OppInfo).
    /// </summary>
    public string resultMeta { get { return OppInfo; } set { OppInfo = value; } }
    public string OppInfo {
      get { return OppInfo_; }
      set { SetOppInfo(value); }
    }
    public void SetOppInfo(string value) {
      hasOppInfo = true;
      memoizedSerializedSize = -1;
      OppInfo_ = value;
    }

    public const int MyInfoFieldNumber = 5;
    private bool hasMyInfo;
    private string MyInfo_ = "";
    public bool HasMyInfo {
      get { return hasMyInfo; }
    }
    /// <summary>
    /// battleData is another name for the string field 5 (MyInfo).
    /// </summary>
    public string battleData { get { return MyInfo; } set { MyInfo = value; } }
    public string MyInfo {
      get { return MyInfo_; }
      set { SetMyInfo(value); }
    }
    public void SetMyInfo(string value) {
      hasMyInfo = true;
      memoizedSerializedSize = -1;
      MyInfo_ = value;
    }

    public const int VcrUrlFieldNumber = 6;
    private bool hasVcrUrl;
    private string VcrUrl_ = "";
    public bool HasVcrUrl {
      get { return hasVcrUrl; }
    }
    /// <summary>
    /// url, replaycode and json all share the string field 6 (VcrUrl), so only one of these values
    /// can be held at a time.
    /// </summary>
    public string url { get { return VcrUrl; } set { VcrUrl = value; } }
    public string replaycode { get { return VcrUrl; } set { VcrUrl = value; } }
    public string json { get { return VcrUrl; } set { VcrUrl = value; } }
    public string VcrUrl {
      get { return VcrUrl_; }
      set { SetVcrUrl(value); }
    }
    public void SetVcrUrl(string value) {
      hasVcrUrl = true;
      memoizedSerializedSize = -1;
      VcrUrl_ = value;
    }

    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Same counting as the other messages. For example, ArenaType = 1 and VcrUrl = "" (set) gives
    /// (1 + 1) + (1 + 1 + 0) = 4 bytes.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasArenaType) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, ArenaType);
      }
      if (HasTime) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt64Size(2, Time);
      }
      if (Hasresult_) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, result__);
      }
      if (HasOppInfo) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(4, OppInfo);
      }
      if (HasMyInfo) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(5, MyInfo);
      }
      if (HasVcrUrl) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(6, VcrUrl);
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasArenaType) {
        output.WriteInt32(1, ArenaType);
      }
      if (HasTime) {
        output.WriteInt64(2, Time);
      }
      if (Hasresult_) {
        output.WriteInt32(3, result__);
      }
      if (HasOppInfo) {
        output.WriteString(4, OppInfo);
      }
      if (HasMyInfo) {
        output.WriteString(5, MyInfo);
      }
      if (HasVcrUrl) {
        output.WriteString(6, VcrUrl);
      }
    }

    /// <summary>
    /// Unlike ArenaRaceInfo, this MergeFrom does not clear the cache at the start. That works
    /// because every case goes through a setter, and each setter clears it.
    /// </summary>
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionResolver) {
      BRInfo thisPackage = (BRInfo)extensionResolver;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: return thisPackage;
          default: {
            input.SkipField(tag);
            continue;
          }
          case 8: {
            thisPackage.SetArenaType(input.ReadInt32());
            break;
          }
          case 16: {
            thisPackage.SetTime(input.ReadInt64());
            break;
          }
          case 24: {
            thisPackage.SetResult(input.ReadInt32());
            break;
          }
          // Tags 34, 42 and 50 are the length-delimited fields 4, 5 and 6 (4 << 3 | 2 = 34, and so
          // on).
          case 34: {
            thisPackage.SetOppInfo(input.ReadString());
            break;
          }
          case 42: {
            thisPackage.SetMyInfo(input.ReadString());
            break;
          }
          case 50: {
            thisPackage.SetVcrUrl(input.ReadString());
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
  /// Action command with a required int32 field 1, repeated int32 field 2, and int32 fields 3 to 8.
  /// Fields 7 and 8 are presented to callers as booleans.
  /// </summary>
  [global::System.Serializable]
  public class BaseActions : PacketDistributed {
    public const int CmdFieldNumber = 1;
    private bool hasCmd;
    private int Cmd_;
    public bool HasCmd {
      get { return hasCmd; }
    }
    /// <summary>
    /// cmd, action_id and CommandType are three names for field 1. Setting any of them also
    /// satisfies IsInitialized.
    /// </summary>
    public int cmd { get { return Cmd; } set { Cmd = value; } }
    public int action_id { get { return Cmd; } set { Cmd = value; } }
    public int CommandType { get { return Cmd; } set { Cmd = value; } }
    public int Cmd {
      get { return Cmd_; }
      set { SetCmd(value); }
    }
    public void SetCmd(int value) {
      hasCmd = true;
      memoizedSerializedSize = -1;
      Cmd_ = value;
    }

    public const int ParamsFieldNumber = 2;
    /// <summary>
    /// Values for repeated field 2, kept in encoding order. They are added only through AddParam,
    /// so every addition clears the cached size.
    /// </summary>
    private global::Google.ProtocolBuffers.Collections.PopsicleList<int> Params_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<int>();
    
    /// <summary>
    /// Returns a read-only view. Callers cannot change the list through it, which keeps the cache
    /// from going stale behind the class's back.
    /// </summary>
    public System.Collections.Generic.IList<int> ParamsList {
      get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(Params_); }
    }
    public int ParamsCount {
      get { return Params_.Count; }
    }
    public int GetParam(int index) {
      return Params_[index];
    }
    /// <summary>
    /// Appends and clears the cache. There is no way to remove or replace an element here, so the
    /// list only grows.
    /// </summary>
    public void AddParam(int val) {
      Params_.Add(val);
      memoizedSerializedSize = -1;
    }

    public const int SeatIDFieldNumber = 3;
    private bool hasSeatID;
    private int SeatID_;
    public bool HasSeatID {
      get { return hasSeatID; }
    }
    /// <summary>
    /// pid is another name for field 3 (SeatID).
    /// </summary>
    public int pid { get { return SeatID; } set { SeatID = value; } }
    public int SeatID {
      get { return SeatID_; }
      set { SetSeatID(value); }
    }
    public void SetSeatID(int value) {
      hasSeatID = true;
      memoizedSerializedSize = -1;
      SeatID_ = value;
    }

    public const int ActorIDFieldNumber = 4;
    private bool hasActorID;
    private int ActorID_;
    public bool HasActorID {
      get { return hasActorID; }
    }
    /// <summary>
    /// target_id is another name for field 4 (ActorID).
    /// </summary>
    public int target_id { get { return ActorID; } set { ActorID = value; } }
    public int ActorID {
      get { return ActorID_; }
      set { SetActorID(value); }
    }
    public void SetActorID(int value) {
      hasActorID = true;
      memoizedSerializedSize = -1;
      ActorID_ = value;
    }

    private int memoizedSerializedSize = -1;
    private bool hasTargets_;
    private int Targets_;
    /// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
    public int Targets { get { return Targets_; } set { hasTargets_ = true; Targets_ = value; memoizedSerializedSize = -1; } }
    private bool hasAtkType_;
    private int atkType_;
    /// <summary>Field 6, which the client reads and no other field of this message holds.</summary>
    public int atkType { get { return atkType_; } set { hasAtkType_ = true; atkType_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Field 7 is held as an int. The setter stores 0 or 1, but MergeFrom stores whatever int was
    /// decoded, and the getter treats any nonzero value as true. A decoded 7 therefore reads as
    /// true yet is written back as 7 unless the property is assigned again.
    /// </summary>
    private bool hasTarget_owner_;
    private int target_owner_;
    /// <summary>Field 7, which the client reads and no other field of this message holds.</summary>
    public bool target_owner { get { return target_owner_ != 0; } set { hasTarget_owner_ = true; target_owner_ = (value ? 1 : 0); memoizedSerializedSize = -1; } }
    /// <summary>
    /// Field 8 follows the same int-backed boolean rule as field 7.
    /// </summary>
    private bool hasTarget_isPlayer_;
    private int target_isPlayer_;
    /// <summary>Field 8, which the client reads and no other field of this message holds.</summary>
    public bool target_isPlayer { get { return target_isPlayer_ != 0; } set { hasTarget_isPlayer_ = true; target_isPlayer_ = (value ? 1 : 0); memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasCmd) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Cmd);
      }
      {
        // The repeated field is counted one element at a time: the varint of each value plus one
        // tag byte each, because tag 16 fits in one byte. For example, [3, 300] gives (1 + 2) + 2
        // = 5 bytes, and an empty list adds nothing.
        int dataSize = 0;
        foreach (int element in ParamsList) {
          dataSize += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32SizeNoTag(element);
        }
        size += dataSize;
        size += 1 * Params_.Count;
      }
      if (HasSeatID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, SeatID);
      }
      if (HasActorID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, ActorID);
      }
      if (hasTargets_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, Targets_);
      if (hasAtkType_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, atkType_);
      if (hasTarget_owner_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(7, target_owner_);
      if (hasTarget_isPlayer_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, target_isPlayer_);
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasCmd) {
        output.WriteInt32(1, Cmd);
      }
      // Each element is written with its own field-2 tag rather than as one packed block. This
      // matches the one-byte-per-element tag count in SerializedSize and the per-element tag 16
      // that MergeFrom expects.
      if (Params_.Count > 0) {
        foreach (int element in ParamsList) {
          output.WriteInt32(2, element);
        }
      }
      if (HasSeatID) {
        output.WriteInt32(3, SeatID);
      }
      if (HasActorID) {
        output.WriteInt32(4, ActorID);
      }
      if (hasTargets_) output.WriteInt32(5, Targets_);
      if (hasAtkType_) output.WriteInt32(6, atkType_);
      if (hasTarget_owner_) output.WriteInt32(7, target_owner_);
      if (hasTarget_isPlayer_) output.WriteInt32(8, target_isPlayer_);
    }

    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionResolver) {
      BaseActions thisPackage = (BaseActions)extensionResolver;
      // The cache is reset here because cases 40 to 64 write fields directly without a setter.
      thisPackage.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: return thisPackage;
          default: {
            input.SkipField(tag);
            continue;
          }
          case 8: {
            thisPackage.SetCmd(input.ReadInt32());
            break;
          }
          // Each tag-16 value is appended. Decoding into an instance that already has params
          // therefore adds to them rather than replacing them.
          case 16: {
            thisPackage.AddParam(input.ReadInt32());
            break;
          }
          case 24: {
            thisPackage.SetSeatID(input.ReadInt32());
            break;
          }
          case 32: {
            thisPackage.SetActorID(input.ReadInt32());
            break;
          }
          // Fields 5 to 8 are stored without setters. Fields 7 and 8 keep the raw decoded int, not
          // a value reduced to 0 or 1.
          case 40: { thisPackage.hasTargets_ = true; thisPackage.Targets_ = input.ReadInt32(); break; }
          case 48: { thisPackage.hasAtkType_ = true; thisPackage.atkType_ = input.ReadInt32(); break; }
          case 56: { thisPackage.hasTarget_owner_ = true; thisPackage.target_owner_ = input.ReadInt32(); break; }
          case 64: { thisPackage.hasTarget_isPlayer_ = true; thisPackage.target_isPlayer_ = input.ReadInt32(); break; }
        }
      }
    }


    /// <summary>
    /// The only required field is Cmd. It counts as set once any of its setters or aliases has run,
    /// or once tag 8 has been decoded, whatever its value.
    /// </summary>
    public override bool IsInitialized() {
      if (!hasCmd) return false;
      return true;
    }
  }

  /// <summary>
  /// Arena match request with an int32 field 1 and an embedded ArenaInfo message as field 2.
  /// </summary>
  [global::System.Serializable]
  public class CSArenaMatch : PacketDistributed {
    public const int opCodeFieldNumber = 1;
    private bool hasopCode;
    private int opCode_;
    public bool HasopCode {
      get { return hasopCode; }
    }
    public int opCode {
      get { return opCode_; }
      set { SetOpCode(value); }
    }
    public void SetOpCode(int value) {
      hasopCode = true;
      memoizedSerializedSize = -1;
      opCode_ = value;
    }

    public const int ArenaInfoFieldNumber = 2;
    private bool hasArenaInfo;
    /// <summary>
    /// Starts as a fresh ArenaInfo, so the property is not null before anything is assigned, while
    /// HasArenaInfo is still false.
    /// </summary>
    private ArenaInfo ArenaInfo_ = new ArenaInfo();
    public bool HasArenaInfo {
      get { return hasArenaInfo; }
    }
    public ArenaInfo ArenaInfo {
      get { return ArenaInfo_; }
      set { SetArenaInfo(value); }
    }
    public void SetArenaInfo(ArenaInfo value) {
      hasArenaInfo = true;
      memoizedSerializedSize = -1;
      ArenaInfo_ = value;
    }

    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasopCode) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, opCode);
      }
      {
        // Field 2 is counted on every call, whether or not HasArenaInfo is set. The cost is tag +
        // varint length + the child's own size. For example, msgSize 5 gives 1 + 1 + 5 = 7, and
        // msgSize 200 gives 1 + 2 + 200 = 203.
        int msgSize = ArenaInfo.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasopCode) {
        output.WriteInt32(1, opCode);
      }
      // The embedded message is written without checking HasArenaInfo, as a tag, a length prefix
      // and then the child's bytes. The prefix comes from ArenaInfo.SerializedSize(), so it is
      // only correct if that value matches what ArenaInfo.WriteTo emits.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) ArenaInfo.SerializedSize());
      ArenaInfo.WriteTo(output);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionResolver) {
      CSArenaMatch thisPackage = (CSArenaMatch)extensionResolver;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: return thisPackage;
          default: {
            input.SkipField(tag);
            continue;
          }
          case 8: {
            thisPackage.SetOpCode(input.ReadInt32());
            break;
          }
          // Tag 18 is field 2, length-delimited. ReadMessage reads the length and decodes that
          // many bytes into a new ArenaInfo. The new instance then replaces the current one
          // instead of being merged into it, so a second tag 18 fully overrides the first.
          case 18: {
            ArenaInfo subBuilder = new ArenaInfo();
            input.ReadMessage(subBuilder);
            thisPackage.SetArenaInfo(subBuilder);
            break;
          }
        }
      }
    }


    public override bool IsInitialized() {
      // Checks the nested message only when it has been set. A default ArenaInfo that was never
      // assigned is not checked.
      if (HasArenaInfo && !ArenaInfo.IsInitialized()) return false;
      return true;
    }
  }

  /// <summary>
  /// Message with no fields. Its size is 0, WriteTo emits nothing, and MergeFrom reads and discards
  /// every field it finds.
  /// </summary>
  [global::System.Serializable]
  public class CSAsyncMatch : PacketDistributed {
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
    }

    /// <summary>
    /// With no known tags, every field in the input goes to SkipField, and the target is returned
    /// unchanged once ReadTag gives 0.
    /// </summary>
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionResolver) {
      CSAsyncMatch thisPackage = (CSAsyncMatch)extensionResolver;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: return thisPackage;
          default: {
            input.SkipField(tag);
            continue;
          }
        }
      }
    }


    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Payoff message with a string field 1, an int32 field 2, and a repeated embedded SDataStruct as
  /// field 4. No field 3 is declared, so a tag for field 3 is skipped on input.
  /// </summary>
  [global::System.Serializable]
  public class CSAsyncPayoff : PacketDistributed {
    public const int RoomIDFieldNumber = 1;
    private bool hasRoomID;
    private string RoomID_ = "";
    public bool HasRoomID {
      get { return hasRoomID; }
    }
    public string RoomID {
      get { return RoomID_; }
      set { SetRoomID(value); }
    }
    public void SetRoomID(string value) {
      hasRoomID = true;
      memoizedSerializedSize = -1;
      RoomID_ = value;
    }

    public const int WinnerSeatFieldNumber = 2;
    private bool hasWinnerSeat;
    private int WinnerSeat_;
    public bool HasWinnerSeat {
      get { return hasWinnerSeat; }
    }
    public int WinnerSeat {
      get { return WinnerSeat_; }
      set { SetWinnerSeat(value); }
    }
    public void SetWinnerSeat(int value) {
      hasWinnerSeat = true;
      memoizedSerializedSize = -1;
      WinnerSeat_ = value;
    }

    public const int SDataFieldNumber = 4;
    /// <summary>
    /// Decoded or added SDataStruct entries, in order. Each one is encoded as its own
    /// length-prefixed field-4 record.
    /// </summary>
    private global::Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> SData_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct>();
   
    public System.Collections.Generic.IList<SDataStruct> SDataList {
      get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(SData_); }
    }
    public int SDataCount {
      get { return SData_.Count; }
    }
    public SDataStruct GetSData(int index) {
      return SData_[index];
    }
    /// <summary>
    /// Appends the given instance itself; the reference is stored as passed. The cache is then
    /// cleared so the new element is counted.
    /// </summary>
    public void AddSData(SDataStruct val) {
      SData_.Add(val);
      memoizedSerializedSize = -1;
    }

    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRoomID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, RoomID);
      }
      if (HasWinnerSeat) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, WinnerSeat);
      }
      // Each element costs its tag (1 byte for field 4) + the varint of its size + the size
      // itself. For example, two elements of 3 and 0 bytes add (1 + 1 + 3) + (1 + 1 + 0) = 7.
      foreach (SDataStruct element in SDataList) {
        int msgSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRoomID) {
        output.WriteString(1, RoomID);
      }
      if (HasWinnerSeat) {
        output.WriteInt32(2, WinnerSeat);
      }

      // Every element is written, including empty ones, each preceded by tag 34 and its own
      // SerializedSize as the length.
      foreach (SDataStruct element in SDataList) {
        output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionResolver) {
      CSAsyncPayoff thisPackage = (CSAsyncPayoff)extensionResolver;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: return thisPackage;
          default: {
            input.SkipField(tag);
            continue;
          }
          case 10: {
            thisPackage.SetRoomID(input.ReadString());
            break;
          }
          case 16: {
            thisPackage.SetWinnerSeat(input.ReadInt32());
            break;
          }
          // Tag 34 (4 << 3 | 2) creates a new SDataStruct for each record and appends it. Repeated
          // records accumulate in arrival order.
          case 34: {
            SDataStruct subBuilder = new SDataStruct();
            input.ReadMessage(subBuilder);
            thisPackage.AddSData(subBuilder);
            break;
          }
        }
      }
    }


    /// <summary>
    /// Returns false as soon as any element reports itself uninitialized. An empty list passes.
    /// </summary>
    public override bool IsInitialized() {
      foreach (SDataStruct element in SDataList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }

  /// <summary>
  /// Room entry request made of three string fields.
  /// </summary>
  [global::System.Serializable]
  public class CSEnterRoom : PacketDistributed {
    public const int RoomIDFieldNumber = 1;
    private bool hasRoomID;
    private string RoomID_ = "";
    public bool HasRoomID {
      get { return hasRoomID; }
    }
    /// <summary>
    /// roomID is another name for field 1 (RoomID).
    /// </summary>
    public string roomID { get { return RoomID; } set { RoomID = value; } }
    public string RoomID {
      get { return RoomID_; }
      set { SetRoomID(value); }
    }
    public void SetRoomID(string value) {
      hasRoomID = true;
      memoizedSerializedSize = -1;
      RoomID_ = value;
    }

    public const int paramFieldNumber = 2;
    private bool hasparam;
    private string param_ = "";
    public bool Hasparam {
      get { return hasparam; }
    }
    public string param {
      get { return param_; }
      set { SetParam(value); }
    }
    public void SetParam(string value) {
      hasparam = true;
      memoizedSerializedSize = -1;
      param_ = value;
    }

    public const int ArenaTokenFieldNumber = 3;
    private bool hasArenaToken;
    private string ArenaToken_ = "";
    public bool HasArenaToken {
      get { return hasArenaToken; }
    }
    public string ArenaToken {
      get { return ArenaToken_; }
      set { SetArenaToken(value); }
    }
    public void SetArenaToken(string value) {
      hasArenaToken = true;
      memoizedSerializedSize = -1;
      ArenaToken_ = value;
    }

    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Three optional strings. For example, RoomID = "r1" alone gives 1 + 1 + 2 = 4 bytes.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRoomID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, RoomID);
      }
      if (Hasparam) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(2, param);
      }
      if (HasArenaToken) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(3, ArenaToken);
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRoomID) {
        output.WriteString(1, RoomID);
      }
      if (Hasparam) {
        output.WriteString(2, param);
      }
      if (HasArenaToken) {
        output.WriteString(3, ArenaToken);
      }
    }

    /// <summary>
    /// Tags 10, 18 and 26 are fields 1, 2 and 3 as length-delimited strings. Each goes through its
    /// setter.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionResolver) {
      CSEnterRoom thisPackage = (CSEnterRoom)extensionResolver;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: return thisPackage;
          default: {
            input.SkipField(tag);
            continue;
          }
          case 10: {
            thisPackage.SetRoomID(input.ReadString());
            break;
          }
          case 18: {
            thisPackage.SetParam(input.ReadString());
            break;
          }
          case 26: {
            thisPackage.SetArenaToken(input.ReadString());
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
  /// Fight action message with a string field 1 and int32 fields 2 to 4.
  /// </summary>
  [global::System.Serializable]
  public class CSFightActions : PacketDistributed {
    public const int RoomIDFieldNumber = 1;
    private bool hasRoomID;
    private string RoomID_ = "";
    public bool HasRoomID {
      get { return hasRoomID; }
    }
    public string RoomID {
      get { return RoomID_; }
      set { SetRoomID(value); }
    }
    public void SetRoomID(string value) {
      hasRoomID = true;
      memoizedSerializedSize = -1;
      RoomID_ = value;
    }

    public const int SeatIDFieldNumber = 2;
    private bool hasSeatID;
    private int SeatID_;
    public bool HasSeatID {
      get { return hasSeatID; }
    }
    public int SeatID {
      get { return SeatID_; }
      set { SetSeatID(value); }
    }
    public void SetSeatID(int value) {
      hasSeatID = true;
      memoizedSerializedSize = -1;
      SeatID_ = value;
    }

    public const int CmdFieldNumber = 3;
    private bool hasCmd;
    private int Cmd_;
    public bool HasCmd {
      get { return hasCmd; }
    }
    public int Cmd {
      get { return Cmd_; }
      set { SetCmd(value); }
    }
    public void SetCmd(int value) {
      hasCmd = true;
      memoizedSerializedSize = -1;
      Cmd_ = value;
    }

    public const int parma1FieldNumber = 4;
    private bool hasparma1;
    private int parma1_;
    public bool Hasparma1 {
      get { return hasparma1; }
    }
    /// <summary>
    /// param1 is another name for field 4, whose property is named parma1. Both read and write
    /// parma1_.
    /// </summary>
    public int param1 { get { return parma1; } set { parma1 = value; } }
    public int parma1 {
      get { return parma1_; }
      set { SetParma1(value); }
    }
    public void SetParma1(int value) {
      hasparma1 = true;
      memoizedSerializedSize = -1;
      parma1_ = value;
    }

    private int memoizedSerializedSize = -1;
    /// <summary>
    /// For example, SeatID = 1 and Cmd = 2 with nothing else set gives (1 + 1) + (1 + 1) = 4 bytes.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRoomID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, RoomID);
      }
      if (HasSeatID) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, SeatID);
      }
      if (HasCmd) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, Cmd);
      }
      if (Hasparma1) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, parma1);
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRoomID) {
        output.WriteString(1, RoomID);
      }
      if (HasSeatID) {
        output.WriteInt32(2, SeatID);
      }
      if (HasCmd) {
        output.WriteInt32(3, Cmd);
      }
      if (Hasparma1) {
        output.WriteInt32(4, parma1);
      }
    }

    /// <summary>
    /// Tag 10 is the string field 1, and tags 16, 24 and 32 are the int32 varint fields 2, 3 and 4.
    /// </summary>
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionResolver) {
      CSFightActions thisPackage = (CSFightActions)extensionResolver;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: return thisPackage;
          default: {
            input.SkipField(tag);
            continue;
          }
          case 10: {
            thisPackage.SetRoomID(input.ReadString());
            break;
          }
          case 16: {
            thisPackage.SetSeatID(input.ReadInt32());
            break;
          }
          case 24: {
            thisPackage.SetCmd(input.ReadInt32());
            break;
          }
          case 32: {
            thisPackage.SetParma1(input.ReadInt32());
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
  /// Message with no fields. It encodes to zero bytes.
  /// </summary>
  [global::System.Serializable]
  public class CSGetArenaEnemy : PacketDistributed {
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

    /// <summary>
    /// Every field in the input is skipped. The target is returned when ReadTag gives 0.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionResolver) {
      CSGetArenaEnemy thisPackage = (CSGetArenaEnemy)extensionResolver;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: return thisPackage;
          default: {
            input.SkipField(tag);
            continue;
          }
        }
      }
    }


    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Message with no fields, handled the same way as CSGetArenaEnemy.
  /// </summary>
  [global::System.Serializable]
  public class CSGetArenaRaceInfo : PacketDistributed {
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
    }

    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionResolver) {
      CSGetArenaRaceInfo thisPackage = (CSGetArenaRaceInfo)extensionResolver;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: return thisPackage;
          default: {
            input.SkipField(tag);
            continue;
          }
        }
      }
    }


    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Battle record request carrying only the int32 field 1.
  /// </summary>
  [global::System.Serializable]
  public class CSGetBR : PacketDistributed {
    public const int ArenaTypeFieldNumber = 1;
    private bool hasArenaType;
    private int ArenaType_;
    public bool HasArenaType {
      get { return hasArenaType; }
    }
    public int ArenaType {
      get { return ArenaType_; }
      set { SetArenaType(value); }
    }
    public void SetArenaType(int value) {
      hasArenaType = true;
      memoizedSerializedSize = -1;
      ArenaType_ = value;
    }

    private int memoizedSerializedSize = -1;
    /// <summary>
    /// A set ArenaType costs 1 tag byte plus its varint, for example 2 bytes for a value under 128.
    /// With nothing set, the size is 0.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasArenaType) {
        size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, ArenaType);
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasArenaType) {
        output.WriteInt32(1, ArenaType);
      }
    }

    /// <summary>
    /// Only tag 8 (field 1, varint) is recognised. Every other tag is skipped.
    /// </summary>
    public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionResolver) {
      CSGetBR thisPackage = (CSGetBR)extensionResolver;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: return thisPackage;
          default: {
            input.SkipField(tag);
            continue;
          }
          case 8: {
            thisPackage.SetArenaType(input.ReadInt32());
            break;
          }
        }
      }
    }


    public override bool IsInitialized() {
      return true;
    }
  }


  #endregion

}
