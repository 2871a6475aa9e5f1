/*
 * Encodes a protocol buffers message of nine fields: int32 codes in fields 1 to 4 and 7, an
 * embedded FriendInfo as field 5, an embedded ArenaRoomInfo as field 6, a string token as field 8,
 * and a boolean held as int32 field 9. Setters and the property aliases mark presence and clear
 * _size. SerializedSize and WriteTo include both embedded messages whether or not they were set,
 * framing each as a tag, a length varint and the body sized by the child's own SerializedSize.
 * MergeFrom clears the cache, then reads tags into the given instance, putting a freshly decoded
 * object in place of each embedded message it meets.
 */
#pragma warning disable 1591, 0612, 612, 3021

#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  [global::System.Serializable]
  public class SCArenaPVP : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    public const int PvpCodeFieldNumber = 2;
    public const int ChannelFieldNumber = 3;
    public const int FlagFieldNumber = 4;
    public const int FriendInfoFieldNumber = 5;
    public const int RoomInfoFieldNumber = 6;
    public const int ParamFieldNumber = 7;
    public const int ArenaTokenFieldNumber = 8;
    private int _size = -1;

    private bool HasRetCode_;
    private int retCode_ = 0;
    public bool HasRetCode {
      get { return HasRetCode_; }
    }
    /// <summary>
    /// result and code forward to RetCode and PvpCode. Like every alias in this message they go
    /// through the setters, so presence and the cache stay in step.
    /// </summary>
    public int result { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }

    public void SetRetCode(int value) {
      HasRetCode_ = true;
      _size = -1;
      retCode_ = value;
    }

    private bool HasPvpCode_;
    private int pvpCode_ = 0;
    public bool HasPvpCode {
      get { return HasPvpCode_; }
    }
    public int code { get { return PvpCode; } set { PvpCode = value; } }
    public int PvpCode {
      get { return pvpCode_; }
      set { SetPvpCode(value); }
    }

    public void SetPvpCode(int value) {
      HasPvpCode_ = true;
      _size = -1;
      pvpCode_ = value;
    }

    private bool HasChannel_;
    private int channel_ = 0;
    public bool HasChannel {
      get { return HasChannel_; }
    }
    public int Channel {
      get { return channel_; }
      set { SetChannel(value); }
    }

    public void SetChannel(int value) {
      HasChannel_ = true;
      _size = -1;
      channel_ = value;
    }

    private bool HasFlag_;
    private int flag_ = 0;
    public bool HasFlag {
      get { return HasFlag_; }
    }
    public int Flag {
      get { return flag_; }
      set { SetFlag(value); }
    }

    public void SetFlag(int value) {
      HasFlag_ = true;
      _size = -1;
      flag_ = value;
    }

    private bool HasFriendInfo_;
    /// <summary>
    /// Both embedded fields start as empty objects, not null, so the unconditional size and write
    /// calls have an object to work on before any value is set.
    /// </summary>
    private com.elvitix.mo.message.FriendInfo friendInfo_ = new com.elvitix.mo.message.FriendInfo();
    public bool HasFriendInfo {
      get { return HasFriendInfo_; }
    }
    /// <summary>
    /// InviteData and FriendInfo refer to the same object. Assigning either replaces it and marks
    /// field 5 present.
    /// </summary>
    public com.elvitix.mo.message.FriendInfo InviteData { get { return FriendInfo; } set { FriendInfo = value; } }
    public com.elvitix.mo.message.FriendInfo FriendInfo {
      get { return friendInfo_; }
      set { SetFriendInfo(value); }
    }

    public void SetFriendInfo(com.elvitix.mo.message.FriendInfo value) {
      HasFriendInfo_ = true;
      _size = -1;
      friendInfo_ = value;
    }

    private bool HasRoomInfo_;
    private com.elvitix.mo.message.ArenaRoomInfo roomInfo_ = new com.elvitix.mo.message.ArenaRoomInfo();
    public bool HasRoomInfo {
      get { return HasRoomInfo_; }
    }
    /// <summary>
    /// arenaSrvInfo and RoomInfo refer to the same ArenaRoomInfo, field 6.
    /// </summary>
    public com.elvitix.mo.message.ArenaRoomInfo arenaSrvInfo { get { return RoomInfo; } set { RoomInfo = value; } }
    public com.elvitix.mo.message.ArenaRoomInfo RoomInfo {
      get { return roomInfo_; }
      set { SetRoomInfo(value); }
    }

    public void SetRoomInfo(com.elvitix.mo.message.ArenaRoomInfo value) {
      HasRoomInfo_ = true;
      _size = -1;
      roomInfo_ = value;
    }

    private bool HasParam_;
    private int param_ = 0;
    public bool HasParam {
      get { return HasParam_; }
    }
    /// <summary>
    /// srcUID forwards to Param, field 7, through SetParam.
    /// </summary>
    public int srcUID { get { return Param; } set { Param = value; } }
    public int Param {
      get { return param_; }
      set { SetParam(value); }
    }

    public void SetParam(int value) {
      HasParam_ = true;
      _size = -1;
      param_ = value;
    }

    private bool HasArenaToken_;
    private string arenaToken_ = global::System.String.Empty;
    public bool HasArenaToken {
      get { return HasArenaToken_; }
    }
    /// <summary>
    /// arenaLogicKey forwards to ArenaToken. The string is encoded as given, and an empty one still
    /// costs 2 bytes once set.
    /// </summary>
    public string arenaLogicKey { get { return ArenaToken; } set { ArenaToken = value; } }
    public string ArenaToken {
      get { return arenaToken_; }
      set { SetArenaToken(value); }
    }

    public void SetArenaToken(string value) {
      HasArenaToken_ = true;
      _size = -1;
      arenaToken_ = value;
    }

    /// <summary>
    /// The IsSrcSucc setter stores only 1 or 0. After decoding, any nonzero value read for field 9
    /// reads back as true.
    /// </summary>
    private bool hasIsSrcSucc_;
    private int IsSrcSucc_;
    /// <summary>Field 9, which the client reads and no other field of this message holds.</summary>
    public bool IsSrcSucc { get { return IsSrcSucc_ != 0; } set { hasIsSrcSucc_ = true; IsSrcSucc_ = (value ? 1 : 0); _size = -1; } }
    public override int SerializedSize() {
      int size = _size;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasPvpCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, PvpCode);
      }
      if (HasChannel) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Channel);
      }
      if (HasFlag) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, Flag);
      }
      // The embedded messages are counted even when their presence flags are false. An untouched
      // FriendInfo has a 0-byte body and still adds 2 bytes (tag 42, length 0). The room info's
      // share depends on ArenaRoomInfo's own SerializedSize.
      int friendInfoSize = FriendInfo.SerializedSize();
      // Example: a FriendInfo body of 8 bytes adds 1 + 1 + 8 = 10.
      size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) friendInfoSize) + friendInfoSize;
      int roomInfoSize = RoomInfo.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(6) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) roomInfoSize) + roomInfoSize;
      if (HasParam) {
        size += pb::CodedOutputStream.ComputeInt32Size(7, Param);
      }
      if (HasArenaToken) {
        size += pb::CodedOutputStream.ComputeStringSize(8, ArenaToken);
      }
      if (hasIsSrcSucc_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(9, IsSrcSucc_);
      _size = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasPvpCode) {
        output.WriteInt32(2, PvpCode);
      }
      if (HasChannel) {
        output.WriteInt32(3, Channel);
      }
      if (HasFlag) {
        output.WriteInt32(4, Flag);
      }
      // The length varint for each child comes from its SerializedSize, and it must equal the
      // bytes that child's WriteTo emits next.
      output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)FriendInfo.SerializedSize());
      FriendInfo.WriteTo(output);
      output.WriteTag(6, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)RoomInfo.SerializedSize());
      RoomInfo.WriteTo(output);
      if (HasParam) {
        output.WriteInt32(7, Param);
      }
      if (HasArenaToken) {
        output.WriteString(8, ArenaToken);
      }
      if (hasIsSrcSucc_) output.WriteInt32(9, IsSrcSucc_);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCArenaPVP builder = (SCArenaPVP) extensionRegistry;
      // Reset because case 72 stores IsSrcSucc_ directly rather than through its setter.
      builder._size = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0x00: {
            return builder;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            builder.RetCode = input.ReadInt32();
            break;
          }
          case 16: {
            builder.PvpCode = input.ReadInt32();
            break;
          }
          case 24: {
            builder.Channel = input.ReadInt32();
            break;
          }
          case 32: {
            builder.Flag = input.ReadInt32();
            break;
          }
          // Tags 42 and 50 are fields 5 and 6, length-delimited. Each decodes into a new object
          // that replaces the current one, so earlier content of that child is not merged.
          case 42: {
            FriendInfo subBuilder = new FriendInfo();
            input.ReadMessage(subBuilder);
            builder.FriendInfo = subBuilder;
            break;
          }
          case 50: {
            ArenaRoomInfo subBuilder = new ArenaRoomInfo();
            input.ReadMessage(subBuilder);
            builder.RoomInfo = subBuilder;
            break;
          }
          case 56: {
            builder.Param = input.ReadInt32();
            break;
          }
          // Tag 66 is field 8 as a length-delimited string. Tags 8 to 32 and 56 are varint fields
          // 1 to 4 and 7.
          case 66: {
            builder.ArenaToken = input.ReadString();
            break;
          }
          case 72: { builder.hasIsSrcSucc_ = true; builder.IsSrcSucc_ = input.ReadInt32(); break; }
        }
      }
    }
    public override bool IsInitialized() {
      // Each child is checked only when its presence flag is set. A child that was never assigned
      // is skipped here, although it is still written.
      if (HasFriendInfo && !FriendInfo.IsInitialized()) {
        return false;
      }
      if (HasRoomInfo && !RoomInfo.IsInitialized()) {
        return false;
      }
      return true;
    }
  }
}

#endregion Designer generated code
