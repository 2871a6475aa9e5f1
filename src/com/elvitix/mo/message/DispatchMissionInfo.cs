/*
 * Holds one dispatch mission as a protocol-buffer message with twelve optional fields and converts
 * it to and from the wire format. Each field keeps a value and a separate presence flag. Setters,
 * and the alias properties that forward to them, set the flag and clear the cached encoded size.
 * SerializedSize sums the encoded bytes of the present fields and caches the total. WriteTo emits
 * those same fields in field-number order, and MergeFrom fills an existing instance tag by tag.
 * Fields 11 and 12 sit outside the Properties region, and MergeFrom writes them straight to their
 * backing fields.
 */
namespace com.elvitix.mo.message
  {

    [global::System.Serializable]
    public class DispatchMissionInfo : PacketDistributed {
      #region Nested Types
      #endregion

      #region Events
      #endregion

      #region Events Trigger Methods
      #endregion

      #region Constructors
      
      #endregion

      #region Singleton
      #endregion

      #region Fields
      /// <summary>
      /// Cached result of SerializedSize; -1 means not yet computed. Each setter resets it.
      /// </summary>
      private int memoizedSerializedSize = -1;
      #endregion

      #region Field Names
      /// <summary>
      /// Each constant is the number in the tag this class reads and writes. MergeFrom's case
      /// labels are these numbers shifted left by three, plus the wire type; for example, field 4
      /// as a varint gives 4&lt;&lt;3|0 = 32.
      /// </summary>
      public const int kIdFieldNumber = 1;
      public const int kMidFieldNumber = 2;
      public const int kHerosFieldNumber = 3;
      public const int kHeroNumFieldNumber = 4;
      public const int kNeedTimeFieldNumber = 5;
      public const int kEndTimeFieldNumber = 6;
      public const int kLevelFieldNumber = 7;
      public const int kResultFieldNumber = 8;
      public const int kRateFieldNumber = 9;
      public const int kStatusFieldNumber = 10;
      #endregion

      //base procedure
      /// <summary>The mission status as the dispatch window compares it.</summary>
      public DispatchMissionState State { get { return (DispatchMissionState)Status; } }
      public DispatchMissionInfo() {
      }

      #region Properties

      //Id
      private bool hasId;
      /// <summary>
      /// The value and its presence flag are kept apart so that a field explicitly set to 0 is
      /// still encoded. An unset field reads as 0 but is skipped by SerializedSize and WriteTo.
      /// </summary>
      private int id_;
      public bool HasId {
        get{ return hasId; }
      }
      /// <summary>
      /// Both aliases forward to Id and so to SetId. Writing through either one marks field 1
      /// present and clears the cached size, exactly as writing Id does.
      /// </summary>
      public int missionId { get { return Id; } set { Id = value; } }
      public int id { get { return Id; } set { Id = value; } }
      public int Id {
        get {
          return id_;
        }
        set {
          SetId(value);
        }
      }
      
      /// <summary>
      /// Every SetX in this class follows this pattern: mark the field present, drop the cached
      /// size, store the value. No range check is made, so a negative int is accepted; as an int32
      /// varint it costs ten bytes on the wire.
      /// </summary>
      public void SetId(int value) {
        hasId = true;
        memoizedSerializedSize = -1;
        id_ = value;
      }
   
      //Mid
      private bool hasMid;
      private int mid_;
      public bool HasMid {
        get{ return hasMid; }
      }
      public int taskTypeId { get { return Mid; } set { Mid = value; } }
      public int type { get { return Mid; } set { Mid = value; } }
      public int curType { get { return Mid; } set { Mid = value; } }
      public int DispatchTaskType { get { return Mid; } set { Mid = value; } }
      public int Mid {
        get {
           return mid_;
        }
        set {
          SetMid(value);
        }
      }
  
      public void SetMid(int value) {
        hasMid = true;
        memoizedSerializedSize = -1;
        mid_ = value;
      }  

      //Heros
      private bool hasHeros;
  	  /// <summary>
  	  /// Starts as string.Empty, so Heros and its four aliases read "" rather than null before any
  	  /// set. It is still not encoded until a setter has set hasHeros.
  	  /// </summary>
  	  private string heros_ = string.Empty;
      public bool HasHeros {
        get{ return hasHeros; }
      }
      public string roleProto { get { return Heros; } set { Heros = value; } }
      public string actors { get { return Heros; } set { Heros = value; } }
      public string strActors { get { return Heros; } set { Heros = value; } }
      public string heroId { get { return Heros; } set { Heros = value; } }
      public string Heros {
        get {
          return heros_;
        }
        set {
          SetHeros(value);
        }
      }
      
      public void SetHeros(string value) {
        hasHeros = true;
        memoizedSerializedSize = -1;
        heros_ = value;
      }
      
      //HeroNum
      private bool hasHeroNum;
  	  private int heroNum_;
      public bool HasHeroNum {
        get{ return hasHeroNum; }
      }
      public int num { get { return HeroNum; } set { HeroNum = value; } }
      public int maxHeroNum { get { return HeroNum; } set { HeroNum = value; } }
      public int HeroNum {
        get {
           return heroNum_;
        }
        set {
          SetHeroNum(value);
        }
      }
      
      public void SetHeroNum(int value) {
        hasHeroNum = true;
        memoizedSerializedSize = -1;
        heroNum_ = value;
      }
          
      //NeedTime
      private bool hasNeedTime;
      private int needTime_;
      public bool HasNeedTime {
        get{ return hasNeedTime; }
      }
      public int dispatchTime { get { return NeedTime; } set { NeedTime = value; } }
      public int needtime { get { return NeedTime; } set { NeedTime = value; } }
      public int needTime { get { return NeedTime; } set { NeedTime = value; } }
      public int NeedTime {
        get {
          return needTime_;
        }
        set {
          SetNeedTime(value);
        }
      }
      
      public void SetNeedTime(int value) {
        hasNeedTime = true;
        memoizedSerializedSize = -1;
        needTime_ = value;
      }
      
      //EndTime
      private bool hasEndTime;
      /// <summary>
      /// Field 6 is a 64-bit varint, written with WriteInt64 and sized with ComputeInt64Size.
      /// Values beyond the int range therefore survive a round trip, unlike the int32 fields.
      /// </summary>
      private long endTime_;
      public bool HasEndTime {
        get{ return hasEndTime; }
      }
      public long endtimer { get { return EndTime; } set { EndTime = value; } }
      public long dispatchEndTime { get { return EndTime; } set { EndTime = value; } }
      public long EndTime {
        get {
          return endTime_;
        }
        set {
          SetEndTime(value);
        }
      }
      
      public void SetEndTime(long value) {
        hasEndTime = true;
        memoizedSerializedSize = -1;
        endTime_ = value;
      }
      
      //Level
      private bool hasLevel;
      private int level_;
      public bool HasLevel {
        get{ return hasLevel; }
      }
      public int taskLevel { get { return Level; } set { Level = value; } }
      public int missionLevel { get { return Level; } set { Level = value; } }
      public int level { get { return Level; } set { Level = value; } }
      public int recommadvel { get { return Level; } set { Level = value; } }
      public int Level {
        get {
           return level_;
        }
        set {
          SetLevel(value);
        }
      }
      
      public void SetLevel(int value) {
        hasLevel = true;
        memoizedSerializedSize = -1;
        level_ = value;
      }
      
      //Result
      private bool hasResult;
      private int result_;
      public bool HasResult {
        get{ return hasResult; }
      }
      public int Result {
        get {
          return result_;
        }
        set {
          SetResult(value);
        }
      }
  
      public void SetResult(int value) {
        hasResult = true;
        memoizedSerializedSize = -1;
        result_ = value;
      }  
      
      //Rate
      private bool hasRate;
      private int rate_;
      public bool HasRate {
        get{ return hasRate; }
      }
      public int successRate { get { return Rate; } set { Rate = value; } }
      public int Rate {
        get {
          return rate_;
        }
        set {
          SetRate(value);
        }
      }
      
      public void SetRate(int value) {
        hasRate = true;
        memoizedSerializedSize = -1;
        rate_ = value;
      }
      
      //Status
      private bool hasStatus;
      private int status_;
      public bool HasStatus {
        get{ return hasStatus; }
      }
      public int state { get { return Status; } set { Status = value; } }
      public int status { get { return Status; } set { Status = value; } }
      public int Status {
        get {
           return status_;
        }
        set {
          SetStatus(value);
        }
      }
      
      public void SetStatus(int value) {
        hasStatus = true;
        memoizedSerializedSize = -1;
        status_ = value;
      }        
      #endregion

      /// <summary>
      /// These two properties do their flag and cache work inline rather than through a SetX
      /// method. MergeFrom bypasses them and writes the backing fields directly.
      /// </summary>
      private bool hasTimesLimit_;
      private int TimesLimit_;
      /// <summary>Field 11, which the client reads and no other field of this message holds.</summary>
      public int TimesLimit { get { return TimesLimit_; } set { hasTimesLimit_ = true; TimesLimit_ = value; memoizedSerializedSize = -1; } }
      private bool hasQuality_;
      private int Quality_;
      /// <summary>Field 12, which the client reads and no other field of this message holds.</summary>
      public int Quality { get { return Quality_; } set { hasQuality_ = true; Quality_ = value; memoizedSerializedSize = -1; } }
      /// <summary>
      /// Returns the cached total when one exists; otherwise it adds tag plus value bytes for each
      /// present field. Example: with only Id = 150 and Status = 2 set, Id costs 1 tag byte + 2
      /// varint bytes = 3, and Status costs 1 + 1 = 2. The total of 5 is cached until the next
      /// setter call.
      /// </summary>
      public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) {
          return size;
        }

        size = 0;
        if (HasId) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Id);
        }
        if (HasMid) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, Mid);
        }
        if (HasHeros) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(3, Heros);
        }
        if (HasHeroNum) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, HeroNum);
        }
        if (HasNeedTime) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(5, NeedTime);
        }
        if (HasEndTime) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt64Size(6, EndTime);
        }
        if (HasLevel) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(7, Level);
        }
        if (HasResult) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, Result);
        }
        if (HasRate) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(9, Rate);
        }
        if (HasStatus) {
          size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(10, Status);
        }
        if (hasTimesLimit_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(11, TimesLimit_);
        if (hasQuality_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(12, Quality_);
        // With nothing set the total is 0, and 0 is cached like any other size. Only -1 means
        // "recompute".
        memoizedSerializedSize = size;
        return size;
      }
      /// <summary>
      /// Emits exactly the fields SerializedSize counts, under the same flags and in ascending
      /// field number. The bytes written therefore match the cached size.
      /// </summary>
      public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
        int size = SerializedSize();
        if (HasId) {
          output.WriteInt32(1, Id);
        }
        if (HasMid) {
          output.WriteInt32(2, Mid);
        }
        if (HasHeros) {
          output.WriteString(3, Heros);
        }
        if (HasHeroNum) {
          output.WriteInt32(4, HeroNum);
        }
        if (HasNeedTime) {
          output.WriteInt32(5, NeedTime);
        }
        if (HasEndTime) {
          output.WriteInt64(6, EndTime);
        }
        if (HasLevel) {
          output.WriteInt32(7, Level);
        }
        if (HasResult) {
          output.WriteInt32(8, Result);
        }
        if (HasRate) {
          output.WriteInt32(9, Rate);
        }
        if (HasStatus) {
          output.WriteInt32(10, Status);
        }
        if (hasTimesLimit_) output.WriteInt32(11, TimesLimit_);
        if (hasQuality_) output.WriteInt32(12, Quality_);
      }

      /// <summary>
      /// Reads tags until the stream reports 0, the end of input or of the enclosing length limit.
      /// Unknown tags match no case and default skips their payload.
      /// </summary>
      public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed t) {
        // t must be a DispatchMissionInfo, or the cast throws. The instance is filled in place and
        // returned, so fields absent from the input keep whatever values t already held.
        DispatchMissionInfo result = (DispatchMissionInfo)t;
        // Cases 88 and 96 assign backing fields without going through a setter, so this reset is
        // what keeps a previously cached size from outliving the merge.
        result.memoizedSerializedSize = -1;
        while (true) {
          uint tag = input.ReadTag();
          switch (tag) {
            case 0: {
              return result;
            }
            // Tag 8 is field 1 (1<<3) with wire type 0, a varint.
            case 8: {
              result.Id = input.ReadInt32();
              break;
            }
            case 16: {
              result.Mid = input.ReadInt32();
              break;
            }
            // Tag 26 is field 3 (3<<3 = 24) plus wire type 2, a length-delimited string.
            case 26: {
              result.Heros = input.ReadString();
              break;
            }
            case 32: {
              result.HeroNum = input.ReadInt32();
              break;
            }
            case 40: {
              result.NeedTime = input.ReadInt32();
              break;
            }
            // Tag 48 is field 6 with wire type 0. It is read as Int64 to match how WriteTo encodes
            // EndTime.
            case 48: {
              result.EndTime = input.ReadInt64();
              break;
            }
            case 56: {
              result.Level = input.ReadInt32();
              break;
            }
            case 64: {
              result.Result = input.ReadInt32();
              break;
            }
            case 72: {
              result.Rate = input.ReadInt32();
              break;
            }
            case 80: {
              result.Status = input.ReadInt32();
              break;
            }
            // Tags 88 and 96 are fields 11 and 12 (11<<3, 12<<3) as varints. Setting the flag here
            // makes WriteTo emit them again when the message is re-serialized.
            case 88: { result.hasTimesLimit_ = true; result.TimesLimit_ = input.ReadInt32(); break; }
            case 96: { result.hasQuality_ = true; result.Quality_ = input.ReadInt32(); break; }
            default: { input.SkipField(tag); break; }
          }
        }
      }
      /// <summary>
      /// No field of this message is required, so any instance, even an empty one, passes.
      /// </summary>
      public override bool IsInitialized() {
        return true;
      }
    }
  }
