/*
 * Carries a required pid (field 1), a required arena type (field 2) and a nested SCArenaMatch
 * result (field 3), and converts them to and from the protobuf wire format. The two ints are sent
 * only when set. The nested result is always sized and written behind its tag and length prefix,
 * using its own SerializedSize and WriteTo. MergeFrom reads field 3 into a fresh SCArenaMatch.
 * IsInitialized requires both ints and checks the result only when it was set.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public  class SCMatchResult : PacketDistributed {


        public const int PID_FIELD_NUMBER = 1;
        private bool hasPid;
        private int pid_;

        public const int ARENA_TYPE_FIELD_NUMBER = 2;
        private bool hasArenaType;
        private int arenaType_;

        public const int RESULT_FIELD_NUMBER = 3;
        private bool hasResult;
        /// <summary>
        /// Starts as a new SCArenaMatch, so Result has a value before any set. This default is what
        /// gets written when no result was assigned.
        /// </summary>
        private SCArenaMatch result_ = new SCArenaMatch();
        private int memoizedSerializedSize = -1;

        public bool HasPid {
            get { return hasPid; }
        }

        public int Pid {
            get { return pid_; }
            set { SetPid(value); }
        }

        public void SetPid(int value) {
            hasPid = true;
            memoizedSerializedSize = -1;
            pid_ = value;
        }

        public bool HasArenaType {
            get { return hasArenaType; }
        }

        public int ArenaType {
            get { return arenaType_; }
            set { SetArenaType(value); }
        }

        public void SetArenaType(int value) {
            hasArenaType = true;
            memoizedSerializedSize = -1;
            arenaType_ = value;
        }

        public bool HasResult {
            get { return hasResult; }
        }

        public SCArenaMatch Result {
            get { return result_; }
            set { SetResult(value); }
        }

        /// <summary>
        /// Replacing Result clears this message's cached size. The nested message's own size is
        /// computed again on the next SerializedSize call.
        /// </summary>
        public void SetResult(SCArenaMatch value) {
            hasResult = true;
            memoizedSerializedSize = -1;
            result_ = value;
        }

        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            size = 0;
            if (HasPid) {
                size += pb::CodedOutputStream.ComputeInt32Size(1, Pid);
            }
            if (HasArenaType) {
                size += pb::CodedOutputStream.ComputeInt32Size(2, ArenaType);
            }
            int subsize = Result.SerializedSize();
            // Pid 3 and ArenaType 1 take 2 bytes each. A 40-byte SCArenaMatch adds 1 tag + 1
            // length byte + 40 = 42, so the total is 46. This term has no HasResult check.
            size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasPid) {
                output.WriteInt32(1, Pid);
            }
            if (HasArenaType) {
                output.WriteInt32(2, ArenaType);
            }
            // The nested size is written as a varint before the body, matching the term counted in
            // SerializedSize.
            output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)Result.SerializedSize());
            Result.WriteTo(output);
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCMatchResult builder = (SCMatchResult)extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0:
                        {
                            return builder;
                        }
                    default:
                        {
                            input.SkipField(tag);
                            break;
                        }
                    case 8: {
                            builder.Pid = input.ReadInt32();
                            break;
                        }
                    case 16: {
                            builder.ArenaType = input.ReadInt32();
                            break;
                        }
                    // Tag 26 is field 3, length-delimited. Each occurrence reads into a new
                    // SCArenaMatch and replaces Result, so only the last one survives.
                    case 26: {
                            SCArenaMatch subMessage = new SCArenaMatch();
                            input.ReadMessage(subMessage);
                            builder.Result = subMessage;
                            break;
                        }
                }
            }
        }


        public override bool IsInitialized() {
            // Pid and ArenaType are both required. The nested result is checked only when it was
            // set.
            if (!hasPid) return false;
            if (!hasArenaType) return false;
            if (HasResult) {
                if (!Result.IsInitialized()) {
                    return false;
                }
            }
            return true;
        }
    }

}
