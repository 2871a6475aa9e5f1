/*
 * Reply with one optional integer, RetCode, as field 1, also reachable through the read-write
 * alias result. Setting it flags it present and clears the cached size. SerializedSize and WriteTo
 * include it only when flagged, and MergeFrom fills the extensionRegistry argument from a stream.
 */
namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class SCChangeAttRet : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        /// <summary>
        /// Unlike the read-only result aliases on other replies, this one also writes, through the
        /// RetCode setter, so assigning here flags the field and clears the size cache too.
        /// </summary>
        public int result { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        private int memoizedSerializedSize = -1;

        /// <summary>
        /// The cached size is kept until RetCode is set, which resets it.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            // Example: RetCode 0 once set still costs 2 bytes; RetCode -1 costs 1 + 10 = 11, since
            // a negative int32 is sent as a 10-byte varint.
            size = 0;
            if (HasRetCode) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
            int size = this.SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
        }

        /// <summary>
        /// extensionRegistry is cast to SCChangeAttRet and filled; tag 8 sets RetCode and every
        /// other tag is skipped.
        /// </summary>
        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            SCChangeAttRet packet = (SCChangeAttRet)extensionRegistry;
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
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        public override bool IsInitialized() {
            return true;
        }
    }
}
