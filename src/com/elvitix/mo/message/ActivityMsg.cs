using Google.ProtocolBuffers;
using System;

namespace com.elvitix.mo.message {
    [Serializable()]
    public class CSGetActivityGap : PacketDistributed {
        public CSGetActivityGap() {
        }
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)return size;

            size = 0;
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
        }
        /// <summary>
        /// Reads tags until end of stream (tag 0). Tags not listed are skipped, payload
        /// and all, by the next ReadTag.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed pPacket) {
            CSGetActivityGap other = (CSGetActivityGap)pPacket;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return other;
                    }
                }
            }
        }
        public override bool IsInitialized() {
            return true;
        }
    }
}

namespace com.elvitix.mo.message {
    [Serializable()]
    public class CSGetActivityState : PacketDistributed {
        public CSGetActivityState() {
        }
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)return size;

            size = 0;
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed pPacket) {
            CSGetActivityState other = (CSGetActivityState)pPacket;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return other;
                    }
                }
            }
        }
        public override bool IsInitialized() {
            return true;
        }
    }
}

namespace com.elvitix.mo.message {
    /// <summary>
    /// Sign-in request. Each optional int32 field is written only once it has been set, since
    /// setters flip the has-flag.
    /// </summary>
    [Serializable()]
    public class CSSignIn : PacketDistributed {
        public CSSignIn() {
        }
        public const int ࡧ = 1;
        public const int ࢰ = 2;
        private bool hasStart;
        private int start;
        public bool nbg {
            get {
                return hasStart;
            }
        }
        public int day { get { return nbh; } set { nbh = value; } }
        public int nbh {
            get {
                return start;
            }
            set {
                SetStart(value);
            }
        }
        public void SetStart(int value) {
            hasStart = true;
            start = value;
        }
        private bool hasState;
        private int state;
        public bool nbi {
            get {
                return hasState;
            }
        }
        public int bAllDay { get { return ࢽ; } set { ࢽ = value; } }
        public int ࢽ {
            get {
                return state;
            }
            set {
                SetState(value);
            }
        }
        public void SetState(int value) {
            hasState = true;
            state = value;
        }
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// The size is cached after the first call, so setting a field after sizing leaves a stale
        /// value.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)return size;

            size = 0;
            if (nbg) {
                size += CodedOutputStream.ComputeInt32Size(1, nbh);
            }
            if (nbi) {
                size += CodedOutputStream.ComputeInt32Size(2, ࢽ);
            }
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
            if (nbg) {
                output.WriteInt32(1, nbh);
            }
            if (nbi) {
                output.WriteInt32(2, ࢽ);
            }
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed pPacket) {
            CSSignIn other = (CSSignIn)pPacket;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return other;
                    }
                    // Tag 8 is field 1 as a varint, (1 << 3) | 0. Tag 16 is field 2.
                    case 8: {
                        other.nbh = input.ReadInt32();
                        break;
                    }
                    case 16: {
                        other.ࢽ = input.ReadInt32();
                        break;
                    }
                }
            }
        }
        public override bool IsInitialized() {
            return true;
        }
    }
}

namespace com.elvitix.mo.message {
    [Serializable()]
    public class SCDoExercise : PacketDistributed {
        public SCDoExercise() {
        }
        public const int ࡥ = 1;
        public const int bfk = 2;
        public const int ࠅ = 3;
        private bool hasRetCode;
        private int retCode;
        public bool nbm {
            get {
                return hasRetCode;
            }
        }
        public int RetCode { get { return ࡨ; } }
        public int ࡨ {
            get {
                return retCode;
            }
            set {
                SetRetCode(value);
            }
        }
        public void SetRetCode(int value) {
            hasRetCode = true;
            retCode = value;
        }
        private bool hasExtraReward;
        private int extraReward;
        public bool ࠂ {
            get {
                return hasExtraReward;
            }
        }
        public int nbn {
            get {
                return extraReward;
            }
            set {
                SetExtraReward(value);
            }
        }
        public void SetExtraReward(int value) {
            hasExtraReward = true;
            extraReward = value;
        }
        private bool hasReward;
        private RewardMsg reward = new RewardMsg();
        public bool nbo {
            get {
                return hasReward;
            }
        }
        public RewardMsg Rewards { get { return ࢂ; } }
        public RewardMsg ࢂ {
            get {
                return reward;
            }
            set {
                SetReward(value);
            }
        }
        public void SetReward(RewardMsg value) {
            hasReward = true;
            reward = value;
        }
        private int memoizedSerializedSize = -1;
        private bool hasRewardId_;
        private int rewardId_;
        /// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
        public int rewardId { get { return rewardId_; } set { hasRewardId_ = true; rewardId_ = value; } }
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)return size;

