/*
 * Carries an int result code (field 1), an int grave identifier (field 2) and a RewardMsg
 * sub-message (field 3) in protocol buffer wire format. Each setter raises a presence flag and
 * resets the cached size. SerializedSize counts the two ints only when set, but always counts
 * field 3, since reward_ starts as an empty RewardMsg. WriteTo fills the cache and writes the
 * fields in order 1, 2, 3. MergeFrom decodes into a supplied packet through the same setters.
 * IsInitialized requires both ints.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
  #region Messages
  [global::System.Serializable]
  public class SCGetGraveReward :
      PacketDistributed {
    #region Constructors
    #endregion
    #region Fields
    public const int RetCodeFieldNumber = 1;
    private bool hasRetCode;
    private int retCode_;
 
    public const int GraveIDFieldNumber = 2;
    private bool hasGraveID;
    private int graveID_;
 
    public const int RewardFieldNumber = 3;
    private bool hasReward;
    /// <summary>
    /// Default empty instance returned by Reward until SetReward assigns another.
    /// </summary>
    private global::com.elvitix.mo.message.RewardMsg reward_ = new global::com.elvitix.mo.message.RewardMsg();
 
    #endregion
    #region Properties
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Read-only alias of RetCode.
    /// </summary>
    public int err_code { get { return RetCode; } }
    /// <summary>
    /// Read-write alias of RetCode; assigning also marks the code present.
    /// </summary>
    public int ret { get { return RetCode; } set { RetCode = value; } }
    public int RetCode {
      get { return retCode_; }
      set {
        SetRetCode(value);
      }
    }
    public void SetRetCode(int value) {
      hasRetCode = true;
      SerializedSizeCache = -1;
      retCode_ = value;
    }
 
    public bool HasGraveID {
      get { return hasGraveID; }
    }
    /// <summary>
    /// Read-write alias of GraveID.
    /// </summary>
    public int uid { get { return GraveID; } set { GraveID = value; } }
    public int GraveID {
      get { return graveID_; }
      set {
        SetGraveID(value);
      }
    }
    /// <summary>
    /// Like the other setters, raises the flag and clears the cache on every call.
    /// </summary>
    public void SetGraveID(int value) {
      hasGraveID = true;
      SerializedSizeCache = -1;
      graveID_ = value;
    }
 
    public bool HasReward {
      get { return hasReward; }
    }
    /// <summary>
    /// Read-only alias of Reward.
    /// </summary>
    public global::com.elvitix.mo.message.RewardMsg rewards { get { return Reward; } }
    public global::com.elvitix.mo.message.RewardMsg Reward {
      get { return reward_; }
      set {
        SetReward(value);
      }
    }
    /// <summary>
    /// Stores the given reference rather than copying into the existing instance.
    /// </summary>
    public void SetReward(global::com.elvitix.mo.message.RewardMsg value) {
      hasReward = true;
      SerializedSizeCache = -1;
      reward_ = value;
    }
 
    #endregion
    #region Methods
    /// <summary>
    /// Cached wire size, -1 when not yet computed; all three setters reset it.
    /// </summary>
    int SerializedSizeCache = -1;
    public override int SerializedSize() {
      int size = SerializedSizeCache;
			if (size != -1) {
        return size;
      }

      size = 0;
      if (HasRetCode) {
        size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      // A grave ID of 7 adds 2 bytes: the tag for field 2 (2 << 3 | 0 = 16) and one varint byte.
      if (HasGraveID) {
        size += pb::CodedOutputStream.ComputeInt32Size(2, GraveID);
      }
      // No presence check: field 3's tag, length prefix and body are always counted, even for the
      // default empty reward.
      size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) Reward.SerializedSize()) + Reward.SerializedSize();
      SerializedSizeCache = size;
      return size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      // Fills the size cache before writing.
      int size = this.SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasGraveID) {
        output.WriteInt32(2, GraveID);
      }
      // Always emitted, in line with SerializedSize.
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint) Reward.SerializedSize());
      Reward.WriteTo(output);
    }
 
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed packet) {
      // The packet must be an SCGetGraveReward; values are stored into it.
      SCGetGraveReward ret = (SCGetGraveReward) packet;
      global::com.elvitix.mo.message.RewardMsg subBuilder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return ret;
          }
          // Tag 8: field 1 as a varint.
          case 8: {
            ret.RetCode = input.ReadInt32();
            break;
          }
          // Tag 16: field 2 as a varint (2 << 3 | 0); the last value wins.
          case 16: {
            ret.GraveID = input.ReadInt32();
            break;
          }
          // Tag 26: field 3, length-delimited (3 << 3 | 2); replaces any earlier reward.
          case 26: {
            subBuilder = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(subBuilder);
            ret.Reward = subBuilder;
            break;
          }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      // Both ints must have been set; the reward is checked only when set explicitly.
      if (!HasRetCode) return false;
      if (!HasGraveID) return false;
      if (HasReward) {
        if (!Reward.IsInitialized()) {
          return false;
        }
      }
      return true;
    }
    #region MessageStreaming

    #endregion
    #endregion
  }
  #endregion
  
}
