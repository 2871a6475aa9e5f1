/*
 * Holds a reply with a single optional int result code and encodes or decodes it as protocol
 * buffer field 1, tracking presence with a flag and caching the encoded size.
 */
namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public class SCChangePlayerInfoRet : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        /// <summary>
        /// Cached encoded size, -1 until first computed. SetRetCode clears it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public SCChangePlayerInfoRet() {
        }

        public bool HasRetCode {
            get { return this.hasRetCode; }
        }

        public int Result { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        /// <summary>
        /// Sets the presence flag even for 0, so any explicitly set code is written. An object
        /// whose code was never set encodes to zero bytes.
        /// </summary>
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        /// <summary>
        /// The result is 0 when no code is set. Otherwise it is 1 tag byte plus the varint: 2 bytes
        /// for a code of 1, and 11 for -1.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasRetCode) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
        }

        public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            // Fills and returns the passed object. Tag 8 is field 1 as a varint, 0 means end of
            // input, and any other tag is skipped.
            SCChangePlayerInfoRet thisRef = (SCChangePlayerInfoRet) extensionRegistry;
            while (true) {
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
                }
            }
        }

        /// <summary>
        /// Always true, since nothing here is required.
        /// </summary>
        public override bool IsInitialized() {
            return true;
        }
    }
}
