/*
 * A reply message for a sprite operation, with four optional int32 fields (1 to 4) followed by two
 * nested messages, a SpriteInfo (5) and a RewardMsg (6). Each setter marks its field present and
 * clears the cached size. SerializedSize and WriteTo walk the fields in the same order. The int
 * fields depend on their flags, while both nested messages are framed and written on every call.
 * MergeFrom parses into the instance passed in, and IsInitialized checks only the nested messages
 * that are marked present.
 */
#pragma warning disable 1591, 0612, 3021
using pb = global::Google.ProtocolBuffers;
using muxChannel.gateway;
using com.elvitix.mo.message;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  
  [global::System.Serializable]
  public class SCOperateSprite : PacketDistributed {

    public SCOperateSprite() { }
    
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// This alias of RetCode goes through its setter, so it also sets the presence flag.
    /// </summary>
    public int result { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }
    
    public const int SpriteIdFieldNumber = 2;
    private bool hasSpriteId;
    private int spriteId_;
    public bool HasSpriteId {
      get { return hasSpriteId; }
    }
    public int SpriteId {
      get { return spriteId_; }
      set { SetSpriteId(value); }
    }
    public void SetSpriteId(int value) {
      hasSpriteId = true;
      memoizedSerializedSize = -1;
      spriteId_ = value;
    }
    
    public const int OpcodeFieldNumber = 3;
    private bool hasOpcode;
    private int opcode_;
    public bool HasOpcode {
      get { return hasOpcode; }
    }
    public int cmd { get { return Opcode; } set { Opcode = value; } }
    public int Opcode {
      get { return opcode_; }
      set { SetOpcode(value); }
    }
    public void SetOpcode(int value) {
      hasOpcode = true;
      memoizedSerializedSize = -1;
      opcode_ = value;
    }
    
    public const int ParamFieldNumber = 4;
    private bool hasParam;
    private int param_;
    public bool HasParam {
      get { return hasParam; }
    }
    public int Param {
      get { return param_; }
      set { SetParam(value); }
    }
    public void SetParam(int value) {
      hasParam = true;
      memoizedSerializedSize = -1;
      param_ = value;
    }
    
    public const int SpriteInfoFieldNumber = 5;
    private bool hasSpriteInfo;
    /// <summary>
    /// Initialized to an empty instance so that sizing and writing can always call into it.
    /// HasSpriteInfo stays false until a setter runs.
    /// </summary>
    private SpriteInfo spriteInfo_ = new SpriteInfo();
    public bool HasSpriteInfo {
      get { return hasSpriteInfo; }
    }
    public SpriteInfo productInfo { get { return SpriteInfo; } set { SpriteInfo = value; } }
    public SpriteInfo SpriteInfo {
      get { return spriteInfo_; }
      set { SetSpriteInfo(value); }
    }
    public void SetSpriteInfo(SpriteInfo value) {
      hasSpriteInfo = true;
      memoizedSerializedSize = -1;
      spriteInfo_ = value;
    }
    
    public const int RewardMsgFieldNumber = 6;
    private bool hasRewardMsg;
    private RewardMsg rewardMsg_ = new RewardMsg();
    /// <summary>
    /// True only once RewardMsg has been set or parsed from tag 50; the default empty instance does
    /// not count.
    /// </summary>
    public bool isGetReward { get { return HasRewardMsg; } }
    public bool HasRewardMsg {
      get { return hasRewardMsg; }
    }
    public RewardMsg rewards { get { return RewardMsg; } set { RewardMsg = value; } }
    public RewardMsg RewardMsg {
      get { return rewardMsg_; }
      set { SetRewardMsg(value); }
    }
    public void SetRewardMsg(RewardMsg value) {
      hasRewardMsg = true;
      memoizedSerializedSize = -1;
      rewardMsg_ = value;
    }
    
    /// <summary>
    /// Cached once computed; each setter resets it.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    public override int SerializedSize() {
        int size = memoizedSerializedSize;
        if (size != -1) {
			return size;
		}
        
        size = 0;
        if (HasRetCode) {
          size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
        }
        if (HasSpriteId) {
          size += pb::CodedOutputStream.ComputeInt32Size(2, SpriteId);
        }
        if (HasOpcode) {
          size += pb::CodedOutputStream.ComputeInt32Size(3, Opcode);
        }
        if (HasParam) {
          size += pb::CodedOutputStream.ComputeInt32Size(4, Param);
        }
        {
          // Both nested messages add their tag byte, a varint length and the body even when unset.
          // An unset SpriteInfo serializes to 0 bytes, so it still adds 2: the tag and a zero
          // length.
          int msgSize = SpriteInfo.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        }
        {
          int msgSize = RewardMsg.SerializedSize();
          size += pb::CodedOutputStream.ComputeTagSize(6) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
        }
        // The cached total includes the nested sizes as they were at this call. Later edits made
        // directly on the SpriteInfo or RewardMsg objects do not clear it; only replacing them
        // through the setters does.
        memoizedSerializedSize = size;
        return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasSpriteId) {
        output.WriteInt32(2, SpriteId);
      }
      if (HasOpcode) {
        output.WriteInt32(3, Opcode);
      }
      if (HasParam) {
        output.WriteInt32(4, Param);
      }
      // Written in the same order and framing that SerializedSize counted, so a parent that embeds
      // this message gets a length prefix matching these bytes.
      output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) SpriteInfo.SerializedSize());
      SpriteInfo.WriteTo(output);
      output.WriteTag(6, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) RewardMsg.SerializedSize());
      RewardMsg.WriteTo(output);
    }
    #region MessageStreaming Methods
    /// <summary>
    /// The argument must be an SCOperateSprite; it is filled and returned, and each scalar tag
    /// overwrites the earlier value.
    /// </summary>
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCOperateSprite result = (SCOperateSprite) extensionRegistry;
      
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          case 8: {
            result.RetCode = input.ReadInt32();
            break;
          }
          case 16: {
            result.SpriteId = input.ReadInt32();
            break;
          }
          case 24: {
            result.Opcode = input.ReadInt32();
            break;
          }
          case 32: {
            result.Param = input.ReadInt32();
            break;
          }
          // Tag 42 is field 5, length-delimited (5 × 8 + 2). ReadMessage reads the length prefix
          // and parses only that many bytes into the new SpriteInfo, which then replaces the old
          // one.
          case 42: {
            SpriteInfo subBuilder = new SpriteInfo();
            input.ReadMessage(subBuilder);
            result.SpriteInfo = subBuilder;
            break;
          }
          // Tag 50 is field 6 (6 × 8 + 2). Setting the result marks it present, and that flag is
          // what isGetReward reports.
          case 50: {
            RewardMsg subBuilder = new RewardMsg();
            input.ReadMessage(subBuilder);
            result.RewardMsg = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
      
      return result;
    }
    #endregion

    /// <summary>
    /// Only nested messages marked present are validated; the int fields have no requirement.
    /// </summary>
    public override bool IsInitialized() {
        if (HasSpriteInfo) {
          if (!SpriteInfo.IsInitialized()) return false;
        }
        if (HasRewardMsg) {
          if (!RewardMsg.IsInitialized()) return false;
        }
        return true;
    }
    
  }
  
}

#pragma warning restore 1591, 0612, 3021
