/*
 * Holds a repeated list of SDataStruct messages as field 1, each encoded as a length-delimited
 * nested message. Entries are added only through AddSDatas, which appends and clears the cached
 * size. SerializedSize sums each element's own size plus its tag and length prefix, and WriteTo
 * writes the elements in list order. MergeFrom parses each field-1 entry into a new SDataStruct
 * and appends it. IsInitialized holds only when every element reports initialized.
 */
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class CSSetStaticData : PacketDistributed {

        public const int SDatasFieldNumber = 1;
        /// <summary>
        /// Backing store; callers see it only through the read-only SDatasList wrapper.
        /// </summary>
        private global::Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> sDatas_ =
                   new global::Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct>();
        /// <summary>
        /// Returns a read-only view, so adding through it is not possible; use AddSDatas so the
        /// cached size is reset.
        /// </summary>
        public scg::IList<SDataStruct> SDatasList {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(sDatas_); }
        }

        public int SDatasCount {
            get { return sDatas_.Count; }
        }

        /// <summary>
        /// index must lie in 0 to SDatasCount - 1.
        /// </summary>
        public SDataStruct GetSDatas(int index) {
            return sDatas_[index];
        }

        public void AddSDatas(SDataStruct value) {
            sDatas_.Add(value);
            memoizedSerializedSize = -1;
        }

        private int memoizedSerializedSize = -1;

        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            // Example: an element whose SerializedSize is 5 adds 1 tag + 1 length + 5 = 7 bytes.
            // One of 200 adds 1 + 2 + 200 = 203, because a length of 128 or more needs a two-byte
            // varint.
            size = 0;
            foreach (SDataStruct element in SDatasList) {
                int messageEstimatedSize = element.SerializedSize();
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(1)
                + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)messageEstimatedSize)
                + messageEstimatedSize;
            }

            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
            int size = this.SerializedSize();
            // Each element is written as tag (field 1, length-delimited), then its size as a
            // varint, then its bytes. This matches the three terms summed in SerializedSize.
            foreach (SDataStruct element in SDatasList) {
                output.WriteTag(1, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            CSSetStaticData packet = (CSSetStaticData)extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return packet;
                    }

                    // Tag 10 is field 1 length-delimited. ReadMessage fills a fresh SDataStruct,
                    // which is then appended, so stream order is kept.
                    case 10: {
                        SDataStruct subBuilder = new SDataStruct();
                        input.ReadMessage(subBuilder);
                        packet.AddSDatas(subBuilder);
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// An empty list counts as initialized.
        /// </summary>
        public override bool IsInitialized() {
            foreach (SDataStruct element in SDatasList) {
                if (!element.IsInitialized()) {
                    return false;
                }
            }

            return true;
        }
    }
}
