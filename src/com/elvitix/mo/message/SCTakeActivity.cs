/*
 * Carries an optional int32 code, an optional int32 ActID and a RewardMsg sub-message. The two
 * ints are written only when set. The reward starts as a fresh instance and is always written as
 * tag 26, a length and its body. HasRewards and Rewards are second names for HasReward and Reward.
 * Rewards has no setter, so an assignment must go through Reward or SetReward.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class SCTakeActivity : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    public const int ActIDFieldNumber = 2;
    public const int RewardFieldNumber = 3;
    private bool hasRetCode;
    private int retCode_;
    private bool hasActID;
    private int actID_;
    private bool hasReward;
    private RewardMsg reward_ = new RewardMsg();
    private int memoizedSerializedSize = -1;

    public SCTakeActivity() {
    }

    public bool HasRetCode {
      get { return hasRetCode; }
    }

    public int RetCode {
      get { return retCode_; }
      set { SetRetCode(value); }
    }

    public void SetRetCode(int value) {
      hasRetCode = true;
      memoizedSerializedSize = -1;
      retCode_ = value;
    }

    public bool HasActID {
      get { return hasActID; }
    }

    public int ActID {
      get { return actID_; }
      set { SetActID(value); }
    }

    public void SetActID(int value) {
      hasActID = true;
      memoizedSerializedSize = -1;
      actID_ = value;
    }

    public bool HasRewards { get { return HasReward; } }
    public bool HasReward {
      get { return hasReward; }
    }

    public RewardMsg Rewards { get { return Reward; } }
    public RewardMsg Reward {
      get { return reward_; }
      set { SetReward(value); }
    }

    public void SetReward(RewardMsg value) {
      hasReward = true;
      memoizedSerializedSize = -1;
      reward_ = value;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      if (HasActID) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, ActID);
      }
      {
        // The reward is counted whether or not HasReward is set. The total is cached here, so
        // edits made inside Reward after this call are not reflected until SetReward runs again.
        int subMessageSize = Reward.SerializedSize();
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)subMessageSize) + subMessageSize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      if (HasActID) {
        output.WriteInt32(2, ActID);
      }
      // The length written here comes from SerializedSize and must equal what Reward.WriteTo
      // emits, or a reader will misframe anything after it.
      output.WriteTag(3, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
      output.WriteRawVarint32((uint)Reward.SerializedSize());
      Reward.WriteTo(output);
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed message)
    {
      SCTakeActivity result = (SCTakeActivity)message;
      while (true) {
        uint tag = input.ReadTag();
        switch (tag) {
          case 0: {
              return result;
            }
          case 8: {
              result.RetCode = input.ReadInt32();
              break;
            }
          case 16: {
              result.ActID = input.ReadInt32();
              break;
            }
          // Tag 26 is field 3 as length-delimited, while 8 and 16 are fields 1 and 2 as varints. A
          // repeated reward tag replaces the earlier reward instead of merging into it.
          case 26: {
              RewardMsg subBuilder = new RewardMsg();
              input.ReadMessage(subBuilder);
              result.Reward = subBuilder;
              break;
            }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    public override bool IsInitialized() {
      // Only a present reward is checked, so a default reward left in place passes even though
      // WriteTo writes it.
      if (HasReward) {
        if (!Reward.IsInitialized()) return false;
      }
      return true;
    }
  }
}
