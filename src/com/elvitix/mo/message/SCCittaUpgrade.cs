/*
 * Holds a reply with an optional int result code and a RewardMsg, and encodes or decodes them in
 * protocol buffer format. The result code is written only when it has been set. The reward is
 * always written as length-delimited field 2, as an empty message if it was never set. MergeFrom
 * fills the object through the same setters.
 */
namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public class SCCittaUpgrade : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        /// <summary>
        /// Public, so code outside the class can change the presence flag without going through
        /// SetReward. The flag affects only HasReward and IsInitialized, not encoding.
        /// </summary>
        public bool hasReward;
        /// <summary>
        /// Starts as an empty message so that SerializedSize and WriteTo have something to encode
        /// before SetReward runs.
        /// </summary>
        private RewardMsg reward_ = new RewardMsg();
        public const int RewardFieldNumber = 2;
        /// <summary>
        /// Cached encoded size, -1 until first computed; reset by setters.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public SCCittaUpgrade() {
        }

        public bool HasRetCode {
            get { return this.hasRetCode; }
        }

        /// <summary>
        /// Alias for RetCode.
        /// </summary>
        public int Result { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public bool HasReward {
            get { return this.hasReward; }
        }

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
            {
                // Counted regardless of HasReward; an empty reward still costs 2 bytes, a tag plus
                // a zero length.
                int msgSize = Reward.SerializedSize();
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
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
            output.WriteRawVarint32((uint) Reward.SerializedSize());
            Reward.WriteTo(output);
        }

        public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            SCCittaUpgrade thisRef = (SCCittaUpgrade) extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                case 0: {
                    return thisRef;
                }
                default: {
                    input.SkipField(tag);
                    break;
                }
                case 8: {
                    thisRef.RetCode = input.ReadInt32();
                    break;
                }
                case 18: {
                    // Each field 2 read builds a new RewardMsg and replaces the one held, so only
                    // the last occurrence survives.
                    RewardMsg subMessage = new RewardMsg();
                    input.ReadMessage(subMessage);
                    thisRef.Reward = subMessage;
                    break;
                }
                }
            }
        }

        public override bool IsInitialized() {
            // The reward is validated only when HasReward is set.
            if (HasReward && !Reward.IsInitialized()) {
                return false;
            }
            return true;
        }
    }
}
