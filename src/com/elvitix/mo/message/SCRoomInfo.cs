/*
 * Carries one nested ChgInfo (field 1) and converts it to and from the protobuf wire format. The
 * nested message is always sized and written behind its tag and length prefix, whether or not it
 * was set. MergeFrom replaces it with a freshly read ChgInfo. IsInitialized defers to the nested
 * message only when it was set.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public  class SCRoomInfo : PacketDistributed {


        public const int RIVAL_INFO_FIELD_NUMBER = 1;
        private bool hasRivalInfo;
        /// <summary>
        /// Starts as a new ChgInfo, so RivalInfo has a value before any set, and that default is
        /// what gets written.
        /// </summary>
        private ChgInfo rivalInfo_ = new ChgInfo();
        private int memoizedSerializedSize = -1;

        public bool HasRivalInfo {
            get { return hasRivalInfo; }
        }

        /// <summary>
        /// roleInfo and mChgInfo are aliases for RivalInfo. Both route through SetRivalInfo.
        /// </summary>
        public ChgInfo roleInfo { get { return RivalInfo; } set { RivalInfo = value; } }
        public ChgInfo mChgInfo { get { return RivalInfo; } set { RivalInfo = value; } }
        public ChgInfo RivalInfo {
            get { return rivalInfo_; }
            set { SetRivalInfo(value); }
        }

        public void SetRivalInfo(ChgInfo value) {
            hasRivalInfo = true;
            memoizedSerializedSize = -1;
            rivalInfo_ = value;
        }

        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            size = 0;
            int subsize = RivalInfo.SerializedSize();
            // A 30-byte ChgInfo gives 1 tag byte + 1 length byte + 30 = 32. A ChgInfo of 128 bytes
            // or more needs 2 length bytes. There is no HasRivalInfo check here.
            size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            // The length written here has to equal the subsize counted in SerializedSize, or a
            // reader would end the nested message in the wrong place.
            output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)RivalInfo.SerializedSize());
            RivalInfo.WriteTo(output);
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCRoomInfo builder = (SCRoomInfo)extensionRegistry;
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
                    // Each tag 10 reads into a new ChgInfo and replaces RivalInfo, so if field 1
                    // repeats, only the last one is kept.
                    case 10: {
                            ChgInfo subMessage = new ChgInfo();
                            input.ReadMessage(subMessage);
                            builder.RivalInfo = subMessage;
                            break;
                        }
                }
            }
        }


        public override bool IsInitialized() {
            // No field is required. The nested message is checked only if it was set.
            if (HasRivalInfo) {
                if (!RivalInfo.IsInitialized()) {
                    return false;
                }
            }
            return true;
        }
    }

}
