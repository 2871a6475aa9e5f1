/*
 * Holds a reply with an int result code, a RewardMsg and a list of SDataStruct entries, encoded as
 * protocol buffer fields 1, 2 and repeated field 3. SerializedSize and WriteTo include the code
 * only when it is set, always include the reward, and include one record per list entry. MergeFrom
 * reads tags until end of input, using the same setters and AddSDatas. IsInitialized treats the
 * result code as required and returns false until one is set.
 */
namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public class SCGetDownloadReward : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        private bool hasReward;
        private RewardMsg reward_ = new RewardMsg();
        public const int RewardFieldNumber = 2;
        private Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> sDatas_ = new Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct>();
        /// <summary>
        /// Cached encoded size, -1 until first computed; setters and AddSDatas reset it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public const int SDatasFieldNumber = 3;
        public SCGetDownloadReward() {
        }

        public bool HasRetCode {
            get { return this.hasRetCode; }
        }

        /// <summary>
        /// Error is an alias for RetCode.
        /// </summary>
        public int Error { get { return RetCode; } set { RetCode = value; } }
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
        /// bIsReceive reports HasReward. That flag becomes true only after SetReward, or the
        /// receiveReward or Reward setter, runs, which includes MergeFrom reading field 2.
        /// </summary>
        public bool bIsReceive { get { return HasReward; } }
        public bool HasReward {
            get { return this.hasReward; }
        }

        public RewardMsg receiveReward { get { return Reward; } set { Reward = value; } }
        public RewardMsg Reward {
            get { return reward_; }
            set { SetReward(value); }
        }

        public void SetReward(RewardMsg value) {
            hasReward = true;
            memoizedSerializedSize = -1;
            reward_ = value;
        }

        public System.Collections.Generic.IList<SDataStruct> taskItem { get { return SDatasList; } }
        /// <summary>
        /// Read-only view, also returned by taskItem. Append through AddSDatas so that the cached
        /// size is reset.
        /// </summary>
        public System.Collections.Generic.IList<SDataStruct> SDatasList {
            get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly<SDataStruct>(this.sDatas_); }
        }

        public int SDatasCount {
            get { return sDatas_.Count; }
        }

        public SDataStruct GetSDatas(int index) {
            return sDatas_[index];
        }

        public void AddSDatas(SDataStruct value) {
            sDatas_.Add(value);
            memoizedSerializedSize = -1;
        }

        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasRetCode) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            {
                // The reward is counted even when HasReward is false, since reward_ always holds a
                // message.
                int msgSize = Reward.SerializedSize();
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            foreach (SDataStruct element in SDatasList) {
                int msgSize = element.SerializedSize();
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            // Field 2 is written unconditionally, which matches the size sum.
            output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) Reward.SerializedSize());
            Reward.WriteTo(output);
            foreach (SDataStruct element in SDatasList) {
                output.WriteTag(3, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            SCGetDownloadReward thisRef = (SCGetDownloadReward) extensionRegistry;
            while (true) {
                // Tag 8 is field 1 as a varint, and 18 and 26 are fields 2 and 3 as
                // length-delimited data; 0 marks end of input.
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
                    // A new RewardMsg replaces the one held and sets HasReward.
                    RewardMsg subMessage = new RewardMsg();
                    input.ReadMessage(subMessage);
                    thisRef.Reward = subMessage;
                    break;
                }
                case 26: {
                    // Each SDataStruct record is appended after the existing entries.
                    SDataStruct subMessage = new SDataStruct();
                    input.ReadMessage(subMessage);
                    thisRef.AddSDatas(subMessage);
                    break;
                }
                }
            }
        }

        public override bool IsInitialized() {
            // A reply without a result code fails this check even if everything else is complete.
            // After that, the reward is checked only if present, and then each entry is checked.
            if (!hasRetCode) {
                return false;
            }
            if (HasReward && !Reward.IsInitialized()) {
                return false;
            }
            foreach (SDataStruct element in SDatasList) {
                if (!element.IsInitialized()) {
                    return false;
                }
            }
            return true;
        }
    }
}
