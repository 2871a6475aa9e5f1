/*
 * Defines four messages that encode to and decode from protocol buffer wire format. Each one can
 * compute its encoded size, write itself to a CodedOutputStream and read itself back from a
 * CodedInputStream. Setters record presence in a has-flag and reset a cached size of -1. WriteTo
 * writes scalar fields only when their flag is set, in ascending field order, so SerializedSize
 * and WriteTo must stay in step. ArenaPlayoffLineup nests PlayerObjInfo and HeroLineup as
 * length-prefixed sub-messages and writes them even when unset. MergeFrom loops over tags,
 * assigning known fields and skipping others until ReadTag returns 0.
 */
namespace com.elvitix.mo.message {

  /// <summary>
  /// Has no fields. Its size is always 0, WriteTo emits no bytes, and MergeFrom skips every field
  /// it meets, so any bytes sent for it are consumed and dropped.
  /// </summary>
  [global::System.Serializable]
  public class ActorActions : PacketDistributed {
    /// <summary>
    /// -1 means the size has not been computed yet. Here it becomes 0 on the first call and stays
    /// 0, since nothing resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public ActorActions() {
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output)
    {
      int size = SerializedSize();
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed message)
    {
      ActorActions result = (ActorActions)message;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          // ReadTag returns 0 at the end of the input, which is the only normal exit from the
          // loop, so MergeFrom reads until the stream is exhausted.
          case 0: {
              return result;
            }
          // SkipField consumes the value according to the wire type in the tag, so an unknown
          // field is dropped and the read position stays correct.
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Holds two optional int32 fields, PvpChannel (1) and Param (2). Zero is a legal value, so the
  /// has-flags, not the values, decide what is written.
  /// </summary>
  [global::System.Serializable]
  public class ArenaInfo : PacketDistributed {
    public const int PvpChannelFieldNumber = 1;
    public const int ParamFieldNumber = 2;
    private bool hasPvpChannel;
    private int pvpChannel_;
    private bool hasParam;
    private int param_;
    private int memoizedSerializedSize = -1;

    public ArenaInfo() {
    }

    public bool HasPvpChannel {
      get { return hasPvpChannel; }
    }

    public int PvpChannel {
      get { return pvpChannel_; }
      set { SetPvpChannel(value); }
    }

    /// <summary>
    /// Marks the field present and clears the cached size so the next SerializedSize recomputes it.
    /// Assigning the same value again still marks it present.
    /// </summary>
    public void SetPvpChannel(int a)
    {
      hasPvpChannel = true;
      memoizedSerializedSize = -1;
      pvpChannel_ = a;
    }

    public bool HasParam {
      get { return hasParam; }
    }

    public int Param {
      get { return param_; }
      set { SetParam(value); }
    }

    public void SetParam(int a)
    {
      hasParam = true;
      memoizedSerializedSize = -1;
      param_ = a;
    }

    /// <summary>
    /// Adds a tag byte plus a varint for each present field. With PvpChannel 3 and Param 300 that
    /// is (1+1) + (1+2) = 5 bytes. A negative int32 takes a 10-byte varint.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasPvpChannel) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, PvpChannel);
      }
      if (HasParam) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, Param);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output)
    {
      int size = SerializedSize();
      // Writes exactly the fields counted in SerializedSize, in field-number order, so the cached
      // size matches the bytes written.
      if (HasPvpChannel) {
        output.WriteInt32(1, PvpChannel);
      }
      if (HasParam) {
        output.WriteInt32(2, Param);
      }
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed message)
    {
      ArenaInfo result = (ArenaInfo)message;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
              return result;
            }
          // A tag is the field number shifted left 3 plus the wire type: 8 is field 1 as a varint
          // and 16 is field 2 as a varint. The same field sent with another wire type does not
          // match and is skipped.
          case 8: {
              // Assigning through the property runs the setter, so a decoded field is marked
              // present. A repeated tag overwrites the earlier value.
              result.PvpChannel = input.ReadInt32();
              break;
            }
          case 16: {
              result.Param = input.ReadInt32();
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
  /// Holds three optional fields: a string Id (1) and the int32 fields Star (2) and Point (3).
  /// userName, winCount and burserk are second names for Id, Star and Point and share their storage
  /// and setters.
  /// </summary>
  [global::System.Serializable]
  public class ArenaPlayoffEnemy : PacketDistributed {
    public const int IdFieldNumber = 1;
    public const int StarFieldNumber = 2;
    public const int PointFieldNumber = 3;
    private bool hasId;
    /// <summary>
    /// Starts as the empty string, so Id is not null before a set. HasId, not the value, tells an
    /// unset field apart from a received empty one.
    /// </summary>
    private string id_ = string.Empty;
    private bool hasStar;
    private int star_;
    private bool hasPoint;
    private int point_;
    private int memoizedSerializedSize = -1;

    public ArenaPlayoffEnemy() {
    }

    public bool HasId {
      get { return hasId; }
    }

    public string userName { get { return Id; } set { Id = value; } }
    public string Id {
      get { return id_; }
      set { SetId(value); }
    }

    public void SetId(string a)
    {
      hasId = true;
      memoizedSerializedSize = -1;
      id_ = a;
    }

    public bool HasStar {
      get { return hasStar; }
    }

    public int winCount { get { return Star; } set { Star = value; } }
    public int Star {
      get { return star_; }
      set { SetStar(value); }
    }

    public void SetStar(int a)
    {
      hasStar = true;
      memoizedSerializedSize = -1;
      star_ = a;
    }

    public bool HasPoint {
      get { return hasPoint; }
    }

    public int burserk { get { return Point; } set { Point = value; } }
    public int Point {
      get { return point_; }
      set { SetPoint(value); }
    }

    public void SetPoint(int a)
    {
      hasPoint = true;
      memoizedSerializedSize = -1;
      point_ = a;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasId) {
        // A string costs a tag, a length varint and its UTF-8 bytes, so an Id of "abc" gives 1 + 1
        // + 3 = 5 bytes.
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, Id);
      }
      if (HasStar) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, Star);
      }
      if (HasPoint) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, Point);
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output)
    {
      int size = SerializedSize();
      if (HasId) {
        output.WriteString(1, Id);
      }
      if (HasStar) {
        output.WriteInt32(2, Star);
      }
      if (HasPoint) {
        output.WriteInt32(3, Point);
      }
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed message)
    {
      ArenaPlayoffEnemy result = (ArenaPlayoffEnemy)message;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
              return result;
            }
          // 10 is field 1 with wire type 2 (length-delimited); 16 and 24 are fields 2 and 3 as
          // varints.
          case 10: {
              result.Id = input.ReadString();
              break;
            }
          case 16: {
              result.Star = input.ReadInt32();
              break;
            }
          case 24: {
              result.Point = input.ReadInt32();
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
  /// Pairs an optional string Id with two sub-messages, PInfo and Lineup. Both sub-message fields
  /// start as fresh instances, so by default they are not null, and they are encoded whether or not
  /// their has-flag is set.
  /// </summary>
  [global::System.Serializable]
  public class ArenaPlayoffLineup : PacketDistributed {
    public const int IdFieldNumber = 1;
    public const int PInfoFieldNumber = 2;
    public const int LineupFieldNumber = 3;
    private bool hasId;
    private string id_ = string.Empty;
    private bool hasPInfo;
    private PlayerObjInfo pInfo_ = new PlayerObjInfo();
    private bool hasLineup;
    private HeroLineup lineup_ = new HeroLineup();
    private int memoizedSerializedSize = -1;

    public ArenaPlayoffLineup() {
    }

    public bool HasId {
      get { return hasId; }
    }

    public string userName { get { return Id; } set { Id = value; } }
    public string Id {
      get { return id_; }
      set { SetId(value); }
    }

    public void SetId(string a)
    {
      hasId = true;
      memoizedSerializedSize = -1;
      id_ = a;
    }

    public bool HasPInfo {
      get { return hasPInfo; }
    }

    public PlayerObjInfo player { get { return PInfo; } set { PInfo = value; } }
    public PlayerObjInfo PInfo {
      get { return pInfo_; }
      set { SetPInfo(value); }
    }
    public void SetPInfo(PlayerObjInfo a)
    {
      hasPInfo = true;
      memoizedSerializedSize = -1;
      pInfo_ = a;
    }

    public bool HasLineup {
      get { return hasLineup; }
    }

    public HeroLineup heroLineup { get { return Lineup; } set { Lineup = value; } }
    public HeroLineup Lineup {
      get { return lineup_; }
      set { SetLineup(value); }
    }

    public void SetLineup(HeroLineup a)
    {
      hasLineup = true;
      memoizedSerializedSize = -1;
      lineup_ = a;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasId) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(1, Id);
      }
      {
        // The sub-message is counted whether or not HasPInfo is set, as a tag byte, a length
        // varint and its body; an empty body still costs 2 bytes. The total is cached here, so
        // changing a field inside PInfo afterwards does not clear it, but reassigning PInfo
        // through its setter does.
        int subMessageSize = PInfo.SerializedSize();
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)subMessageSize) + subMessageSize;
      }
      {
        int subMessageSize = Lineup.SerializedSize();
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)subMessageSize) + subMessageSize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output)
    {
      int size = SerializedSize();
      if (HasId) {
        output.WriteString(1, Id);
      }
      // Each sub-message goes out as a tag, its byte length, then its body. The length comes from
      // SerializedSize before WriteTo writes the body, so the two must agree or a reader will
      // misframe whatever follows.
      output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)PInfo.SerializedSize());
      PInfo.WriteTo(output);
      output.WriteTag(3, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)Lineup.SerializedSize());
      Lineup.WriteTo(output);
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed message)
    {
      ArenaPlayoffLineup result = (ArenaPlayoffLineup)message;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
              return result;
            }
          case 10: {
              result.Id = input.ReadString();
              break;
            }
          // 18 and 26 are fields 2 and 3 as length-delimited. A fresh instance is filled and then
          // assigned, so a repeated tag replaces the earlier sub-message rather than merging into
          // it.
          case 18: {
              PlayerObjInfo subBuilder = new PlayerObjInfo();
              input.ReadMessage(subBuilder);
              result.PInfo = subBuilder;
              break;
            }
          case 26: {
              HeroLineup subBuilder = new HeroLineup();
              input.ReadMessage(subBuilder);
              result.Lineup = subBuilder;
              break;
            }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Checks a child only when its has-flag is set. Default instances left in place are not
    /// checked, even though WriteTo still writes them.
    /// </summary>
    public override bool IsInitialized() {
      if (HasPInfo) {
        if (!PInfo.IsInitialized()) return false;
      }
      if (HasLineup) {
        if (!Lineup.IsInitialized()) return false;
      }
      return true;
    }
  }
}
