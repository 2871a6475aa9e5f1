/*
 * Reply carrying an optional integer RetCode (field 1) and an optional string ErrorMsg (field 2).
 * Setters flag each field present and clear the cached size, and SerializedSize and WriteTo cover
 * only flagged fields, RetCode first. MergeFrom reads a coded stream into the instance passed as
 * extensionRegistry. IsInitialized requires neither field.
 */
namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class SCCMD : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public const int ErrorMsgFieldNumber = 2;
        private bool hasErrorMsg;
        /// <summary>
        /// The empty default is not sent; once SetErrorMsg is called, even "" is written, as 2
        /// bytes.
        /// </summary>
        private string errorMsg_ = string.Empty;
        public bool HasErrorMsg {
            get { return hasErrorMsg; }
        }
        public string ErrorMsg {
            get { return errorMsg_; }
            set { SetErrorMsg(value); }
        }
        public void SetErrorMsg(string value) {
            hasErrorMsg = true;
            memoizedSerializedSize = -1;
            errorMsg_ = value;
        }

        /// <summary>
        /// -1 means not yet computed; both setters put it back to -1.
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

            // Example: RetCode 1 (2 bytes) and ErrorMsg "fail" (1 tag + 1 length + 4 bytes = 6)
            // give 8. With RetCode alone the total is 2.
            size = 0;
            if (HasRetCode) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            if (HasErrorMsg) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(2, ErrorMsg);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
            int size = this.SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            if (HasErrorMsg) {
                output.WriteString(2, ErrorMsg);
            }
        }

        /// <summary>
        /// The cast makes extensionRegistry the target and the return value; this instance is not
        /// read or changed.
        /// </summary>
        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            SCCMD packet = (SCCMD)extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return packet;
                    }

                    // Tag 8 is field 1 as a varint.
                    case 8: {
                        packet.RetCode = input.ReadInt32();
                        break;
                    }

                    // Tag 18 is field 2, length-delimited, decoded as a string; other tags are
                    // skipped.
                    case 18: {
                        packet.ErrorMsg = input.ReadString();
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
