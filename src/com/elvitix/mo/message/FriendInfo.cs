/*
 * Describes one player as a protocol buffers message of ten fields. Fields 1 to 7 are declared
 * int32 or string fields, and fields 8 to 10 are held in separate vip, camp and pictureFrame
 * slots. Several extra properties are further names for the declared fields and route through
 * their setters. Every setter marks presence and clears _size, and SerializedSize sums the present
 * fields and caches the total. MergeFrom clears the cache once, then reads tags until end of
 * input, writing fields 8 to 10 straight into their slots.
 */
#pragma warning disable 1591, 0612, 612, 3021

#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  [global::System.Serializable]
  public class FriendInfo : PacketDistributed {
    public const int PlayerIdFieldNumber = 1;
    public const int AvatarFieldNumber = 2;
    public const int LevelFieldNumber = 3;
    public const int NameFieldNumber = 4;
    public const int FightValueFieldNumber = 5;
    public const int PlayerStateFieldNumber = 6;
    public const int GangIdFieldNumber = 7;
    /// <summary>
    /// Size cache; -1 means uncomputed, and every setter resets it. Embedding messages call
    /// SerializedSize for the length prefix.
    /// </summary>
    private int _size = -1;

    private bool HasPlayerId_;
    private int playerId_ = 0;
    public bool HasPlayerId {
      get { return HasPlayerId_; }
    }
    /// <summary>
    /// These four properties all read and write PlayerId. Assigning any of them marks field 1
    /// present and clears the size cache; there is one stored value, not four.
    /// </summary>
    public int roleId { get { return PlayerId; } set { PlayerId = value; } }
    public int playerID { get { return PlayerId; } set { PlayerId = value; } }
    public int UID { get { return PlayerId; } set { PlayerId = value; } }
    public int personId { get { return PlayerId; } set { PlayerId = value; } }
    public int PlayerId {
      get { return playerId_; }
      set { SetPlayerId(value); }
    }

    public void SetPlayerId(int value) {
      HasPlayerId_ = true;
      _size = -1;
      playerId_ = value;
    }

    private bool HasAvatar_;
    private int avatar_ = 0;
    public bool HasAvatar {
      get { return HasAvatar_; }
    }
    /// <summary>
    /// Forwards to Avatar, field 2, through its setter.
    /// </summary>
    public int picture { get { return Avatar; } set { Avatar = value; } }
    public int Avatar {
      get { return avatar_; }
      set { SetAvatar(value); }
    }

    public void SetAvatar(int value) {
      HasAvatar_ = true;
      _size = -1;
      avatar_ = value;
    }

    private bool HasLevel_;
    private int level_ = 0;
    public bool HasLevel {
      get { return HasLevel_; }
    }
    /// <summary>
    /// Both forward to Level, field 3, so either one marks that field present.
    /// </summary>
    public int RoleLev { get { return Level; } set { Level = value; } }
    public int level { get { return Level; } set { Level = value; } }
    public int Level {
      get { return level_; }
      set { SetLevel(value); }
    }

    public void SetLevel(int value) {
      HasLevel_ = true;
      _size = -1;
      level_ = value;
    }

    private bool HasName_;
    private string name_ = global::System.String.Empty;
    public bool HasName {
      get { return HasName_; }
    }
    /// <summary>
    /// All three forward to Name, field 4. Assigning any of them makes the name present, even with
    /// an empty string.
    /// </summary>
    public string roleName { get { return Name; } set { Name = value; } }
    public string name { get { return Name; } set { Name = value; } }
    public string nickName { get { return Name; } set { Name = value; } }
    public string Name {
      get { return name_; }
      set { SetName(value); }
    }

    public void SetName(string value) {
      HasName_ = true;
      _size = -1;
      name_ = value;
    }

    private bool HasFightValue_;
    private int fightValue_ = 0;
    public bool HasFightValue {
      get { return HasFightValue_; }
    }
    public int FightValue {
      get { return fightValue_; }
      set { SetFightValue(value); }
    }

    public void SetFightValue(int value) {
      HasFightValue_ = true;
      _size = -1;
      fightValue_ = value;
    }

    private bool HasPlayerState_;
    private int playerState_ = 0;
    public bool HasPlayerState {
      get { return HasPlayerState_; }
    }
    /// <summary>
    /// Both forward to PlayerState, field 6, which is an int32 and not a bool. Any integer is
    /// stored and encoded as it is, and 0 is still sent once set.
    /// </summary>
    public int online { get { return PlayerState; } set { PlayerState = value; } }
    public int isOnline { get { return PlayerState; } set { PlayerState = value; } }
    public int PlayerState {
      get { return playerState_; }
      set { SetPlayerState(value); }
    }

    public void SetPlayerState(int value) {
      HasPlayerState_ = true;
      _size = -1;
      playerState_ = value;
    }

    private bool HasGangId_;
    private int gangId_ = 0;
    public bool HasGangId {
      get { return HasGangId_; }
    }
    public int GangId {
      get { return gangId_; }
      set { SetGangId(value); }
    }

    public void SetGangId(int value) {
      HasGangId_ = true;
      _size = -1;
      gangId_ = value;
    }

    /// <summary>
    /// Fields 8 to 10 keep their own presence flags, like the declared fields. Their property
    /// setters set the flag, store the value and clear _size together, so a later SerializedSize
    /// counts them.
    /// </summary>
    private bool hasVip_;
    private int vip_;
    /// <summary>Field 8, which the client reads and no other field of this message holds.</summary>
    public int vip { get { return vip_; } set { hasVip_ = true; vip_ = value; _size = -1; } }
    private bool hasCamp_;
    private int camp_;
    /// <summary>Field 9, which the client reads and no other field of this message holds.</summary>
    public int camp { get { return camp_; } set { hasCamp_ = true; camp_ = value; _size = -1; } }
    private bool hasPictureFrame_;
    private int pictureFrame_;
    /// <summary>Field 10, which the client reads and no other field of this message holds.</summary>
    public int pictureFrame { get { return pictureFrame_; } set { hasPictureFrame_ = true; pictureFrame_ = value; _size = -1; } }
    public override int SerializedSize() {
      int size = _size;
      if (size != -1) return size;

      size = 0;
      if (HasPlayerId) {
        // Example: PlayerId 7, Name "Al" and vip 2 give 2 + 4 + 2 = 8 bytes. GangId -1 would add
        // 11, a tag byte plus a ten-byte sign-extended varint. Fields never set add nothing.
        size += pb::CodedOutputStream.ComputeInt32Size(1, PlayerId);
      }
      if (HasAvatar) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, Avatar);
      }
      if (HasLevel) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Level);
      }
      if (HasName) {
        size += pb::CodedOutputStream.ComputeStringSize(4, Name);
      }
      if (HasFightValue) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, FightValue);
      }
      if (HasPlayerState) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, PlayerState);
      }
      if (HasGangId) {
        size += pb::CodedOutputStream.ComputeInt32Size(7, GangId);
      }
      if (hasVip_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, vip_);
      if (hasCamp_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(9, camp_);
      if (hasPictureFrame_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(10, pictureFrame_);
      _size = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      // Covers the same fields under the same presence checks as SerializedSize, so the bytes
      // written equal the size an embedding message prefixes.
      if (HasPlayerId) {
        output.WriteInt32(1, PlayerId);
      }
      if (HasAvatar) {
        output.WriteInt32(2, Avatar);
      }
      if (HasLevel) {
        output.WriteInt32(3, Level);
      }
      if (HasName) {
        output.WriteString(4, Name);
      }
      if (HasFightValue) {
        output.WriteInt32(5, FightValue);
      }
      if (HasPlayerState) {
        output.WriteInt32(6, PlayerState);
      }
      if (HasGangId) {
        output.WriteInt32(7, GangId);
      }
      if (hasVip_) output.WriteInt32(8, vip_);
      if (hasCamp_) output.WriteInt32(9, camp_);
      if (hasPictureFrame_) output.WriteInt32(10, pictureFrame_);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The cast target receives the decoded fields and is returned. The reset on the next line is
      // needed because cases 64, 72 and 80 write their slots without a setter; otherwise a size
      // cached before the merge would leave them out.
      FriendInfo builder = (FriendInfo) extensionRegistry;
      builder._size = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0x00: {
            return builder;
          }
          // Unknown fields are skipped whole.
          default: {
            input.SkipField(tag);
            break;
          }
          // A tag is the field number times 8 plus the wire type. Tags 8, 16, 24, 40, 48 and 56
          // are varint fields 1, 2, 3, 5, 6 and 7, and 34 is field 4 as a length-delimited string.
          case 8: {
            builder.PlayerId = input.ReadInt32();
            break;
          }
          case 16: {
            builder.Avatar = input.ReadInt32();
            break;
          }
          case 24: {
            builder.Level = input.ReadInt32();
            break;
          }
          case 34: {
            builder.Name = input.ReadString();
            break;
          }
          case 40: {
            builder.FightValue = input.ReadInt32();
            break;
          }
          case 48: {
            builder.PlayerState = input.ReadInt32();
            break;
          }
          case 56: {
            builder.GangId = input.ReadInt32();
            break;
          }
          // Tags 64, 72 and 80 are varint fields 8, 9 and 10. They set the presence flag by hand
          // so that WriteTo sends the values on again.
          case 64: { builder.hasVip_ = true; builder.vip_ = input.ReadInt32(); break; }
          case 72: { builder.hasCamp_ = true; builder.camp_ = input.ReadInt32(); break; }
          case 80: { builder.hasPictureFrame_ = true; builder.pictureFrame_ = input.ReadInt32(); break; }
        }
      }
    }
    /// <summary>
    /// No field is required, so any instance counts as initialized, including an empty one.
    /// MessageInfo and SCArenaPVP call this for an embedded FriendInfo that is present.
    /// </summary>
    public override bool IsInitialized() {
      return true;
    }
  }
}

#endregion Designer generated code
