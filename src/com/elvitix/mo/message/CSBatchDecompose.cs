/*
 * Holds a list of equipment ID strings under protobuf field 1 and converts it to and from the
 * protobuf wire format. Strings enter one at a time through AddEquipID, which clears the cached
 * size. SerializedSize computes that size and stores it for reuse. WriteTo emits each string under
 * field 1, and MergeFrom appends strings read from a CodedInputStream to the instance passed in.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public  class CSBatchDecompose : PacketDistributed {


        public const int EQUIPID_FIELD_NUMBER = 1;
        private global::Google.ProtocolBuffers.Collections.PopsicleList<string> equipID_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<string>();

        /// <summary>
        /// A value of -1 means no size is cached. Any other value is returned by SerializedSize as
        /// is, so every mutator has to set this back to -1.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public global::System.Collections.Generic.IList<string> EquipIDList {
            // Callers get a read-only list, so new elements have to go through AddEquipID, which
            // also clears the cached size.
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(equipID_); }
        }

        public int EquipIDCount {
            get { return equipID_.Count; }
        }
        public string GetEquipID(int index) {
            return equipID_[index];
        }

        public void AddEquipID(string value) {
            equipID_.Add(value);
            memoizedSerializedSize = -1;
        }

        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            size = 0;
            {
                int dataSize = 0;
                foreach (string element in EquipIDList) {
                    dataSize += pb::CodedOutputStream.ComputeStringSize(element);
                }
                size += dataSize;
                // Each element carries a one-byte tag (field 1, length-delimited, value 10). Three
                // strings therefore add 3 bytes on top of the encoded lengths summed in the loop.
                size += 1 * equipID_.Count;
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (equipID_.Count > 0) {
                foreach (string element in EquipIDList) {
                    output.WriteString(1, element);
                }
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            // The second argument is the instance being filled and then returned. The cast means
            // passing any other PacketDistributed subtype throws InvalidCastException.
            CSBatchDecompose builder = (CSBatchDecompose)extensionRegistry;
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
                    // Tag 10 is field 1 with wire type 2. Each occurrence appends one more string,
                    // so the list keeps the wire order. Any other nonzero tag is skipped, and a
                    // tag of 0 from ReadTag ends the loop.
                    case 10: {
                            builder.AddEquipID(input.ReadString());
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
