/*
 * Carries a required int32 return code (field 1) and a list of GodsWarsEnes entries (field 2), and
 * converts them to and from the protobuf wire format. Entries are appended through AddEngs, either
 * directly or from MergeFrom, and each entry is sized and written with its own SerializedSize and
 * WriteTo behind a tag and a length prefix. IsInitialized requires the return code and checks
 * every entry.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public  class SCRefreshGodsWarsEneInfo : PacketDistributed {


        public const int RET_CODE_FIELD_NUMBER = 1;
        private bool hasRetCode;
        private int retCode_;

        public const int ENGS_FIELD_NUMBER = 2;
        /// <summary>
        /// Backs field 2. The read-only EngsList and the note alias both expose it, and AddEngs is
        /// the only way to grow it.
        /// </summary>
        private global::Google.ProtocolBuffers.Collections.PopsicleList<GodsWarsEnes> eng_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<GodsWarsEnes>();

        /// <summary>
        /// Holds -1 until SerializedSize runs or a setter resets it; otherwise the computed size is
        /// returned as is.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public bool HasRetCode {
            get { return hasRetCode; }
        }

        /// <summary>
        /// retCode is an alias for RetCode and goes through SetRetCode.
        /// </summary>
        public int retCode { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        /// <summary>
        /// note and num are aliases for EngsList and EngsCount.
        /// </summary>
        public global::System.Collections.Generic.IList<GodsWarsEnes> note { get { return EngsList; } }
        public global::System.Collections.Generic.IList<GodsWarsEnes> EngsList {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(eng_); }
        }

        public int num { get { return EngsCount; } }
        public int EngsCount {
            get { return eng_.Count; }
        }
        public GodsWarsEnes GetEngs(int index) {
            return eng_[index];
        }

        public void AddEngs(GodsWarsEnes value) {
            eng_.Add(value);
            memoizedSerializedSize = -1;
        }

        public override int SerializedSize() {
            // The size is computed and reused on later calls, including the calls WriteTo makes,
            // until a setter resets it.
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            size = 0;
            if (HasRetCode) {
                size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            foreach (GodsWarsEnes element in EngsList) {
                int subsize = element.SerializedSize();
                // Each entry pays its own tag and length prefix. Entries of 10 and 150 bytes add
                // (1 + 1 + 10) + (1 + 2 + 150) = 165 bytes. An empty list adds nothing.
                size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            // Entries are written in list order, each with the same tag, length and body that
            // SerializedSize counted.
            foreach (GodsWarsEnes element in EngsList) {
                output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCRefreshGodsWarsEneInfo builder = (SCRefreshGodsWarsEneInfo)extensionRegistry;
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
                            builder.RetCode = input.ReadInt32();
                            break;
                        }
                    // Tag 18 is field 2. Each occurrence is read into a new GodsWarsEnes and
                    // appended, so entries keep their wire order.
                    case 18: {
                            GodsWarsEnes subMessage = new GodsWarsEnes();
                            input.ReadMessage(subMessage);
                            builder.AddEngs(subMessage);
                            break;
                        }
                }
            }
        }


        public override bool IsInitialized() {
            // RetCode must be present, and any entry that is not initialized fails the whole
            // message. An empty list passes.
            if (!hasRetCode) return false;
            foreach (GodsWarsEnes element in EngsList) {
                if (!element.IsInitialized()) {
                    return false;
                }
            }
            return true;
        }
    }

}
