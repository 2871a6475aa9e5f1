/*
 * Carries an optional int32 code and a RewardMsg sub-message. The code is written only when set.
 * The reward starts as a fresh RewardMsg, so it is counted and written as a length-prefixed body
 * even when HasSignReward is false. result, hasReward and reward are second names for RetCode,
 * HasSignReward and SignReward.
 */
namespace com.elvitix.mo.message {

  [global::System.Serializable]
  public class SCSignIn : PacketDistributed {
    public const int RetCodeFieldNumber = 1;
    public const int SignRewardFieldNumber = 2;
    private bool hasRetCode;
    private int retCode_;
    private bool hasSignReward;
    private RewardMsg signReward_ = new RewardMsg();
    private int memoizedSerializedSize = -1;

    public SCSignIn() {
    }

    public bool HasRetCode {
      get { return hasRetCode; }
    }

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

    public bool hasReward { get { return HasSignReward; } }
    public bool HasSignReward {
      get { return hasSignReward; }
    }

    public RewardMsg reward { get { return SignReward; } set { SignReward = value; } }
    public RewardMsg SignReward {
      get { return signReward_; }
      set { SetSignReward(value); }
    }

    public void SetSignReward(RewardMsg value) {
      hasSignReward = true;
      memoizedSerializedSize = -1;
      signReward_ = value;
    }

    public override int SerializedSize() {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (HasRetCode) {
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
      }
      {
        // The reward adds a tag byte and a length varint around its body, which comes to 2 bytes
        // when the body is empty. The total is cached here, so changes made inside the reward
        // afterwards are not seen until SetSignReward runs.
        int subMessageSize = SignReward.SerializedSize();
        size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)subMessageSize) + subMessageSize;
      }
      memoizedSerializedSize = size;
      return size;
    }
    public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
      int size = SerializedSize();
      if (HasRetCode) {
        output.WriteInt32(1, RetCode);
      }
      output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
      // The length written here comes from SerializedSize and must match what SignReward.WriteTo
      // emits, or anything after it is misframed.
      output.WriteRawVarint32((uint)SignReward.SerializedSize());
      SignReward.WriteTo(output);
    }

    public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed message)
    {
      SCSignIn result = (SCSignIn)message;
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
          // Tag 18 is field 2, length-delimited. The body is read into a new RewardMsg, which then
          // replaces the old one rather than being merged into it.
          case 18: {
              RewardMsg subBuilder = new RewardMsg();
              input.ReadMessage(subBuilder);
              result.SignReward = subBuilder;
              break;
            }
          default: { input.SkipField(tag); break; }
        }
      }
    }

    /// <summary>
    /// Checks only a reward that is present, so a default one left in place passes.
    /// </summary>
    public override bool IsInitialized() {
      if (HasSignReward) {
        if (!SignReward.IsInitialized()) return false;
      }
      return true;
    }
  }
}
