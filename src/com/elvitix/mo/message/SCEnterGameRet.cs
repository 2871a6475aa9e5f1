/*
 * Holds a reply with three optional fields (an int result code, an int id and a name string) and
 * encodes and decodes them as protocol buffer fields 1 to 3. Presence flags decide what is counted
 * and written. Every setter clears the cached size, so the next SerializedSize call recomputes it.
 */
namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public class SCEnterGameRet : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        private bool hasPid;
        private int pid_;
        public const int PidFieldNumber = 2;
        private bool hasName;
        private string name_ = string.Empty;
        public const int NameFieldNumber = 3;
        /// <summary>
        /// Cached encoded size. -1 can serve as the "not computed" marker because a real size is
        /// never negative; each setter resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public SCEnterGameRet() {
        }

        public bool HasRetCode {
            get { return this.hasRetCode; }
        }

        /// <summary>
        /// isSucc, RoleUID and NickName are aliases that forward to RetCode, Pid and Name, so
        /// setting them also sets the matching presence flags.
        /// </summary>
        public int isSucc { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public bool HasPid {
            get { return this.hasPid; }
        }

        public int RoleUID { get { return Pid; } set { Pid = value; } }
        public int Pid {
            get { return pid_; }
            set { SetPid(value); }
        }

        public void SetPid(int value) {
            hasPid = true;
            memoizedSerializedSize = -1;
            pid_ = value;
        }

        public bool HasName {
            get { return this.hasName; }
        }

        public string NickName { get { return Name; } set { Name = value; } }
        public string Name {
            get { return name_; }
            set { SetName(value); }
        }

        /// <summary>
        /// Marks the name present even for an empty string, which then encodes as 2 bytes: a tag
        /// and a zero length.
        /// </summary>
        public void SetName(string value) {
            hasName = true;
            memoizedSerializedSize = -1;
            name_ = value;
        }

        /// <summary>
        /// Example: RetCode 1 and Pid 300 with no name gives 2 bytes for field 1, plus 1 tag byte
        /// and 2 varint bytes for 300, 5 bytes in all.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasRetCode) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            if (HasPid) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, Pid);
            }
            if (HasName) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(3, Name);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            if (HasPid) {
                output.WriteInt32(2, Pid);
            }
            if (HasName) {
                output.WriteString(3, Name);
            }
        }

        public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            SCEnterGameRet thisRef = (SCEnterGameRet) extensionRegistry;
            while (true) {
                // Tag 8 is field 1 as a varint, 16 is field 2 as a varint, and 26 is field 3 as
                // length-delimited data. Tag 0 ends the input and the filled object is returned.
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
                case 16: {
                    thisRef.Pid = input.ReadInt32();
                    break;
                }
                case 26: {
                    thisRef.Name = input.ReadString();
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
