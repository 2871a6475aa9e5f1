/*
 * Carries a return code, a nested LadderFloorInfo, a raw byte string and four integers as protocol
 * buffer fields 1 to 7. It also holds an integer field 8 stored directly in its own backing
 * fields. Each setter marks its has-flag and clears the cached size. SerializedSize and WriteTo
 * visit the fields in the same order, so the computed total matches the bytes written. Field 2 is
 * always sized and written, from the default LadderFloorInfo when none was set. MergeFrom clears
 * the cache first because field 8 is stored without a setter.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGetLadderInfo : PacketDistributed {

    public const int RETCODE_FIELD_NUMBER = 1;
    public const int CURFLOOR_FIELD_NUMBER = 2;
    public const int HEROSTATES_FIELD_NUMBER = 3;
    public const int TODAYRESET_FIELD_NUMBER = 4;
    public const int BESTRECORD_FLOOR_FIELD_NUMBER = 5;
    public const int BESTRECORD_TIME_FIELD_NUMBER = 6;
    public const int BEST_REWARD_FIELD_NUMBER = 7;
    private bool hasRetCode;
    private int retCode_ = 0;
    /// <summary>
    /// Affects only HasCurFloor, hasFloorInfo and IsInitialized; it does not decide whether field 2
    /// is written.
    /// </summary>
    public bool hasCurFloor;
    /// <summary>
    /// Starts as a new LadderFloorInfo, so CurFloor is not null until something assigns it.
    /// </summary>
    private global::com.elvitix.mo.message.LadderFloorInfo curFloor_ = new global::com.elvitix.mo.message.LadderFloorInfo();
    private bool hasHeroStates;
    private pb::ByteString heroStates_ = pb::ByteString.Empty;
    private bool hasTodayReset;
    private int todayReset_ = 0;
    private bool hasBestRecord_floor;
    private int bestRecord_floor_ = 0;
    private bool hasBestRecord_time;
    private int bestRecord_time_ = 0;
    private bool hasBest_reward;
    private int best_reward_ = 0;
    private int memoizedSerializedSize = -1;

    public bool HasRetCode {
      get { return hasRetCode; }
    }
    
    /// <summary>
    /// result reads and writes RetCode, so it also marks HasRetCode.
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
    
    /// <summary>
    /// hasFloorInfo and floorInfo are other names for HasCurFloor and CurFloor.
    /// </summary>
    public bool hasFloorInfo { get { return HasCurFloor; } }
    public bool HasCurFloor {
      get { return hasCurFloor; }
    }
    
    /// <summary>
    /// Reads Floor from CurFloor, which is the default instance until field 2 is set or read.
    /// </summary>
    public int curFloor { get { return CurFloor.Floor; } }
    public global::com.elvitix.mo.message.LadderFloorInfo floorInfo { get { return CurFloor; } set { CurFloor = value; } }
    public global::com.elvitix.mo.message.LadderFloorInfo CurFloor {
      get { return curFloor_; }
      set { SetCurFloor(value); }
    }

    public void SetCurFloor(global::com.elvitix.mo.message.LadderFloorInfo value) {
      hasCurFloor = true;
      memoizedSerializedSize = -1;
      curFloor_ = value;
    }

    /// <summary>
    /// hasHeroStat and heroStat are other names for HasHeroStates and HeroStates.
    /// </summary>
    public bool hasHeroStat { get { return HasHeroStates; } }
    public bool HasHeroStates {
      get { return hasHeroStates; }
    }
    
    public pb::ByteString heroStat { get { return HeroStates; } set { HeroStates = value; } }
    public pb::ByteString HeroStates {
      get { return heroStates_; }
      set { SetHeroStates(value); }
    }
    
    public void SetHeroStates(pb::ByteString value) {
      hasHeroStates = true;
      memoizedSerializedSize = -1;
      heroStates_ = value;
    }

    /// <summary>
    /// hasResetCount and resetCount read and write TodayReset through its flag and setter.
    /// </summary>
    public bool hasResetCount { get { return HasTodayReset; } }
    public bool HasTodayReset {
      get { return hasTodayReset; }
    }
    
    public int resetCount { get { return TodayReset; } set { TodayReset = value; } }
    public int TodayReset {
      get { return todayReset_; }
      set { SetTodayReset(value); }
    }

    public void SetTodayReset(int value) {
      hasTodayReset = true;
      memoizedSerializedSize = -1;
      todayReset_ = value;
    }
    
    /// <summary>
    /// hasRealFurthestFloor and realFurthestFloor read and write BestRecord_floor.
    /// </summary>
    public bool hasRealFurthestFloor { get { return HasBestRecord_floor; } }
    public bool HasBestRecord_floor {
      get { return hasBestRecord_floor; }
    }
    
    public int realFurthestFloor { get { return BestRecord_floor; } set { BestRecord_floor = value; } }
    public int BestRecord_floor {
      get { return bestRecord_floor_; }
      set { SetBestRecord_floor(value); }
    }

    public void SetBestRecord_floor(int value) {
      hasBestRecord_floor = true;
      memoizedSerializedSize = -1;
      bestRecord_floor_ = value;
    }
    
    public bool HasBestRecord_time {
      get { return hasBestRecord_time; }
    }
    
    public int BestRecord_time {
      get { return bestRecord_time_; }
      set { SetBestRecord_time(value); }
    }

    public void SetBestRecord_time(int value) {
      hasBestRecord_time = true;
      memoizedSerializedSize = -1;
      bestRecord_time_ = value;
    }
    
    public bool HasBest_reward {
      get { return hasBest_reward; }
    }
    
    public int Best_reward {
      get { return best_reward_; }
      set { SetBest_reward(value); }
    }

    public void SetBest_reward(int value) {
      hasBest_reward = true;
      memoizedSerializedSize = -1;
      best_reward_ = value;
    }

    /// <summary>
    /// Decides whether field 8 is sized and written, the way the has-flags of fields 1 and 3 to 7
    /// do for theirs.
    /// </summary>
    private bool hasCurFloorTime_;
    private int curFloorTime_;
    /// <summary>Field 8, which the client reads and no other field of this message holds.</summary>
    public int curFloorTime { get { return curFloorTime_; } set { hasCurFloorTime_ = true; curFloorTime_ = value; memoizedSerializedSize = -1; } }
    public bool hasCurFloorTime { get { return hasCurFloorTime_; } }
    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // Field 2 is counted without checking HasCurFloor, so an unset CurFloor still adds at least
      // a tag byte and a length byte.
      int messageSize = CurFloor.SerializedSize();
      size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      // HeroStates costs a tag, a varint length and its bytes, so 4 bytes give 1 + 1 + 4 = 6.
      if (HasHeroStates) {
        size += pb::CodedOutputStream.ComputeBytesSize(3, HeroStates);
      }
      if (HasTodayReset) {
        size += pb::CodedOutputStream.ComputeInt32Size(4, TodayReset);
      }
      if (HasBestRecord_floor) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, BestRecord_floor);
      }
      if (HasBestRecord_time) {
        size += pb::CodedOutputStream.ComputeInt32Size(6, BestRecord_time);
      }
      if (HasBest_reward) {
        size += pb::CodedOutputStream.ComputeInt32Size(7, Best_reward);
      }
      // Field 8 is a tag plus a varint. A curFloorTime of 300 needs two varint bytes, giving 1 + 2
      // = 3.
      if (hasCurFloorTime_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, curFloorTime_);
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Written unconditionally to match the size counted for field 2.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) CurFloor.SerializedSize());
      CurFloor.WriteTo(output);
      if (HasHeroStates) {
        output.WriteBytes(3, HeroStates);
      }
      if (HasTodayReset) {
        output.WriteInt32(4, TodayReset);
      }
      if (HasBestRecord_floor) {
        output.WriteInt32(5, BestRecord_floor);
      }
      if (HasBestRecord_time) {
        output.WriteInt32(6, BestRecord_time);
      }
      if (HasBest_reward) {
        output.WriteInt32(7, Best_reward);
      }
      // Field 8 goes last, keeping the ascending field-number order used by SerializedSize.
      if (hasCurFloorTime_) output.WriteInt32(8, curFloorTime_);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      SCGetLadderInfo builder = (SCGetLadderInfo) extensionRegistry;
      // Needed because case 64 stores curFloorTime_ directly without touching the cache. The
      // setters used by the other cases clear it themselves.
      builder.memoizedSerializedSize = -1;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return builder;
          }
          // Unknown tags have their payload skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            // Tag 8 is field 1 as a varint. A repeated field 1 overwrites, so the last value wins.
            builder.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18 replaces CurFloor with a newly read instance, so a second field 2 in the stream
          // replaces the first rather than merging into it.
          case 18: {
            global::com.elvitix.mo.message.LadderFloorInfo subBuilder = new global::com.elvitix.mo.message.LadderFloorInfo();
            input.ReadMessage(subBuilder);
            builder.CurFloor = subBuilder;
            break;
          }
          // Tag 26 is field 3, length-delimited, taken whole as bytes.
          case 26: {
            builder.HeroStates = input.ReadBytes();
            break;
          }
          // Tags 32, 40, 48 and 56 are fields 4 to 7 as varints, each stored through its setter.
          case 32: {
            builder.TodayReset = input.ReadInt32();
            break;
          }
          case 40: {
            builder.BestRecord_floor = input.ReadInt32();
            break;
          }
          case 48: {
            builder.BestRecord_time = input.ReadInt32();
            break;
          }
          case 56: {
            builder.Best_reward = input.ReadInt32();
            break;
          }
          // Tag 64 is field 8 as a varint (8 << 3 | 0). It sets the has-flag so the value is
          // written back out.
          case 64: { builder.hasCurFloorTime_ = true; builder.curFloorTime_ = input.ReadInt32(); break; }
        }
      }
    }

    public override bool IsInitialized() {
      // CurFloor is checked only when its flag is set, even though it is written in either case.
      if (HasCurFloor) {
        if (!CurFloor.IsInitialized()) return false;
      }
      return true;
    }
  }
  #endregion
  
}