            size = 0;
            if (nbm) {
                size += CodedOutputStream.ComputeInt32Size(1, ࡨ);
            }
            if (ࠂ) {
                size += CodedOutputStream.ComputeInt32Size(2, nbn);
            }
            {
                int MessageSize = ࢂ.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint)MessageSize) + MessageSize;
            }
            if (hasRewardId_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, rewardId_);
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
            if (nbm) {
                output.WriteInt32(1, ࡨ);
            }
            if (ࠂ) {
                output.WriteInt32(2, nbn);
            }
            output.WriteTag(3, WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)ࢂ.SerializedSize());
            ࢂ.WriteTo(output);
            if (hasRewardId_) output.WriteInt32(4, rewardId_);
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed pPacket) {
            SCDoExercise other = (SCDoExercise)pPacket;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return other;
                    }
                    case 8: {
                        other.ࡨ = input.ReadInt32();
                        break;
                    }
                    case 16: {
                        other.nbn = input.ReadInt32();
                        break;
                    }
                    // Tag 26 is field 3, length-delimited, (3 << 3) | 2.
                    case 26: {
                        RewardMsg subBuilder = new RewardMsg();
                        input.ReadMessage(subBuilder);
                        other.ࢂ = subBuilder;
                        break;
                    }
                    case 32: { other.hasRewardId_ = true; other.rewardId_ = input.ReadInt32(); break; }
                }
            }
        }
        public override bool IsInitialized() {
            // The nested reward is validated only when it was explicitly set.
            if (nbo && !ࢂ.IsInitialized())
                return false;

            return true;
        }
    }
}

namespace com.elvitix.mo.message {
    [Serializable()]
    public class CSDoExercise : PacketDistributed {
        public CSDoExercise() {
        }
        public const int ࡦ = 1;
        public const int bey = 2;
        private bool hasId;
        private int id;
        public bool ࡪ {
            get {
                return hasId;
            }
        }
        public int ࡨ {
            get {
                return id;
            }
            set {
                SetId(value);
            }
        }
        public void SetId(int value) {
            hasId = true;
            id = value;
        }
        private bool hasAnswer;
        private int answer;
        public bool nbe {
            get {
                return hasAnswer;
            }
        }
        public int nbf {
            get {
                return answer;
            }
            set {
                SetAnswer(value);
            }
        }
        public void SetAnswer(int value) {
            hasAnswer = true;
            answer = value;
        }
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)return size;

            size = 0;
            if (ࡪ) {
                size += CodedOutputStream.ComputeInt32Size(1, ࡨ);
            }
            if (nbe) {
                size += CodedOutputStream.ComputeInt32Size(2, nbf);
            }
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
            if (ࡪ) {
                output.WriteInt32(1, ࡨ);
            }
            if (nbe) {
                output.WriteInt32(2, nbf);
            }
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed pPacket) {
            CSDoExercise other = (CSDoExercise)pPacket;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return other;
                    }
                    case 8: {
                        other.ࡨ = input.ReadInt32();
                        break;
                    }
                    case 16: {
                        other.nbf = input.ReadInt32();
                        break;
                    }
                }
            }
        }
        public override bool IsInitialized() {
            return true;
        }
    }
}

namespace com.elvitix.mo.message {
    [Serializable()]
    public class CSTakeActivity : PacketDistributed {
        public CSTakeActivity() {
        }
        public const int ࡦ = 1;
        public const int ࢢ = 2;
        private bool hasActId;
        private int actId;
        public bool nbj {
            get {
                return hasActId;
            }
        }
        public int nbk {
            get {
                return actId;
            }
            set {
                SetActID(value);
            }
        }
        public void SetActID(int value) {
            hasActId = true;
            actId = value;
        }
        private bool hasTakeTime;
        private int takeTime;
        public bool ࢬ {
            get {
                return hasTakeTime;
            }
        }
        public int nbl {
            get {
                return takeTime;
            }
            set {
                SetTakeTime(value);
            }
        }
        public void SetTakeTime(int value) {
            hasTakeTime = true;
            takeTime = value;
        }
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)return size;

            size = 0;
            if (nbj) {
                size += CodedOutputStream.ComputeInt32Size(1, nbk);
            }
            if (ࢬ) {
                size += CodedOutputStream.ComputeInt32Size(2, nbl);
            }
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
            if (nbj) {
                output.WriteInt32(1, nbk);
            }
            if (ࢬ) {
                output.WriteInt32(2, nbl);
            }
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed pPacket) {
            CSTakeActivity other = (CSTakeActivity)pPacket;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return other;
                    }
                    case 8: {
                        other.nbk = input.ReadInt32();
                        break;
                    }
                    case 16: {
                        other.nbl = input.ReadInt32();
                        break;
                    }
                }
            }
        }
        public override bool IsInitialized() {
            return true;
        }
    }
}

namespace com.elvitix.mo.message {
    [Serializable()]
    public class CSSyncQuestions : PacketDistributed {
        public CSSyncQuestions() {
        }
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)return size;

            size = 0;
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed pPacket) {
            CSSyncQuestions other = (CSSyncQuestions)pPacket;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return other;
                    }
                }
            }
        }
        public override bool IsInitialized() {
            return true;
        }
    }
}
