/*
 * Holds a reply with an optional int result code and a list of HeroLineup messages, encoded as
 * protocol buffer field 1 and repeated field 2. The list grows only through AddLineup, which also
 * clears the cached size. SerializedSize sums the field sizes and caches the total. WriteTo emits
 * the entries in list order with length prefixes. MergeFrom appends one entry per field 2 record
 * until end of input.
 */
namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public class SCGetLineup : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        private Google.ProtocolBuffers.Collections.PopsicleList<HeroLineup> lineup_ = new Google.ProtocolBuffers.Collections.PopsicleList<HeroLineup>();
        /// <summary>
        /// Cached encoded size, -1 until first computed; AddLineup resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public const int LineupFieldNumber = 2;
        public SCGetLineup() {
        }

        public bool HasRetCode {
            get { return this.hasRetCode; }
        }

        /// <summary>
        /// Alias for RetCode.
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

        public System.Collections.Generic.IList<HeroLineup> lineup { get { return LineupList; } }
        /// <summary>
        /// lineup and drops are both aliases for LineupList and return the same read-only view.
        /// </summary>
        public System.Collections.Generic.IList<HeroLineup> drops { get { return LineupList; } }
        public System.Collections.Generic.IList<HeroLineup> LineupList {
            get { return Google.ProtocolBuffers.Collections.Lists.AsReadOnly<HeroLineup>(this.lineup_); }
        }

        public int LineupCount {
            get { return lineup_.Count; }
        }

        /// <summary>
        /// The index must lie in 0..LineupCount-1.
        /// </summary>
        public HeroLineup GetLineup(int index) {
            return lineup_[index];
        }

        public void AddLineup(HeroLineup value) {
            lineup_.Add(value);
            memoizedSerializedSize = -1;
        }

        /// <summary>
        /// An empty list with no code yields 0. With one 5-byte entry and code 3, the total is 2 +
        /// 1 + 1 + 5 = 9.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasRetCode) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            foreach (HeroLineup element in LineupList) {
                int msgSize = element.SerializedSize();
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) + Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
            // Fills the size cache before writing, then writes the code first and the entries in
            // order after it.
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            foreach (HeroLineup element in LineupList) {
                output.WriteTag(2, Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            SCGetLineup thisRef = (SCGetLineup) extensionRegistry;
            while (true) {
                // Tag 8 is field 1 as a varint and 18 is field 2 as length-delimited data. Any
                // other tag is skipped, and 0 ends the loop.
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
                    HeroLineup subMessage = new HeroLineup();
                    input.ReadMessage(subMessage);
                    thisRef.AddLineup(subMessage);
                    break;
                }
                }
            }
        }

        public override bool IsInitialized() {
            // Returns false at the first entry that reports itself incomplete; the result code is
            // not checked.
            foreach (HeroLineup element in LineupList) {
                if (!element.IsInitialized()) {
                    return false;
                }
            }
            return true;
        }
    }
}
