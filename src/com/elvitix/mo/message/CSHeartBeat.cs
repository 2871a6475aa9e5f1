/*
 * Carries one optional string parameter under protobuf field 1 and converts it to and from the
 * protobuf wire format. The value is sent only after SetParam or the Param setter marks it
 * present. The byte count is cached until the next set.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public  class CSHeartBeat : PacketDistributed {


        public const int PARAM_FIELD_NUMBER = 1;
        private bool hasParam;
        /// <summary>
        /// Param has a value before it is set, but HasParam alone decides whether it is counted and
        /// written.
        /// </summary>
        private string param_ = string.Empty;
        private int memoizedSerializedSize = -1;

        public bool HasParam {
            get { return hasParam; }
        }

        public string Param {
            get { return param_; }
            set { SetParam(value); }
        }

        public void SetParam(string value) {
            hasParam = true;
            memoizedSerializedSize = -1;
            param_ = value;
        }

        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            size = 0;
            if (HasParam) {
                // A 4-character ASCII Param costs 1 tag byte + 1 length byte + 4 bytes = 6.
                size += pb::CodedOutputStream.ComputeStringSize(1, Param);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasParam) {
                output.WriteString(1, Param);
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            CSHeartBeat builder = (CSHeartBeat)extensionRegistry;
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
                    // Tag 10 is field 1, length-delimited. A repeated field 1 leaves only the last
                    // string.
                    case 10: {
                            builder.Param = input.ReadString();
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
