/*
 * Carries a required int32 pid (field 1) and a nested CSArenaMatch (field 2), and converts them to
 * and from the protobuf wire format. The nested message is sized and written by its own
 * SerializedSize and WriteTo, behind a tag and a length prefix. MergeFrom reads the nested message
 * into a fresh CSArenaMatch and stores it through the Require setter. IsInitialized requires pid
 * and defers to the nested message when one was set.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public  class CSMatch : PacketDistributed {


        public const int PID_FIELD_NUMBER = 1;
        private bool hasPid;
        private int pid_;

        public const int REQUIRE_FIELD_NUMBER = 2;
        private bool hasRequire;
        /// <summary>
        /// Starts as a new CSArenaMatch, so Require has a value before any set. That default is
        /// sized and written like a set value.
        /// </summary>
        private CSArenaMatch require_ = new CSArenaMatch();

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

        public bool HasRequire {
            get { return hasRequire; }
        }

        public CSArenaMatch Require {
            get { return require_; }
            set { SetRequire(value); }
        }

        public void SetRequire(CSArenaMatch value) {
            hasRequire = true;
            memoizedSerializedSize = -1;
            require_ = value;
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
            int subsize = Require.SerializedSize();
            // Field 2 costs its tag, a varint holding the nested length, and the nested bytes. A
            // 200-byte CSArenaMatch adds 1 + 2 + 200 = 203. This term is counted whether or not
            // HasRequire is true.
            size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasPid) {
                output.WriteInt32(1, Pid);
            }
            // The length prefix comes before the nested body and matches the term in
            // SerializedSize, which is how a reader finds where the nested message ends.
            output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)Require.SerializedSize());
            Require.WriteTo(output);
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            CSMatch builder = (CSMatch)extensionRegistry;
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
                    // Each tag 18 builds a new CSArenaMatch and replaces Require, so if field 2
                    // repeats, only the last one is kept instead of being merged.
                    case 18: {
                            CSArenaMatch subMessage = new CSArenaMatch();
                            input.ReadMessage(subMessage);
                            builder.Require = subMessage;
                            break;
                        }
                }
            }
        }


        public override bool IsInitialized() {
            // Pid must be present. Require is checked only when it was set, so the default nested
            // message is never tested.
            if (!hasPid) return false;
            if (HasRequire) {
                if (!Require.IsInitialized()) {
                    return false;
                }
            }
            return true;
        }
    }

}
