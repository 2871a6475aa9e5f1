/*
 * Carries a return code, a nested RewardMsg, a repeated list of SDataStruct and a nested
 * LadderFloorInfo as protocol buffer fields 1 to 4. Setters and AddSDatas mark presence and clear
 * the cached size. SerializedSize sums the fields and caches the total, and WriteTo emits them in
 * the same order. Fields 2 and 4 are sized and written on every call, from the default instances
 * created with the message when they were never set. IsInitialized checks those two only when
 * their has-flags are set, and MergeFrom fills the message passed to it until the stream ends.
 */
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGetLadderReward : PacketDistributed {

    public const int RETCODE_FIELD_NUMBER = 1;
    public const int REWARD_FIELD_NUMBER = 2;
    public const int SDATAS_FIELD_NUMBER = 3;
    public const int CURFLOOR_FIELD_NUMBER = 4;
    private bool hasRetCode;
    private int retCode_ = 0;
    private bool hasReward;
    /// <summary>
    /// Starts as a new RewardMsg, so Reward is not null until something assigns it, and field 2 can
    /// always be serialized.
    /// </summary>
    private global::com.elvitix.mo.message.RewardMsg reward_ = new global::com.elvitix.mo.message.RewardMsg();
    private pbc::PopsicleList<global::com.elvitix.mo.message.SDataStruct> sDatas_ = new pbc::PopsicleList<global::com.elvitix.mo.message.SDataStruct>();
    private bool hasCurFloor;
    private global::com.elvitix.mo.message.LadderFloorInfo curFloor_ = new global::com.elvitix.mo.message.LadderFloorInfo();
    /// <summary>
    /// Each Set and Add call clears the cache.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public bool HasRetCode {
      get { return hasRetCode; }
    }
    
    /// <summary>
    /// result reads and writes RetCode, so setting it marks HasRetCode.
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
    /// hasItems and items are other names for HasReward and Reward.
    /// </summary>
    public bool hasItems { get { return HasReward; } }
    public bool HasReward {
      get { return hasReward; }
    }
    
    public global::com.elvitix.mo.message.RewardMsg items { get { return Reward; } set { Reward = value; } }
    public global::com.elvitix.mo.message.RewardMsg Reward {
      get { return reward_; }
      set { SetReward(value); }
    }

    public void SetReward(global::com.elvitix.mo.message.RewardMsg value) {
      hasReward = true;
      memoizedSerializedSize = -1;
      reward_ = value;
    }

    /// <summary>
    /// taskDatas returns the same read-only list as SDatasList, so additions must go through
    /// AddSDatas.
    /// </summary>
    public scg::IList<global::com.elvitix.mo.message.SDataStruct> taskDatas { get { return SDatasList; } }
    public scg::IList<global::com.elvitix.mo.message.SDataStruct> SDatasList {
      get { return pbc::Lists.AsReadOnly(sDatas_); }
    }
    public int SDatasCount {
      get { return sDatas_.Count; }
    }
    public global::com.elvitix.mo.message.SDataStruct GetSDatas(int index) {
      return sDatas_[index];
    }
    /// <summary>
    /// Duplicates are kept, and each element is written as its own field-3 entry.
    /// </summary>
    public void AddSDatas(global::com.elvitix.mo.message.SDataStruct value) {
      sDatas_.Add(value);
      memoizedSerializedSize = -1;
    }

    /// <summary>
    /// hasFloorInfo and floorInfo are other names for HasCurFloor and CurFloor.
    /// </summary>
    public bool hasFloorInfo { get { return HasCurFloor; } }
    public bool HasCurFloor {
      get { return hasCurFloor; }
    }
    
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

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;
      
      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // The braces scope messageSize so the loop and the field-4 block can reuse the name. Field
        // 2 is counted whether or not HasReward is set.
        int messageSize = Reward.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        // A 6-byte SDataStruct adds 1 + 1 + 6 = 8, and an empty list adds nothing.
        int messageSize = element.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      {
        // Field 4 is counted without checking HasCurFloor, matching the unconditional write below.
        int messageSize = CurFloor.SerializedSize();
        size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
      }
      memoizedSerializedSize = size;
      return size;
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Written unconditionally so the bytes match the total from SerializedSize.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Reward.SerializedSize());
      Reward.WriteTo(output);
      foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
        output.WriteRawVarint32((uint) element.SerializedSize());
        element.WriteTo(output);
      }
      // Field 4 goes last, after every field-3 element, keeping ascending field order.
      output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) CurFloor.SerializedSize());
      CurFloor.WriteTo(output);
    }

    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
      // The passed message is cast to SCGetLadderReward, which throws InvalidCastException for any
      // other type, filled in place and returned at tag 0.
      SCGetLadderReward builder = (SCGetLadderReward) extensionRegistry;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return builder;
          }
          // Unknown tags have their value skipped.
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            builder.RetCode = input.ReadInt32();
            break;
          }
          // Tag 18 is field 2, length-delimited. A second occurrence replaces Reward rather than
          // merging into it.
          case 18: {
            global::com.elvitix.mo.message.RewardMsg subBuilder = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(subBuilder);
            builder.Reward = subBuilder;
            break;
          }
          // Tag 26 is field 3. Each occurrence appends to the list, keeping existing elements.
          case 26: {
            global::com.elvitix.mo.message.SDataStruct subBuilder = new global::com.elvitix.mo.message.SDataStruct();
            input.ReadMessage(subBuilder);
            builder.AddSDatas(subBuilder);
            break;
          }
          // Tag 34 is field 4. Like field 2, a later occurrence replaces CurFloor.
          case 34: {
            global::com.elvitix.mo.message.LadderFloorInfo subBuilder = new global::com.elvitix.mo.message.LadderFloorInfo();
            input.ReadMessage(subBuilder);
            builder.CurFloor = subBuilder;
            break;
          }
        }
      }
    }

    public override bool IsInitialized() {
      // Reward and CurFloor are checked only when set, while every list element is checked. With
      // nothing set and an empty list, the result is true.
      if (HasReward) {
        if (!Reward.IsInitialized()) return false;
      }
      foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList) {
        if (!element.IsInitialized()) return false;
      }
      if (HasCurFloor) {
        if (!CurFloor.IsInitialized()) return false;
      }
      return true;
    }
  }
  #endregion
  
}
