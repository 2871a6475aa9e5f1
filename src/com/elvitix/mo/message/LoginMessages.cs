/*
 * Protocol-buffer message classes, each deriving from PacketDistributed, that encode and decode
 * themselves in the protobuf wire format through Google.ProtocolBuffers coded streams. Each single
 * field is kept as a value plus a has-flag, and its setter sets that flag and resets a cached
 * serialized size. SerializedSize adds up the bytes of the present fields and caches the total.
 * WriteTo fills that cache and then writes the present fields in field-number order. MergeFrom
 * reads tags from a stream into a caller-supplied instance until the stream ends. SCGetGiftReward
 * nests one RewardMsg and SCGetRegionList a list of RegionInfoMsg as length-delimited fields, and
 * IsInitialized reports whether required fields are present.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  #region Messages

  /// <summary>
  /// Carries one optional string, field 1, reached through Code or its alias exchange_code. No
  /// field is required, so IsInitialized returns true in every case.
  /// </summary>
  [global::System.Serializable]
  public class CSGetGiftReward : PacketDistributed {
    public CSGetGiftReward() {}
    public const int CODE_FIELD_NUMBER = 1;
    /// <summary>
    /// Presence is tracked apart from the value, so a string explicitly set to empty is still
    /// written as tag plus zero length, while an unset field writes nothing.
    /// </summary>
    private bool hasCode;
    private string code_ = "";
    public bool HasCode {
      get { return hasCode; }
    }
    /// <summary>
    /// Forwards to Code, so assigning through this alias also sets HasCode and clears the cached
    /// size.
    /// </summary>
    public string exchange_code { get { return Code; } set { Code = value; } }
    public string Code {
      get { return code_; }
      set { SetCode(value); }
    }
    /// <summary>
    /// Every change to the field passes through here, which keeps the has-flag and the size cache
    /// in step with the value.
    /// </summary>
    public void SetCode(string value) {
      hasCode = true;
      memoizedSerializedSize = -1;
      code_ = value;
    }
    
    /// <summary>
    /// -1 means "not computed yet". The size is computed once and cached until a setter resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// A string field costs one tag byte for field 1, a varint length and the UTF-8 bytes. For
    /// "abc" that is 1 + 1 + 3 = 5, and an unset field adds 0.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasCode) {
        size += pb::CodedOutputStream.ComputeStringSize(1, Code);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      // Fills the size cache before writing; the returned value itself is not needed in this
      // method.
      int unused = SerializedSize();
      if (HasCode) {
        output.WriteString(1, Code);
      }
    }
    
    /// <summary>
    /// Decodes into newMsg rather than into this instance and returns it once ReadTag yields 0 at
    /// end of input. Tag 10 is field 1 with wire type 2 (1 &lt;&lt; 3 | 2). Any other tag is
    /// skipped, including field 1 arriving with a different wire type. If field 1 occurs twice, the
    /// last value wins.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed newMsg) {
      CSGetGiftReward outMsg = (CSGetGiftReward)newMsg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return outMsg;
          }
          case 10: {
            outMsg.Code = input.ReadString();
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
  /// Carries an optional int32 at field 1 and a nested RewardMsg at field 2, each reachable through
  /// alias properties. The reward is sized and written as a length-delimited sub-message on every
  /// call, whatever HasReward says.
  /// </summary>
  [global::System.Serializable]
  public class SCGetGiftReward : PacketDistributed {
    public SCGetGiftReward() {}
    public const int RET_CODE_FIELD_NUMBER = 1;
    private bool hasRetCode;
    private int retCode_;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Read-write alias of RetCode; setting it marks HasRetCode and clears the cached size.
    /// </summary>
    public int Error { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    
    public const int REWARD_FIELD_NUMBER = 2;
    private bool hasReward;
    /// <summary>
    /// Starts as an empty RewardMsg, so Reward is not null unless null is passed to SetReward.
    /// </summary>
    private global::com.elvitix.mo.message.RewardMsg reward_ = new global::com.elvitix.mo.message.RewardMsg();
    /// <summary>
    /// Reports only whether a reward was assigned or decoded, not anything about the reward's
    /// contents.
    /// </summary>
    public bool bRecive { get { return HasReward; } }
    public bool HasReward {
      get { return hasReward; }
    }
    public global::com.elvitix.mo.message.RewardMsg gift { get { return Reward; } set { Reward = value; } }
    public global::com.elvitix.mo.message.RewardMsg Reward {
      get { return reward_; }
      set { SetReward(value); }
    }
    /// <summary>
    /// Stores the reference as given. This message's cached size is reset only here, not when that
    /// RewardMsg is later changed on its own.
    /// </summary>
    public void SetReward(global::com.elvitix.mo.message.RewardMsg value) {
      hasReward = true;
      memoizedSerializedSize = -1;
      reward_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        // Negative int32 values are sign-extended to ten varint bytes, so RetCode -1 costs 1 + 10
        // = 11 bytes while RetCode 0 costs 2.
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // The sub-message costs a one-byte tag, a varint of its length and its body. A 5-byte
        // reward adds 1 + 1 + 5 = 7, and a 200-byte one adds 1 + 2 + 200 = 203.
        int msgSize = Reward.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int unused = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Field 2 is framed by hand as tag, length varint and body, the same three parts summed in
      // SerializedSize. The length written must equal the bytes Reward.WriteTo then produces, or a
      // reader would lose its place in the stream.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Reward.SerializedSize());
      Reward.WriteTo(output);
    }
    
    /// <summary>
    /// Tag 8 is field 1 as a varint and tag 18 is field 2 length-delimited. Each field-2 occurrence
    /// decodes into a fresh RewardMsg that replaces the previous one rather than merging with it.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed newMsg) {
      SCGetGiftReward outMsg = (SCGetGiftReward)newMsg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return outMsg;
          }
          case 8: {
            outMsg.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            global::com.elvitix.mo.message.RewardMsg subBuilder = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(subBuilder);
            outMsg.Reward = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    /// <summary>
    /// A reward is only checked when present, and RetCode is optional, so a message with neither
    /// passes.
    /// </summary>
    public override bool IsInitialized() {
      if (HasReward) {
        if (!Reward.IsInitialized()) return false;
      }
      return true;
    }
  }

  /// <summary>
  /// Carries one optional int32, field 1, and has no required fields.
  /// </summary>
  [global::System.Serializable]
  public class CSGetBulletin : PacketDistributed {
    public CSGetBulletin() {}
    public const int ID_FIELD_NUMBER = 1;
    private bool hasId;
    private int id_;
    public bool HasId {
      get { return hasId; }
    }
    public int Id {
      get { return id_; }
      set { SetId(value); }
    }
    public void SetId(int value) {
      hasId = true;
      memoizedSerializedSize = -1;
      id_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      // Small values stay compact: Id 5 costs 1 + 1 = 2 bytes, and Id 300 costs 1 + 2 = 3.
      if (HasId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Id);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int unused = SerializedSize();
      if (HasId) {
        output.WriteInt32(1, Id);
      }
    }
    
    /// <summary>
    /// Tag 8 is field 1 with varint wire type; everything else is skipped, and a repeated field 1
    /// keeps the last value.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed newMsg) {
      CSGetBulletin outMsg = (CSGetBulletin)newMsg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return outMsg;
          }
          case 8: {
            outMsg.Id = input.ReadInt32();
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
  /// Has no fields: it serializes to zero bytes, and decoding only consumes whatever fields the
  /// stream happens to hold.
  /// </summary>
  [global::System.Serializable]
  public class CSGetRegionList : PacketDistributed {
    public CSGetRegionList() {}
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      // Caches 0, which differs from the -1 marker, so later calls return at once.
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int unused = SerializedSize();
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed newMsg) {
      CSGetRegionList outMsg = (CSGetRegionList)newMsg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return outMsg;
          }
          // Every tag other than 0 is ignored and its payload skipped.
          default: {
            input.SkipField(tag);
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
  /// Carries five optional fields: strings at 1, 2 and 5 and int32 values at 3 and 4. IsInitialized
  /// requires only fields 1 and 2.
  /// </summary>
  [global::System.Serializable]
  public class CSLogin : PacketDistributed {
    public CSLogin() {}
    public const int MID_FIELD_NUMBER = 1;
    private bool hasMid;
    private string mid_ = "";
    public bool HasMid {
      get { return hasMid; }
    }
    /// <summary>
    /// Read-write alias of Mid; setting it marks HasMid, which IsInitialized requires.
    /// </summary>
    public string DeviceId { get { return Mid; } set { Mid = value; } }
    public string Mid {
      get { return mid_; }
      set { SetMid(value); }
    }
    public void SetMid(string value) {
      hasMid = true;
      memoizedSerializedSize = -1;
      mid_ = value;
    }
    
    public const int VERSION_FIELD_NUMBER = 2;
    private bool hasVersion;
    private string version_ = "";
    public bool HasVersion {
      get { return hasVersion; }
    }
    public string Version {
      get { return version_; }
      set { SetVersion(value); }
    }
    public void SetVersion(string value) {
      hasVersion = true;
      memoizedSerializedSize = -1;
      version_ = value;
    }
    
    public const int CHANNEL_ID_FIELD_NUMBER = 3;
    private bool hasChannelId;
    private int channelId_;
    public bool HasChannelId {
      get { return hasChannelId; }
    }
    public int ChannelId {
      get { return channelId_; }
      set { SetChannelId(value); }
    }
    public void SetChannelId(int value) {
      hasChannelId = true;
      memoizedSerializedSize = -1;
      channelId_ = value;
    }
    
    public const int LOGIN_TYPE_FIELD_NUMBER = 4;
    private bool hasLoginType;
    private int loginType_;
    public bool HasLoginType {
      get { return hasLoginType; }
    }
    public int LoginType {
      get { return loginType_; }
      set { SetLoginType(value); }
    }
    public void SetLoginType(int value) {
      hasLoginType = true;
      memoizedSerializedSize = -1;
      loginType_ = value;
    }
    
    public const int CHANNEL_JSON_FIELD_NUMBER = 5;
    private bool hasChannelJson;
    private string channelJson_ = "";
    public bool HasChannelJson {
      get { return hasChannelJson; }
    }
    /// <summary>
    /// Read-write alias of ChannelJson with the same has-flag and cache effects.
    /// </summary>
    public string Extra { get { return ChannelJson; } set { ChannelJson = value; } }
    public string ChannelJson {
      get { return channelJson_; }
      set { SetChannelJson(value); }
    }
    public void SetChannelJson(string value) {
      hasChannelJson = true;
      memoizedSerializedSize = -1;
      channelJson_ = value;
    }
    
    /// <summary>
    /// The cached size covers the fields set when it was computed; setting a field resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// With Mid "abc" and Version "1.0" set and the rest unset, the size is (1 + 1 + 3) + (1 + 1 +
    /// 3) = 10. Setting ChannelId 2 would add 2 more.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasMid) {
        size += pb::CodedOutputStream.ComputeStringSize(1, Mid);
      }
      if (HasVersion) {
        size += pb::CodedOutputStream.ComputeStringSize(2, Version);
      }
      if (HasChannelId) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, ChannelId);
      }
      if (HasLoginType) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, LoginType);
      }
      if (HasChannelJson) {
        size += pb::CodedOutputStream.ComputeStringSize(5, ChannelJson);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int unused = SerializedSize();
      if (HasMid) {
        output.WriteString(1, Mid);
      }
      if (HasVersion) {
        output.WriteString(2, Version);
      }
      if (HasChannelId) {
        output.WriteInt32(3, ChannelId);
      }
      if (HasLoginType) {
        output.WriteInt32(4, LoginType);
      }
      if (HasChannelJson) {
        output.WriteString(5, ChannelJson);
      }
    }
    
    /// <summary>
    /// Tags 10, 18, 24, 32 and 42 are fields 1 to 5 with wire types 2, 2, 0, 0 and 2. A field whose
    /// wire type does not match falls to the default branch and is skipped.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed newMsg) {
      CSLogin outMsg = (CSLogin)newMsg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return outMsg;
          }
          case 10: {
            outMsg.Mid = input.ReadString();
            break;
          }
          case 18: {
            outMsg.Version = input.ReadString();
            break;
          }
          case 24: {
            outMsg.ChannelId = input.ReadInt32();
            break;
          }
          case 32: {
            outMsg.LoginType = input.ReadInt32();
            break;
          }
          case 42: {
            outMsg.ChannelJson = input.ReadString();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    /// <summary>
    /// A message missing Mid or Version reports false even if every other field is set. MergeFrom
    /// does not call this check itself.
    /// </summary>
    public override bool IsInitialized() {
      if (!HasMid) return false;
      if (!HasVersion) return false;
      return true;
    }
  }

  /// <summary>
  /// Has no fields, so it writes zero bytes and its cached size settles at 0 after the first call.
  /// </summary>
  [global::System.Serializable]
  public class CSLogout : PacketDistributed {
    public CSLogout() {}
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int unused = SerializedSize();
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed newMsg) {
      CSLogout outMsg = (CSLogout)newMsg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return outMsg;
          }
          // Any field present is skipped, so a non-empty stream still decodes to an empty message.
          default: {
            input.SkipField(tag);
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
  /// Carries an int32 at field 1, a string at field 2 and a string at field 3. Field 3 is stored in
  /// fields that sit outside the SetX pattern the other two use.
  /// </summary>
  [global::System.Serializable]
  public class CSPrebook : PacketDistributed {
    public CSPrebook() {}
    public const int REGIONID_FIELD_NUMBER = 1;
    private bool hasRegionID;
    private int regionID_;
    public bool HasRegionID {
      get { return hasRegionID; }
    }
    /// <summary>
    /// Read-write alias of RegionID that goes through SetRegionID.
    /// </summary>
    public int regionID { get { return RegionID; } set { RegionID = value; } }
    public int RegionID {
      get { return regionID_; }
      set { SetRegionID(value); }
    }
    public void SetRegionID(int value) {
      hasRegionID = true;
      memoizedSerializedSize = -1;
      regionID_ = value;
    }
    
    public const int TOKEN_FIELD_NUMBER = 2;
    private bool hasToken;
    private string token_ = "";
    public bool HasToken {
      get { return hasToken; }
    }
    public string Token {
      get { return token_; }
      set { SetToken(value); }
    }
    public void SetToken(string value) {
      hasToken = true;
      memoizedSerializedSize = -1;
      token_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    /// <summary>
    /// Plays the has-flag role for field 3. There is no public HasOpenID, so presence is visible
    /// only through the serialized output.
    /// </summary>
    private bool hasOpenID_;
    private string openID_ = string.Empty;
    /// <summary>Field 3, which the client reads and no other field of this message holds.</summary>
    public string openID { get { return openID_; } set { hasOpenID_ = true; openID_ = value; memoizedSerializedSize = -1; } }
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRegionID) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RegionID);
      }
      if (HasToken) {
        size += pb::CodedOutputStream.ComputeStringSize(2, Token);
      }
      // With RegionID 3, Token "ab" and openID "xy", the size is 2 + (1 + 1 + 2) + (1 + 1 + 2) =
      // 10.
      if (hasOpenID_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(3, openID_);
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int unused = SerializedSize();
      if (HasRegionID) {
        output.WriteInt32(1, RegionID);
      }
      if (HasToken) {
        output.WriteString(2, Token);
      }
      if (hasOpenID_) output.WriteString(3, openID_);
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed newMsg) {
      CSPrebook outMsg = (CSPrebook)newMsg;
      // Case 26 assigns openID_ and hasOpenID_ directly, bypassing the openID setter and its cache
      // reset, so the cache is cleared before decoding. The other cases go through setters that
      // reset it anyway.
      outMsg.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return outMsg;
          }
          case 8: {
            outMsg.RegionID = input.ReadInt32();
            break;
          }
          case 18: {
            outMsg.Token = input.ReadString();
            break;
          }
          // Tag 26 is field 3 with wire type 2; as with the other fields, the last occurrence
          // wins.
          case 26: { outMsg.hasOpenID_ = true; outMsg.openID_ = input.ReadString(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    /// <summary>
    /// Returns true in every case; none of the three fields is required.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Carries one string, field 1, that IsInitialized treats as required.
  /// </summary>
  [global::System.Serializable]
  public class CSPushToken : PacketDistributed {
    public CSPushToken() {}
    public const int TOKEN_FIELD_NUMBER = 1;
    private bool hasToken;
    private string token_ = "";
    public bool HasToken {
      get { return hasToken; }
    }
    public string token { get { return Token; } set { Token = value; } }
    public string Token {
      get { return token_; }
      set { SetToken(value); }
    }
    public void SetToken(string value) {
      hasToken = true;
      memoizedSerializedSize = -1;
      token_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasToken) {
        size += pb::CodedOutputStream.ComputeStringSize(1, Token);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int unused = SerializedSize();
      if (HasToken) {
        output.WriteString(1, Token);
      }
    }
    
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed newMsg) {
      CSPushToken outMsg = (CSPushToken)newMsg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return outMsg;
          }
          case 10: {
            outMsg.Token = input.ReadString();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    /// <summary>
    /// Only presence matters here: a Token explicitly set to an empty string passes.
    /// </summary>
    public override bool IsInitialized() {
      if (!HasToken) return false;
      return true;
    }
  }

  /// <summary>
  /// Carries three optional fields: int32 values at 1 and 2 and a string at 3. No check is made on
  /// any of them.
  /// </summary>
  [global::System.Serializable]
  public class PlayerRegionInfo : PacketDistributed {
    public PlayerRegionInfo() {}
    public const int REGIONID_FIELD_NUMBER = 1;
    private bool hasRegionID;
    private int regionID_;
    public bool HasRegionID {
      get { return hasRegionID; }
    }
    public int RegionID {
      get { return regionID_; }
      set { SetRegionID(value); }
    }
    public void SetRegionID(int value) {
      hasRegionID = true;
      memoizedSerializedSize = -1;
      regionID_ = value;
    }
    
    public const int PLAYERLV_FIELD_NUMBER = 2;
    private bool hasPlayerLv;
    private int playerLv_;
    public bool HasPlayerLv {
      get { return hasPlayerLv; }
    }
    public int PlayerLv {
      get { return playerLv_; }
      set { SetPlayerLv(value); }
    }
    public void SetPlayerLv(int value) {
      hasPlayerLv = true;
      memoizedSerializedSize = -1;
      playerLv_ = value;
    }
    
    public const int AVATAR_FIELD_NUMBER = 3;
    private bool hasAvatar;
    private string avatar_ = "";
    public bool HasAvatar {
      get { return hasAvatar; }
    }
    public string Avatar {
      get { return avatar_; }
      set { SetAvatar(value); }
    }
    public void SetAvatar(string value) {
      hasAvatar = true;
      memoizedSerializedSize = -1;
      avatar_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRegionID) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RegionID);
      }
      if (HasPlayerLv) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, PlayerLv);
      }
      if (HasAvatar) {
        size += pb::CodedOutputStream.ComputeStringSize(3, Avatar);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int unused = SerializedSize();
      if (HasRegionID) {
        output.WriteInt32(1, RegionID);
      }
      if (HasPlayerLv) {
        output.WriteInt32(2, PlayerLv);
      }
      if (HasAvatar) {
        output.WriteString(3, Avatar);
      }
    }
    
    /// <summary>
    /// Tags 8, 16 and 26 are fields 1, 2 and 3 with wire types 0, 0 and 2; later duplicates
    /// overwrite earlier ones.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed newMsg) {
      PlayerRegionInfo outMsg = (PlayerRegionInfo)newMsg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return outMsg;
          }
          case 8: {
            outMsg.RegionID = input.ReadInt32();
            break;
          }
          case 16: {
            outMsg.PlayerLv = input.ReadInt32();
            break;
          }
          case 26: {
            outMsg.Avatar = input.ReadString();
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
  /// Carries six optional fields, with int32 values at 1 and 5, strings at 2, 3 and 4, and an int64
  /// at 6. Several lower-case aliases read them, and only some of those aliases can also write.
  /// </summary>
  [global::System.Serializable]
  public class RegionInfoMsg : PacketDistributed {
    public RegionInfoMsg() {}
    public const int ID_FIELD_NUMBER = 1;
    private bool hasId;
    private int id_;
    public bool HasId {
      get { return hasId; }
    }
    /// <summary>
    /// Read-only alias of Id; InstnaceID below is a read-write alias of the same value.
    /// </summary>
    public int regionID { get { return Id; } }
    public int InstnaceID { get { return Id; } set { Id = value; } }
    public int Id {
      get { return id_; }
      set { SetId(value); }
    }
    public void SetId(int value) {
      hasId = true;
      memoizedSerializedSize = -1;
      id_ = value;
    }
    
    public const int IDNAME_FIELD_NUMBER = 2;
    private bool hasIdName;
    private string idName_ = "";
    public bool HasIdName {
      get { return hasIdName; }
    }
    public string serverName { get { return IdName; } }
    public string IdName {
      get { return idName_; }
      set { SetIdName(value); }
    }
    public void SetIdName(string value) {
      hasIdName = true;
      memoizedSerializedSize = -1;
      idName_ = value;
    }
    
    public const int NAME_FIELD_NUMBER = 3;
    private bool hasName;
    private string name_ = "";
    public bool HasName {
      get { return hasName; }
    }
    public string regionName { get { return Name; } }
    public string Name {
      get { return name_; }
      set { SetName(value); }
    }
    public void SetName(string value) {
      hasName = true;
      memoizedSerializedSize = -1;
      name_ = value;
    }
    
    public const int SERVERIP_FIELD_NUMBER = 4;
    private bool hasServerIP;
    private string serverIP_ = "";
    public bool HasServerIP {
      get { return hasServerIP; }
    }
    public string gateway { get { return ServerIP; } }
    public string ServerIP {
      get { return serverIP_; }
      set { SetServerIP(value); }
    }
    public void SetServerIP(string value) {
      hasServerIP = true;
      memoizedSerializedSize = -1;
      serverIP_ = value;
    }
    
    public const int STATE_FIELD_NUMBER = 5;
    private bool hasState;
    private int state_;
    public bool HasState {
      get { return hasState; }
    }
    /// <summary>
    /// Read-write alias of State; the neighbouring aliases for IdName, Name and ServerIP are
    /// read-only.
    /// </summary>
    public int regionState { get { return State; } set { State = value; } }
    public int State {
      get { return state_; }
      set { SetState(value); }
    }
    public void SetState(int value) {
      hasState = true;
      memoizedSerializedSize = -1;
      state_ = value;
    }
    
    public const int OPENTIME_FIELD_NUMBER = 6;
    private bool hasOpenTime;
    private long openTime_;
    public bool HasOpenTime {
      get { return hasOpenTime; }
    }
    /// <summary>
    /// Read-only alias; writes must go through OpenTime or SetOpenTime.
    /// </summary>
    public long openTime { get { return OpenTime; } }
    public long OpenTime {
      get { return openTime_; }
      set { SetOpenTime(value); }
    }
    public void SetOpenTime(long value) {
      hasOpenTime = true;
      memoizedSerializedSize = -1;
      openTime_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasId) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, Id);
      }
      if (HasIdName) {
        size += pb::CodedOutputStream.ComputeStringSize(2, IdName);
      }
      if (HasName) {
        size += pb::CodedOutputStream.ComputeStringSize(3, Name);
      }
      if (HasServerIP) {
        size += pb::CodedOutputStream.ComputeStringSize(4, ServerIP);
      }
      if (HasState) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, State);
      }
      if (HasOpenTime) {
        // The int64 varint takes seven bits per byte. OpenTime 1 costs 1 + 1 = 2 bytes, a value of
        // 2^40 costs 1 + 6 = 7, and any negative value costs 1 + 10 = 11.
        size += pb::CodedOutputStream.ComputeInt64Size(6, OpenTime);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int unused = SerializedSize();
      if (HasId) {
        output.WriteInt32(1, Id);
      }
      if (HasIdName) {
        output.WriteString(2, IdName);
      }
      if (HasName) {
        output.WriteString(3, Name);
      }
      if (HasServerIP) {
        output.WriteString(4, ServerIP);
      }
      if (HasState) {
        output.WriteInt32(5, State);
      }
      if (HasOpenTime) {
        output.WriteInt64(6, OpenTime);
      }
    }
    
    /// <summary>
    /// Tags 8, 18, 26, 34, 40 and 48 are fields 1 to 6 with wire types 0, 2, 2, 2, 0 and 0.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed newMsg) {
      RegionInfoMsg outMsg = (RegionInfoMsg)newMsg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return outMsg;
          }
          case 8: {
            outMsg.Id = input.ReadInt32();
            break;
          }
          case 18: {
            outMsg.IdName = input.ReadString();
            break;
          }
          case 26: {
            outMsg.Name = input.ReadString();
            break;
          }
          case 34: {
            outMsg.ServerIP = input.ReadString();
            break;
          }
          case 40: {
            outMsg.State = input.ReadInt32();
            break;
          }
          case 48: {
            outMsg.OpenTime = input.ReadInt64();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    /// <summary>
    /// Returns true in every case, so the region-list check in SCGetRegionList never fails because
    /// of a region's own fields.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }

  /// <summary>
  /// Carries an int32 at field 1, an int32 at field 2 and a string at field 3. None of them is
  /// required.
  /// </summary>
  [global::System.Serializable]
  public class SCGetBulletin : PacketDistributed {
    public SCGetBulletin() {}
    public const int RET_CODE_FIELD_NUMBER = 1;
    private bool hasRetCode;
    private int retCode_;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Error, ID and body are read-only; values are assigned through RetCode, Id and Content.
    /// </summary>
    public int Error { get { return RetCode; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    
    public const int ID_FIELD_NUMBER = 2;
    private bool hasId;
    private int id_;
    public bool HasId {
      get { return hasId; }
    }
    public int ID { get { return Id; } }
    public int Id {
      get { return id_; }
      set { SetId(value); }
    }
    public void SetId(int value) {
      hasId = true;
      memoizedSerializedSize = -1;
      id_ = value;
    }
    
    public const int CONTENT_FIELD_NUMBER = 3;
    private bool hasContent;
    private string content_ = "";
    public bool HasContent {
      get { return hasContent; }
    }
    public string body { get { return Content; } }
    public string Content {
      get { return content_; }
      set { SetContent(value); }
    }
    public void SetContent(string value) {
      hasContent = true;
      memoizedSerializedSize = -1;
      content_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasId) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Id);
      }
      if (HasContent) {
        size += pb::CodedOutputStream.ComputeStringSize(3, Content);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int unused = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasId) {
        output.WriteInt32(2, Id);
      }
      if (HasContent) {
        output.WriteString(3, Content);
      }
    }
    
    /// <summary>
    /// Tags 8, 16 and 26 are fields 1, 2 and 3; a repeated field keeps its last value.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed newMsg) {
      SCGetBulletin outMsg = (SCGetBulletin)newMsg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return outMsg;
          }
          case 8: {
            outMsg.RetCode = input.ReadInt32();
            break;
          }
          case 16: {
            outMsg.Id = input.ReadInt32();
            break;
          }
          case 26: {
            outMsg.Content = input.ReadString();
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
  /// Carries an int32 at field 1 that IsInitialized requires, a repeated RegionInfoMsg at field 2,
  /// and an optional int32 at field 3.
  /// </summary>
  [global::System.Serializable]
  public class SCGetRegionList : PacketDistributed {
    public SCGetRegionList() {}
    public const int RET_CODE_FIELD_NUMBER = 1;
    private bool hasRetCode;
    private int retCode_;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int status { get { return RetCode; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    
    public const int REGIONS_FIELD_NUMBER = 2;
    /// <summary>
    /// The repeated field has no has-flag. Its presence is its count, and an empty list writes
    /// nothing.
    /// </summary>
    private pbc::PopsicleList<global::com.elvitix.mo.message.RegionInfoMsg> regions_ = new pbc::PopsicleList<global::com.elvitix.mo.message.RegionInfoMsg>();
    public scg::IList<global::com.elvitix.mo.message.RegionInfoMsg> regionInfo { get { return RegionsList; } }
    /// <summary>
    /// Returns a read-only view, so elements can only be added through AddRegions, which also
    /// resets the size cache.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.RegionInfoMsg> RegionsList {
      get { return pbc::Lists.AsReadOnly(regions_); }
    }
    public int RegionsCount {
      get { return regions_.Count; }
    }
    /// <summary>
    /// Valid indexes run from 0 to RegionsCount - 1, in the order the regions were added or
    /// decoded.
    /// </summary>
    public global::com.elvitix.mo.message.RegionInfoMsg GetRegions(int index) {
      return regions_[index];
    }
    /// <summary>
    /// Appends even when an equal element is already present. The size cache is reset here, but not
    /// when a region already in the list changes later.
    /// </summary>
    public void AddRegions(global::com.elvitix.mo.message.RegionInfoMsg value) {
      regions_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public const int DEFAULTREGIONID_FIELD_NUMBER = 3;
    private bool hasDefaultRegionID;
    private int defaultRegionID_;
    public bool HasDefaultRegionID {
      get { return hasDefaultRegionID; }
    }
    /// <summary>
    /// Read-write alias of DefaultRegionID that goes through SetDefaultRegionID.
    /// </summary>
    public int lastLoginedRegion { get { return DefaultRegionID; } set { DefaultRegionID = value; } }
    public int DefaultRegionID {
      get { return defaultRegionID_; }
      set { SetDefaultRegionID(value); }
    }
    public void SetDefaultRegionID(int value) {
      hasDefaultRegionID = true;
      memoizedSerializedSize = -1;
      defaultRegionID_ = value;
    }
    
    private int memoizedSerializedSize = -1;
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // Each element is framed separately: two regions of 10 and 20 bytes add (1 + 1 + 10) + (1 +
      // 1 + 20) = 34.
      foreach (global::com.elvitix.mo.message.RegionInfoMsg element in RegionsList) {
        int msgSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
      }
      
      if (HasDefaultRegionID) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, DefaultRegionID);
      }
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int unused = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Elements are written in list order, each as its own length-delimited field-2 entry.
      foreach (global::com.elvitix.mo.message.RegionInfoMsg element in RegionsList) {
        output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      
      if (HasDefaultRegionID) {
        output.WriteInt32(3, DefaultRegionID);
      }
    }
    
    /// <summary>
    /// Each tag 18 decodes a fresh RegionInfoMsg and appends it, so repeated occurrences accumulate
    /// where scalar fields keep the last value. Merging into an instance that already holds regions
    /// adds to them.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed newMsg) {
      SCGetRegionList outMsg = (SCGetRegionList)newMsg;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return outMsg;
          }
          case 8: {
            outMsg.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            global::com.elvitix.mo.message.RegionInfoMsg subBuilder = new global::com.elvitix.mo.message.RegionInfoMsg();
            input.ReadMessage(subBuilder);
            outMsg.AddRegions(subBuilder);
            break;
          }
          case 24: {
            outMsg.DefaultRegionID = input.ReadInt32();
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    
    /// <summary>
    /// Requires RetCode, and then every region must pass its own check; DefaultRegionID is
    /// optional.
    /// </summary>
    public override bool IsInitialized() {
      if (!HasRetCode) return false;
      foreach (global::com.elvitix.mo.message.RegionInfoMsg element in RegionsList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }
  
  #endregion
  
}
