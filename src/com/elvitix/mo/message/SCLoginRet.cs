/*
 * Login reply with an optional string Id (1), int32 RetCode (2), repeated PlayerRegionInfo entries
 * (3), and strings VersionInfo (4), RetMsg (5) and Token (6), plus supportEmail (7) and textCode
 * (8) kept in separately declared fields. Each scalar has a Has flag raised by its setter, and
 * only flagged scalars are sized and written. Region entries are written one length-delimited
 * block per item. SerializedSize and WriteTo visit fields in number order, and MergeFrom clears
 * the cache, reads tags until 0 and fills the instance it was handed.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class SCLoginRet : PacketDistributed {
    public const int ID_FIELD_NUMBER = 1;
    private bool hasId;
    /// <summary>
    /// Id is a string here, unlike the int64 Id of the mail messages.
    /// </summary>
    private string id_ = "";
    public bool HasId {
      get { return hasId; }
    }
    /// <summary>
    /// Read-only alias of Id; result, playerRanges, appVersion and info below are read-only aliases
    /// in the same way.
    /// </summary>
    public string userId { get { return Id; } }
    public string Id {
      get { return id_; }
      set { SetId(value); }
    }
    public void SetId(string value) {
      hasId = true;
      memoizedSerializedSize = -1;
      id_ = value;
    }
    
    public const int RETCODE_FIELD_NUMBER = 2;
    private bool hasRetCode;
    private int retCode_ = 0;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    public int result { get { return RetCode; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    
    public const int REGIONINFO_FIELD_NUMBER = 3;
    /// <summary>
    /// Region entries keep arrival order, and duplicates are kept.
    /// </summary>
    private pbc::PopsicleList<global::com.elvitix.mo.message.PlayerRegionInfo> regionInfo_ = new pbc::PopsicleList<global::com.elvitix.mo.message.PlayerRegionInfo>();
    public scg::IList<global::com.elvitix.mo.message.PlayerRegionInfo> playerRanges { get { return RegionInfoList; } }
    public scg::IList<global::com.elvitix.mo.message.PlayerRegionInfo> RegionInfoList {
      get { return pbc::Lists.AsReadOnly(regionInfo_); }
    }
    public int RegionInfoCount {
      get { return regionInfo_.Count; }
    }
    public global::com.elvitix.mo.message.PlayerRegionInfo GetRegionInfo(int index) {
      return regionInfo_[index];
    }
    public void AddRegionInfo(global::com.elvitix.mo.message.PlayerRegionInfo value) {
      // Keeps the reference; later changes inside that entry do not clear this message's cached
      // size.
      regionInfo_.Add(value);
      memoizedSerializedSize = -1;
    }
    
    public const int VERSIONINFO_FIELD_NUMBER = 4;
    private bool hasVersionInfo;
    private string versionInfo_ = "";
    public bool HasVersionInfo {
      get { return hasVersionInfo; }
    }
    public string appVersion { get { return VersionInfo; } }
    public string VersionInfo {
      get { return versionInfo_; }
      // Assignment goes through SetVersion, which raises HasVersionInfo and clears the cache.
      set { SetVersion(value); }
    }
    public void SetVersion(string value) {
      hasVersionInfo = true;
      memoizedSerializedSize = -1;
      versionInfo_ = value;
    }
    
    public const int RETMSG_FIELD_NUMBER = 5;
    private bool hasRetMsg;
    private string retMsg_ = "";
    public bool HasRetMsg {
      get { return hasRetMsg; }
    }
    public string info { get { return RetMsg; } }
    public string RetMsg {
      get { return retMsg_; }
      set { SetRetMsg(value); }
    }
    public void SetRetMsg(string value) {
      hasRetMsg = true;
      memoizedSerializedSize = -1;
      retMsg_ = value;
    }
    
    public const int TOKEN_FIELD_NUMBER = 6;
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
    /// The flag alone decides whether field 7 is sized and written, whatever the string holds.
    /// </summary>
    private bool hasSupportEmail_;
    private string supportEmail_ = string.Empty;
    /// <summary>Field 7, which the client reads and no other field of this message holds.</summary>
    public string supportEmail { get { return supportEmail_; } set { hasSupportEmail_ = true; supportEmail_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// Same arrangement as field 7, for field 8.
    /// </summary>
    private bool hasTextCode_;
    private string textCode_ = string.Empty;
    /// <summary>Field 8, which the client reads and no other field of this message holds.</summary>
    public string textCode { get { return textCode_; } set { hasTextCode_ = true; textCode_ = value; memoizedSerializedSize = -1; } }
    /// <summary>
    /// The size is cached on first call; setting or adding a field resets it, so length prefixes
    /// count the change.
    /// </summary>
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasId) {
        size += pb::CodedOutputStream.ComputeStringSize(1, Id);
      }
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, RetCode);
      }
      foreach (global::com.elvitix.mo.message.PlayerRegionInfo element in RegionInfoList) {
        int messageSize = element.SerializedSize();
        // Per region entry: tag byte for field 3, varint length, then the body; a 40-byte entry
        // adds 42.
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSize) + messageSize;
      }
      if (HasVersionInfo) {
        size += pb::CodedOutputStream.ComputeStringSize(4, VersionInfo);
      }
      if (HasRetMsg) {
        size += pb::CodedOutputStream.ComputeStringSize(5, RetMsg);
      }
      if (HasToken) {
        size += pb::CodedOutputStream.ComputeStringSize(6, Token);
      }
      // Fields 7 and 8 are counted from their own flags, which are raised by the property setters
      // or directly by MergeFrom.
      if (hasSupportEmail_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(7, supportEmail_);
      if (hasTextCode_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(8, textCode_);
      memoizedSerializedSize = size;
      return size;
    }
    
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      // Writes in the same order and under the same conditions that SerializedSize counted, so a
      // length prefix taken from it matches.
      if (HasId) {
        output.WriteString(1, Id);
      }
      if (HasRetCode) {
        output.WriteInt32(2, RetCode);
      }
      foreach (global::com.elvitix.mo.message.PlayerRegionInfo element in RegionInfoList) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      if (HasVersionInfo) {
        output.WriteString(4, VersionInfo);
      }
      if (HasRetMsg) {
        output.WriteString(5, RetMsg);
      }
      if (HasToken) {
        output.WriteString(6, Token);
      }
      if (hasSupportEmail_) output.WriteString(7, supportEmail_);
      if (hasTextCode_) output.WriteString(8, textCode_);
    }
    /// <summary>
    /// Fills the instance passed as extensionRegistry, which must be an SCLoginRet, or the cast
    /// throws. Tag 0 marks end of input. Unknown tags are skipped by
    /// default.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCLoginRet builder = (SCLoginRet) extensionRegistry;
      // This is needed because cases 58 and 66 assign the backing fields directly and skip the
      // setters that would clear the cache; without it, a size cached before the merge would leave
      // out fields 7 and 8.
      builder.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0:
          {
            return builder;
          }
          // Tag 10 is field 1 as a length-delimited string; the scalar cases go through setters,
          // so the last occurrence wins.
          case 10: {
            builder.Id = input.ReadString();
            break;
          }
          case 16: {
            builder.RetCode = input.ReadInt32();
            break;
          }
          case 26: {
            // Each tag 26 decodes into a new PlayerRegionInfo that is appended, not merged into an
            // earlier entry.
            global::com.elvitix.mo.message.PlayerRegionInfo subMessage = new global::com.elvitix.mo.message.PlayerRegionInfo();
            input.ReadMessage(subMessage);
            builder.AddRegionInfo(subMessage);
            break;
          }
          case 34: {
            builder.VersionInfo = input.ReadString();
            break;
          }
          case 42: {
            builder.RetMsg = input.ReadString();
            break;
          }
          case 50: {
            builder.Token = input.ReadString();
            break;
          }
          // Tags 58 and 66 are fields 7 and 8 as length-delimited strings; because they bypass the
          // setters, the Has flags are raised here by hand.
          case 58: { builder.hasSupportEmail_ = true; builder.supportEmail_ = input.ReadString(); break; }
          case 66: { builder.hasTextCode_ = true; builder.textCode_ = input.ReadString(); break; }
          default: { input.SkipField(tag); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // Only region entries are checked; the scalar fields carry no required state.
      foreach(global::com.elvitix.mo.message.PlayerRegionInfo element in RegionInfoList) {
        if (!element.IsInitialized()) return false;
      }
      return true;
    }
  }
  
}

#endregion Designer generated code
