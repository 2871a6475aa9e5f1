/*
 * Holds a reply with an optional int result code and a list of HeroInfo messages, encoded as
 * protocol buffer field 1 and repeated field 2. It follows the same pattern as the other fields
 * here: a presence flag, a size cache and an append-only list. MergeFrom fills the passed object,
 * appending one HeroInfo per field 2 record until ReadTag returns 0.
 */
namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public class SCGetHeroInfoRet : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        private Google.ProtocolBuffers.Collections.PopsicleList<HeroInfo> heroInfo_ = new Google.ProtocolBuffers.Collections.PopsicleList<HeroInfo>();
        /// <summary>
        /// Cached encoded size, -1 until first computed; AddHeroInfo resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public const int HeroInfoFieldNumber = 2;
        public SCGetHeroInfoRet() {
        }

        public bool HasRetCode {
            get { return this.hasRetCode; }
        }

        /// <summary>
        /// Error is an alias for RetCode.
        /// </summary>
        public int Error { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public System.Collections.Generic.IList<HeroInfo> infos { get { return HeroInfoList; } }
        /// <summary>
        /// infos returns this same read-only view. The list can only grow, through AddHeroInfo.
        /// </summary>
        public System.Collections.Generic.IList<HeroInfo> HeroInfoList {
            get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly<HeroInfo>(this.heroInfo_); }
        }

        /// <summary>
        /// Count is an alias for HeroInfoCount, the number of entries, not the encoded size.
        /// </summary>
        public int Count { get { return HeroInfoCount; } }
        public int HeroInfoCount {
            get { return heroInfo_.Count; }
        }

        public HeroInfo GetHeroInfo(int index) {
            return heroInfo_[index];
        }

        /// <summary>
        /// Appending invalidates the cached size, so the next SerializedSize call includes the new
        /// entry.
        /// </summary>
        public void AddHeroInfo(HeroInfo value) {
            heroInfo_.Add(value);
            memoizedSerializedSize = -1;
        }

        /// <summary>
        /// Example: two entries of 10 and 200 bytes with code 0 give 2 + (1+1+10) + (1+2+200) = 217
        /// bytes, since 200 needs a 2-byte length varint.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasRetCode) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            foreach (HeroInfo element in HeroInfoList) {
                int msgSize = element.SerializedSize();
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            foreach (HeroInfo element in HeroInfoList) {
                output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            // The passed object is filled and returned. It must be an SCGetHeroInfoRet, or the
            // cast throws.
            SCGetHeroInfoRet thisRef = (SCGetHeroInfoRet) extensionRegistry;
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
                case 18: {
                    HeroInfo subMessage = new HeroInfo();
                    input.ReadMessage(subMessage);
                    thisRef.AddHeroInfo(subMessage);
                    break;
                }
                }
            }
        }

        public override bool IsInitialized() {
            // The result code is not required; each entry must report itself complete.
            foreach (HeroInfo element in HeroInfoList) {
                if (!element.IsInitialized()) {
                    return false;
                }
            }
            return true;
        }
    }
}
