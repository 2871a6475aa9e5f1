/*
 * Holds a result code, one nested reward message and a list of mission entries, and converts them
 * to and from the protocol buffer wire format as fields 1, 2 and 3. The reward and each mission
 * entry are written as length-prefixed sub-messages whose sizes come from their own
 * SerializedSize. Size computation and writing therefore walk the same fields in the same order.
 * Setters and AddMissionInfo clear the cached size, MergeFrom reads into a given instance, and
 * IsInitialized defers to the nested messages.
 */
namespace com.elvitix.mo.message {
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  #region Netline
    [global::System.Serializable]
    public class SCDispatchReward : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        public const int RewardFieldNumber = 2;
        public const int MissionInfoFieldNumber = 3;

        private bool hasRetCode;
        private int retCode_ = 0;

        private bool hasReward;
        /// <summary>
        /// Starts as a fresh RewardMsg rather than null, so the reward field is sized and written
        /// even while HasReward is false.
        /// </summary>
        private RewardMsg reward_ = new RewardMsg ();

        private Google.ProtocolBuffers.Collections.PopsicleList<DispatchMissionInfo> missionInfo_ = new Google.ProtocolBuffers.Collections.PopsicleList<DispatchMissionInfo> ();

        private int memoizedSerializedSize = -1;

        public SCDispatchReward() {
            }

        public bool HasRetCode {
            get {return hasRetCode;}
        }

        /// <summary>
        /// Same value as RetCode; assigning through it also sets hasRetCode.
        /// </summary>
        public int op { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get {return retCode_;}
            set {SetRetCode(value);}
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        /// <summary>
        /// Only reflects whether a reward was assigned. Reward itself is non-null on a new
        /// instance.
        /// </summary>
        public bool isReward { get { return HasReward; } }
        public bool HasReward {
            get {return hasReward;}
        }

        public RewardMsg Reward {
            get {return reward_;}
            set {SetReward(value);}
        }

        /// <summary>
        /// The value must not be null, because SerializedSize and WriteTo call into Reward without
        /// checking HasReward.
        /// </summary>
        public void SetReward(RewardMsg value) {
            hasReward = true;
            memoizedSerializedSize = -1;
            reward_ = value;
        }

        public System.Collections.Generic.IList<DispatchMissionInfo> dataList { get { return MissionInfoList; } }
        public System.Collections.Generic.IList<DispatchMissionInfo> MissionInfoList {
            get {return Google.ProtocolBuffers.Collections.Lists.AsReadOnly(missionInfo_);}
        }

        public int MissionInfoCount {
            get {return missionInfo_.Count;}
        }

        public DispatchMissionInfo GetMissionInfo(int index) {
            return missionInfo_[index];
        }

        public void AddMissionInfo(DispatchMissionInfo value) {
            missionInfo_.Add(value);
            memoizedSerializedSize = -1;
        }

        public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) {
                    return size;
                }

                size = 0;
                if (HasRetCode) {
                    size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
                    }
                int rewardSize = Reward.SerializedSize();
                // The nested message costs its tag, its length as a varint, then its body. A
                // 200-byte reward adds 1 + 2 + 200 = 203 bytes.
                size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) rewardSize) + rewardSize;
                foreach (DispatchMissionInfo element in MissionInfoList) {
                    int elementSize = element.SerializedSize();
                    // Each mission entry uses the same layout, summed in list order; an empty list
                    // adds nothing.
                    size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) elementSize) + elementSize;
                }
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            // Written unconditionally, matching the size counted in SerializedSize. The length
            // written here must equal the byte count that Reward.WriteTo then emits.
            output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) Reward.SerializedSize());
            Reward.WriteTo(output);
            foreach (DispatchMissionInfo element in MissionInfoList) {
                output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _res)
        {
            SCDispatchReward res = (SCDispatchReward) _res;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0:
                        {
                            return res;
                        }
                    default:
                        {
                            input.SkipField(tag);
                            break;
                        }
                    case 8: {
                        res.RetCode = input.ReadInt32 ();
                        break;
                    }
                    case 18: {
                        // A fresh message is built for each occurrence, so a second tag-18 entry
                        // replaces the earlier reward instead of merging into it.
                        RewardMsg subBuilder = new RewardMsg ();
                        input.ReadMessage (subBuilder);
                        res.Reward = subBuilder;
                        break;
                    }
                    case 26: {
                        DispatchMissionInfo subBuilder = new DispatchMissionInfo ();
                        input.ReadMessage (subBuilder);
                        // Mission entries accumulate, appended after any already present in res.
                        res.AddMissionInfo (subBuilder);
                        break;
                    }
                }
            }
        }

        public override bool IsInitialized() {
                // An unassigned reward is not checked here, though WriteTo still emits it.
                if (HasReward) {
                    if (!Reward.IsInitialized()) {
                        return false;
                    }
                }
                foreach (DispatchMissionInfo element in MissionInfoList) {
                    if (!element.IsInitialized()) {
                        return false;
                    }
                }
                return true;
         }
    }
    #endregion
}
