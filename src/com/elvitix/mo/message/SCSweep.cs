/*
 * Holds a result code, a count, a nested reward and a nested copy record as protocol buffer fields
 * 1 to 4. The two integers are optional and written only when their flags are set. The reward and
 * copy record start as empty instances and are always sized and written as length-prefixed
 * sub-messages. Setters and the aliases over them raise the flags and clear the cached size;
 * MergeFrom fills a given instance from tags 8, 16, 26 and 34, and IsInitialized checks each
 * nested message that was assigned.
 */
namespace com.elvitix.mo.message {
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  #region Netline
    [global::System.Serializable]
    public class SCSweep : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        public const int TimesFieldNumber = 2;
        public const int RewardFieldNumber = 3;
        public const int RandCopyFieldNumber = 4;

        private bool hasRetCode;
        private int retCode_ = 0;

        private bool hasTimes;
        private int times_ = 0;

        /// <summary>
        /// Starts non-null so field 3 can be sized and written without checking hasReward; the same
        /// holds for randCopy_ and field 4.
        /// </summary>
        private bool hasReward;
        private RewardMsg reward_ = new RewardMsg ();

        private bool hasRandCopy;
        private RandCopyInfo randCopy_ = new RandCopyInfo ();

        private int memoizedSerializedSize = -1;

        public SCSweep() {
            }

        public bool HasRetCode {
            get {return hasRetCode;}
        }

        /// <summary>
        /// This alias and the others (sweepCount, reward and openInfo) go through the matching
        /// setters, so they also raise the presence flags.
        /// </summary>
        public int result { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get {return retCode_;}
            set {SetRetCode(value);}
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public bool HasTimes {
            get {return hasTimes;}
        }

        public int sweepCount { get { return Times; } set { Times = value; } }
        public int Times {
            get {return times_;}
            set {SetTimes(value);}
        }

        public void SetTimes(int value) {
            hasTimes = true;
            memoizedSerializedSize = -1;
            times_ = value;
        }

        public bool HasReward {
            get {return hasReward;}
        }

        public RewardMsg reward { get { return Reward; } set { Reward = value; } }
        public RewardMsg Reward {
            get {return reward_;}
            set {SetReward(value);}
        }

        /// <summary>
        /// The value must not be null, because SerializedSize and WriteTo use Reward
        /// unconditionally. The same applies to SetRandCopy.
        /// </summary>
        public void SetReward(RewardMsg value) {
            hasReward = true;
            memoizedSerializedSize = -1;
            reward_ = value;
        }

        public bool HasRandCopy {
            get {return hasRandCopy;}
        }

        public RandCopyInfo openInfo { get { return RandCopy; } set { RandCopy = value; } }
        public RandCopyInfo RandCopy {
            get {return randCopy_;}
            set {SetRandCopy(value);}
        }

        public void SetRandCopy(RandCopyInfo value) {
            hasRandCopy = true;
            memoizedSerializedSize = -1;
            randCopy_ = value;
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
                if (HasTimes) {
                    // A set Times of 10 adds 1 tag byte plus 1 value byte.
                    size += pb::CodedOutputStream.ComputeInt32Size(2, Times);
                    }
                int rewardSize = Reward.SerializedSize();
                // With a 150-byte reward body, field 3 adds 1 + 2 + 150 = 153 bytes; the copy
                // record below is counted the same way.
                size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) rewardSize) + rewardSize;
                int randCopySize = RandCopy.SerializedSize();
                size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint) randCopySize) + randCopySize;
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            if (HasTimes) {
                output.WriteInt32(2, Times);
            }
            // Both nested messages are written regardless of their flags, matching SerializedSize,
            // so parsing this output with MergeFrom always sets hasReward and hasRandCopy.
            output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) Reward.SerializedSize());
            Reward.WriteTo(output);
            output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) RandCopy.SerializedSize());
            RandCopy.WriteTo(output);
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _res)
        {
            // _res must be an SCSweep or the cast throws; parsed values are set on res.
            SCSweep res = (SCSweep) _res;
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
                    case 16: {
                        res.Times = input.ReadInt32 ();
                        break;
                    }
                    case 26: {
                        // A fresh message is built for each occurrence, so a repeated tag 26 or 34
                        // replaces the earlier nested message instead of merging into it.
                        RewardMsg subBuilder = new RewardMsg ();
                        input.ReadMessage (subBuilder);
                        res.Reward = subBuilder;
                        break;
                    }
                    case 34: {
                        RandCopyInfo subBuilder = new RandCopyInfo ();
                        input.ReadMessage (subBuilder);
                        res.RandCopy = subBuilder;
                        break;
                    }
                }
            }
        }

        public override bool IsInitialized() {
                // Nested messages that were never assigned are not checked.
                if (HasReward) {
                    if (!Reward.IsInitialized()) {
                        return false;
                    }
                }
                if (HasRandCopy) {
                    if (!RandCopy.IsInitialized()) {
                        return false;
                    }
                }
                return true;
         }
    }
    #endregion
}
