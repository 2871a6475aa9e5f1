/*
 * Reply holding an optional integer RetCode (field 1) and a nested RewardHero message (field 2).
 * The lowercase properties result, hasHero and hero are read-only aliases for RetCode,
 * HasRewardHero and RewardHero. RewardHero starts as a new instance and is counted and written
 * whether or not it was set. MergeFrom replaces it with a freshly parsed one.
 */
namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class SCAddHeroRet : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        /// <summary>
        /// Read-only alias; assignments must go through RetCode or SetRetCode.
        /// </summary>
        public int result { get { return RetCode; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public const int RewardHeroFieldNumber = 2;
        private bool hasRewardHero;
        /// <summary>
        /// Never null by default, so SerializedSize and WriteTo can call into it without a presence
        /// check.
        /// </summary>
        private RewardHero rewardHero_ = new RewardHero();

        /// <summary>
        /// Mirrors HasRewardHero, which becomes true only through SetRewardHero or the RewardHero
        /// setter, parsing included.
        /// </summary>
        public bool hasHero { get { return HasRewardHero; } }
        public bool HasRewardHero {
            get { return hasRewardHero; }
        }

        public RewardHero hero { get { return RewardHero; } }
        public RewardHero RewardHero {
            get { return rewardHero_; }
            set { SetRewardHero(value); }
        }

        public void SetRewardHero(RewardHero value) {
            hasRewardHero = true;
            memoizedSerializedSize = -1;
            rewardHero_ = value;
        }

        /// <summary>
        /// -1 until computed. It covers RewardHero's size as well, and is reset only by the setters
        /// here, not by changes made inside the nested object.
        /// </summary>
        private int memoizedSerializedSize = -1;

        /// <summary>
        /// The cached size is kept until a field is set, which resets it.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            size = 0;
            if (HasRetCode) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            {
                // Field 2 is added without a HasRewardHero check. Example: a nested size of 10
                // adds 1 tag + 1 length + 10 = 12, and a nested size of 0 still adds 2.
                int messageEstimatedSize = RewardHero.SerializedSize();
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2)
                + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)messageEstimatedSize)
                + messageEstimatedSize;
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
            int size = this.SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            // Written unconditionally, in the same tag, length, body order that SerializedSize
            // counts.
            output.WriteTag(2, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)RewardHero.SerializedSize());
            RewardHero.WriteTo(output);
        }

        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            // extensionRegistry, cast to SCAddHeroRet, is the object filled and returned.
            SCAddHeroRet packet = (SCAddHeroRet)extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return packet;
                    }

                    case 8: {
                        packet.RetCode = input.ReadInt32();
                        break;
                    }
                    // Tag 18 is field 2, length-delimited. A new RewardHero is parsed and
                    // assigned, so a second occurrence replaces the first rather than merging.
                    case 18: {
                        RewardHero subBuilder = new global::com.elvitix.mo.message.RewardHero();
                        input.ReadMessage(subBuilder);
                        packet.RewardHero = subBuilder;
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// RetCode is not required. RewardHero is checked only after it has been set, so the
        /// default instance alone passes.
        /// </summary>
        public override bool IsInitialized() {
            if (hasRewardHero) {
                if (!RewardHero.IsInitialized()) {
                    return false;
                }
            }

            return true;
        }
    }
}
