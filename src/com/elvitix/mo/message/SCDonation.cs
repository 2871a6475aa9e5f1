/*
 * Encodes and decodes a reply with an int32 RetCode (field 1), a RewardMsg (field 2) and an int32
 * donationID (field 3) in the protocol buffer wire format. Assignments go through Set methods that
 * flag presence and clear the cached size. SerializedSize and WriteTo include RetCode and
 * donationID only when flagged, but always include the Reward message. MergeFrom fills a supplied
 * instance, and IsInitialized requires RetCode.
 */
using com;
using com.elvitix;
using com.elvitix.mo;
using com.elvitix.mo.message;
using pbc = global::Google.ProtocolBuffers.Collections;
using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace com.elvitix.mo.message {
  [global::System.Serializable]
  public class SCDonation : PacketDistributed {
    #region Constructors
    public SCDonation() { }
    #endregion
    #region Properties
    public bool HasRetCode {
      get { return hasRetCode; }
    }
    /// <summary>
    /// Alias for RetCode that also sets presence through SetRetCode.
    /// </summary>
    public int err_code { get { return RetCode; } set { RetCode = value; } }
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
    /// Read-only alias for Reward; a reward must be assigned through Reward or SetReward.
    /// </summary>
    public com.elvitix.mo.message.RewardMsg amount { get { return Reward; } }
    public bool HasReward {
      get { return hasReward; }
    }
    public com.elvitix.mo.message.RewardMsg Reward {
      get { return reward_; }
      set { SetReward(value); }
    }
    public void SetReward(com.elvitix.mo.message.RewardMsg value) {
      hasReward = true;
      memoizedSerializedSize = -1;
      reward_ = value;
    }

    public bool HasDonationID {
      get { return hasDonationID; }
    }
    /// <summary>
    /// Alias for donationID; writes go through SetDonationID.
    /// </summary>
    public int type { get { return donationID; } set { donationID = value; } }
    public int donationID {
      get { return donationID_; }
      set { SetDonationID(value); }
    }
    public void SetDonationID(int value) {
      hasDonationID = true;
      memoizedSerializedSize = -1;
      donationID_ = value;
    }

    #endregion
    #region Methods
    public override int SerializedSize() {
      int serialized_size = memoizedSerializedSize;
      if (serialized_size != -1) return serialized_size;

      serialized_size = 0;
      if (hasRetCode) {
        serialized_size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // Counted even when hasReward is false, because reward_ starts as a new RewardMsg. A
        // 10-byte reward adds 1 + 1 + 10 = 12 bytes.
        int serialized_size_reward = reward_.SerializedSize();
        serialized_size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) serialized_size_reward) + serialized_size_reward;
      }
      if (HasDonationID) {
        serialized_size += pb::CodedOutputStream.ComputeInt32Size(3, donationID);
      }
      memoizedSerializedSize = serialized_size;
      return serialized_size;
    }
    public override void WriteTo(pb::CodedOutputStream output) {
      int dummy = SerializedSize();
      if (hasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      // Always emitted, so a reader sees field 2 even when no reward was assigned.
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)reward_.SerializedSize());
      reward_.WriteTo(output);
      if (HasDonationID) {
        output.WriteInt32(3, donationID);
      }
    }
    public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed builder) {
      com.elvitix.mo.message.SCDonation result = (com.elvitix.mo.message.SCDonation) builder;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
            return result;
          }
          default: {
            input.SkipField(tag);
            break;
          }
          case 8: {
            result.RetCode = input.ReadInt32();
            break;
          }
          case 18: {
            global::com.elvitix.mo.message.RewardMsg subBuilder = new global::com.elvitix.mo.message.RewardMsg();
            input.ReadMessage(subBuilder);
            // Replaces reward_ outright, so a second field 2 in the input overwrites the first.
            result.Reward = subBuilder;
            break;
          }
          // 24 is field 3 with varint wire type: (3 << 3) | 0.
          case 24: {
            result.donationID = input.ReadInt32();
            break;
          }
        }
      }
    }
    public override bool IsInitialized() {
      // RetCode is the one required field. An instance that never had RetCode set fails this
      // check, even though RetCode reads as 0.
      if (!hasRetCode) return false;
      if (hasReward) {
        if (!Reward.IsInitialized()) return false;
      }
      return true;
    }
    #endregion
    #region Fields
    public const int RETCODE_FIELD_NUMBER = 1;
    private bool hasRetCode;
    private int retCode_;
    public const int REWARD_FIELD_NUMBER = 2;
    private bool hasReward;
    private com.elvitix.mo.message.RewardMsg reward_ = new com.elvitix.mo.message.RewardMsg();
    public const int DONATIONID_FIELD_NUMBER = 3;
    private bool hasDonationID;
    private int donationID_;
    private int memoizedSerializedSize = -1;
    #endregion

  }
  
}
