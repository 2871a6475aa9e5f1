/*
 * Defines protocol-buffer style packets for activity requests and replies, each deriving from
 * PacketDistributed and encoding itself with CodedOutputStream and CodedInputStream. Each scalar
 * field has a has-flag set by its setter, and SerializedSize and WriteTo count and write only
 * flagged fields, in field-number order. SerializedSize caches its total until a setter clears it.
 * MergeFrom reads tags into the packet passed in and returns it at tag 0, skipping unknown fields.
 * SCDoExercise also carries a nested RewardMsg, written as length-delimited field 3.
 */
using Google.ProtocolBuffers;
using System;

namespace com.elvitix.mo.message {
    /// <summary>
    /// Empty request: it has no fields, so its size is always 0 and WriteTo writes nothing.
    /// </summary>
    [Serializable()]
    public class CSGetActivityGap : PacketDistributed {
        public CSGetActivityGap() {
        }
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            // -1 marks the size as not yet computed, since real sizes are never negative.
            if (size != -1)return size;

            size = 0;
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            // Still calls SerializedSize, which fills the cache, though there is nothing to write.
            int size = SerializedSize();
        }
        /// <summary>
        /// Reads tags until end of stream (tag 0). Tags not listed are skipped, payload
        /// and all, by default.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed pPacket) {
            // Fields are stored on pPacket, not on this, and pPacket is returned; a packet of
            // another type makes the cast throw InvalidCastException.
            CSGetActivityGap other = (CSGetActivityGap)pPacket;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return other;
                    }
                    default: { input.SkipField(tag); break; }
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
    /// Another empty request, encoded exactly like CSGetActivityGap.
    /// </summary>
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
                    default: { input.SkipField(tag); break; }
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
    public class CSSignIn : PacketDistributed {
        public CSSignIn() {
        }
        /// <summary>
        /// Wire field numbers; MergeFrom and WriteTo use the literals 1 and 2 directly.
        /// </summary>
        public const int StartFieldNumber = 1;
        public const int StateFieldNumber = 2;
        private bool hasStart;
        /// <summary>
        /// start holds the value; hasStart records whether it was ever set, which decides whether
        /// field 1 is sent.
        /// </summary>
        private int start;
        public bool HasStart {
            get {
                return hasStart;
            }
        }
        /// <summary>
        /// day is another name for Start, and bAllDay another name for State; both go through the
        /// setters.
        /// </summary>
        public int day { get { return Start; } set { Start = value; } }
        public int Start {
            get {
                return start;
            }
            set {
                SetStart(value);
            }
        }
        public void SetStart(int value) {
            // Setting marks the field present and clears the cached size, so even a value of 0 is
            // sent once set.
            hasStart = true;
            memoizedSerializedSize = -1;
            start = value;
        }
        private bool hasState;
        private int state;
        public bool HasState {
            get {
                return hasState;
            }
        }
        public int bAllDay { get { return State; } set { State = value; } }
        public int State {
            get {
                return state;
            }
            set {
                SetState(value);
            }
        }
        public void SetState(int value) {
            hasState = true;
            memoizedSerializedSize = -1;
            state = value;
        }
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// The size is cached after the first call; a setter resets it.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)return size;

            size = 0;
            // A field that was never set adds nothing, so an empty CSSignIn has size 0.
            if (HasStart) {
                // Tag byte plus varint: Start 0 or 1 costs 2 bytes, Start 300 costs 3, and any
                // negative value costs 11, since int32 is sign-extended to 10 varint bytes.
                size += CodedOutputStream.ComputeInt32Size(1, Start);
            }
            if (HasState) {
                size += CodedOutputStream.ComputeInt32Size(2, State);
            }
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
            // Writes only flagged fields, in the same order SerializedSize counted them.
            if (HasStart) {
                output.WriteInt32(1, Start);
            }
            if (HasState) {
                output.WriteInt32(2, State);
            }
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed pPacket) {
            CSSignIn other = (CSSignIn)pPacket;
            while (true) {
                uint tag = input.ReadTag();
                // Tags combine field number and wire type as field << 3 | type: 8 is field 1 and
                // 16 is field 2, both varints.
                switch (tag) {
                    case 0: {
                        return other;
                    }
                    case 8: {
                        // Reading goes through the setters, so flags are set and the cache
                        // cleared; a repeated tag overwrites the earlier value.
                        other.Start = input.ReadInt32();
                        break;
                    }
                    case 16: {
                        other.State = input.ReadInt32();
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        /// <summary>
        /// No field is required, so the packet always counts as complete.
        /// </summary>
        public override bool IsInitialized() {
            return true;
        }
    }
}

namespace com.elvitix.mo.message {
    /// <summary>
    /// Carries two scalar fields, a nested RewardMsg and rewardId.
    /// </summary>
    [Serializable()]
    public class SCDoExercise : PacketDistributed {
        public SCDoExercise() {
        }
        public const int RetCodeFieldNumber = 1;
        public const int ExtraRewardFieldNumber = 2;
        public const int RewardFieldNumber = 3;
        private bool hasRetCode;
        private int retCode;
        public bool HasRetCode {
            get {
                return hasRetCode;
            }
        }
        public int RetCode {
            get {
                return retCode;
            }
            set {
                SetRetCode(value);
            }
        }
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode = value;
        }
        private bool hasExtraReward;
        private int extraReward;
        public bool HasExtraReward {
            get {
                return hasExtraReward;
            }
        }
        public int ExtraReward {
            get {
                return extraReward;
            }
            set {
                SetExtraReward(value);
            }
        }
        public void SetExtraReward(int value) {
            hasExtraReward = true;
            memoizedSerializedSize = -1;
            extraReward = value;
        }
        private bool hasReward;
        /// <summary>
        /// Starts as an empty RewardMsg, so Reward is non-null until set otherwise, but HasReward
        /// stays false until SetReward runs or field 3 is read.
        /// </summary>
        private RewardMsg reward = new RewardMsg();
        public bool HasReward {
            get {
                return hasReward;
            }
        }
        /// <summary>
        /// Rewards is a read-only alias of Reward.
        /// </summary>
        public RewardMsg Rewards { get { return Reward; } }
        public RewardMsg Reward {
            get {
                return reward;
            }
            set {
                SetReward(value);
            }
        }
        public void SetReward(RewardMsg value) {
            hasReward = true;
            memoizedSerializedSize = -1;
            reward = value;
        }
        private int memoizedSerializedSize = -1;
        private bool hasRewardId_;
        private int rewardId_;
        /// <summary>Field 4, which the client reads and no other field of this message holds.</summary>
        public int rewardId { get { return rewardId_; } set { hasRewardId_ = true; rewardId_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// Same cache as the other packets, but the total also depends on Reward's own
        /// SerializedSize.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)return size;

            size = 0;
            if (HasRetCode) {
                // RetCode and ExtraReward each add a tag byte plus varint, e.g. RetCode 0 costs 2
                // bytes.
                size += CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            if (HasExtraReward) {
                size += CodedOutputStream.ComputeInt32Size(2, ExtraReward);
            }
            {
                // Field 3 is counted whether or not HasReward is set: tag, varint length, then
                // body, e.g. a 130-byte reward adds 1 + 2 + 130 = 133 bytes.
                int MessageSize = Reward.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint)MessageSize) + MessageSize;
            }
            if (hasRewardId_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(4, rewardId_);
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            if (HasExtraReward) {
                output.WriteInt32(2, ExtraReward);
            }
            // The tag written here is 26, field 3 with wire type 2; the length prefix must equal
            // the body size counted in SerializedSize.
            output.WriteTag(3, WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)Reward.SerializedSize());
            Reward.WriteTo(output);
            // Field 4 goes last, after the reward, and only when its flag is set.
            if (hasRewardId_) output.WriteInt32(4, rewardId_);
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed pPacket) {
            SCDoExercise other = (SCDoExercise)pPacket;
            // Cleared up front because the field-4 branch below assigns rewardId_ directly and so
            // bypasses the cache reset in the setter.
            other.memoizedSerializedSize = -1;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return other;
                    }
                    case 8: {
                        // Tags 8 and 16 are varint fields 1 and 2; 26 is field 3 as
                        // length-delimited bytes.
                        other.RetCode = input.ReadInt32();
                        break;
                    }
                    case 16: {
                        other.ExtraReward = input.ReadInt32();
                        break;
                    }
                    case 26: {
                        // Each field 3 builds a fresh RewardMsg and replaces the current one, so a
                        // repeated field 3 keeps only the last body rather than merging.
                        RewardMsg subBuilder = new RewardMsg();
                        input.ReadMessage(subBuilder);
                        other.Reward = subBuilder;
                        break;
                    }
                    // Tag 32 is field 4 as a varint.
                    case 32: { other.hasRewardId_ = true; other.rewardId_ = input.ReadInt32(); break; }
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        public override bool IsInitialized() {
            // Only a reward that was set is checked; the scalar fields have no required rule.
            if (HasReward && !Reward.IsInitialized())
                return false;

            return true;
        }
    }
}

namespace com.elvitix.mo.message {
    /// <summary>
    /// Sends an id and an answer as int32 fields 1 and 2, with the same flag and cache rules as
    /// CSSignIn.
    /// </summary>
    [Serializable()]
    public class CSDoExercise : PacketDistributed {
        public CSDoExercise() {
        }
        public const int IdFieldNumber = 1;
        public const int AnswerFieldNumber = 2;
        private bool hasId;
        private int id;
        public bool HasId {
            get {
                return hasId;
            }
        }
        public int Id {
            get {
                return id;
            }
            set {
                SetId(value);
            }
        }
        public void SetId(int value) {
            hasId = true;
            memoizedSerializedSize = -1;
            id = value;
        }
        private bool hasAnswer;
        private int answer;
        public bool HasAnswer {
            get {
                return hasAnswer;
            }
        }
        public int Answer {
            get {
                return answer;
            }
            set {
                SetAnswer(value);
            }
        }
        public void SetAnswer(int value) {
            hasAnswer = true;
            memoizedSerializedSize = -1;
            answer = value;
        }
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)return size;

            size = 0;
            if (HasId) {
                size += CodedOutputStream.ComputeInt32Size(1, Id);
            }
            if (HasAnswer) {
                size += CodedOutputStream.ComputeInt32Size(2, Answer);
            }
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            // An unset Id or Answer is left out of the output entirely.
            int size = SerializedSize();
            if (HasId) {
                output.WriteInt32(1, Id);
            }
            if (HasAnswer) {
                output.WriteInt32(2, Answer);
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
                    // 8 and 16 map to Id and Answer; the same field numbers with another wire type
                    // fall to default and are skipped.
                    case 8: {
                        other.Id = input.ReadInt32();
                        break;
                    }
                    case 16: {
                        other.Answer = input.ReadInt32();
                        break;
                    }
                    default: { input.SkipField(tag); break; }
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
    /// Holds ActID and TakeTime as int32 fields 1 and 2.
    /// </summary>
    [Serializable()]
    public class CSTakeActivity : PacketDistributed {
        public CSTakeActivity() {
        }
        public const int ActIDFieldNumber = 1;
        public const int TakeTimeFieldNumber = 2;
        private bool hasActId;
        private int actId;
        /// <summary>
        /// HasActID reads the hasActId flag; the property and field differ only in case.
        /// </summary>
        public bool HasActID {
            get {
                return hasActId;
            }
        }
        public int ActID {
            get {
                return actId;
            }
            set {
                SetActID(value);
            }
        }
        public void SetActID(int value) {
            hasActId = true;
            memoizedSerializedSize = -1;
            actId = value;
        }
        private bool hasTakeTime;
        private int takeTime;
        public bool HasTakeTime {
            get {
                return hasTakeTime;
            }
        }
        public int TakeTime {
            get {
                return takeTime;
            }
            set {
                SetTakeTime(value);
            }
        }
        public void SetTakeTime(int value) {
            hasTakeTime = true;
            // Like every setter here, clears the cached size so the next SerializedSize recomputes
            // it.
            memoizedSerializedSize = -1;
            takeTime = value;
        }
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)return size;

            size = 0;
            // Counts ActID and TakeTime only when flagged, e.g. both set to 1 gives 2 + 2 = 4
            // bytes.
            if (HasActID) {
                size += CodedOutputStream.ComputeInt32Size(1, ActID);
            }
            if (HasTakeTime) {
                size += CodedOutputStream.ComputeInt32Size(2, TakeTime);
            }
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
            if (HasActID) {
                output.WriteInt32(1, ActID);
            }
            if (HasTakeTime) {
                output.WriteInt32(2, TakeTime);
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
                        other.ActID = input.ReadInt32();
                        break;
                    }
                    case 16: {
                        other.TakeTime = input.ReadInt32();
                        break;
                    }
                    // Unknown tags are skipped with their payload, so extra fields don't stop the
                    // read.
                    default: { input.SkipField(tag); break; }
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
    /// Empty request like CSGetActivityGap; IsInitialized is always true and nothing is written.
    /// </summary>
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
        /// <summary>
        /// Nothing to write; the call only caches the size 0.
        /// </summary>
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
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        public override bool IsInitialized() {
            return true;
        }
    }
}
