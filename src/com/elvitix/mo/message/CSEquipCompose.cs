/*
 * Carries an optional int32 equipment ID (field 1) and a list of material strings (field 2), and
 * converts them to and from the protobuf wire format. EquipID is set through SetEquipID and
 * materials are appended through AddMaterials. Both clear the cached size that SerializedSize
 * computes. WriteTo emits EquipID first and then each material in list order. MergeFrom fills the
 * instance it is given.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public  class CSEquipCompose : PacketDistributed {


        public const int EQUIPID_FIELD_NUMBER = 1;
        private bool hasEquipID;
        private int equipID_;

        public const int MATERIALS_FIELD_NUMBER = 2;
        /// <summary>
        /// There is no way to remove or replace materials. The list only grows, through
        /// AddMaterials or MergeFrom.
        /// </summary>
        private global::Google.ProtocolBuffers.Collections.PopsicleList<string> materials_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<string>();

        private int memoizedSerializedSize = -1;

        public bool HasEquipID {
            get { return hasEquipID; }
        }

        public int EquipID {
            get { return equipID_; }
            set { SetEquipID(value); }
        }

        public void SetEquipID(int value) {
            hasEquipID = true;
            memoizedSerializedSize = -1;
            equipID_ = value;
        }

        public global::System.Collections.Generic.IList<string> MaterialsList {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(materials_); }
        }

        public int MaterialsCount {
            get { return materials_.Count; }
        }
        public string GetMaterials(int index) {
            return materials_[index];
        }

        /// <summary>
        /// Every addition clears the cached size so the next SerializedSize call counts the new
        /// string.
        /// </summary>
        public void AddMaterials(string value) {
            materials_.Add(value);
            memoizedSerializedSize = -1;
        }

        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            size = 0;
            if (HasEquipID) {
                size += pb::CodedOutputStream.ComputeInt32Size(1, EquipID);
            }
            {
                int dataSize = 0;
                foreach (string element in MaterialsList) {
                    dataSize += pb::CodedOutputStream.ComputeStringSize(element);
                }
                size += dataSize;
                // Tag 18 fits in one byte, so each material costs one tag byte plus its
                // length-prefixed string. Take EquipID 7 (2 bytes) with materials of 4 and 6 ASCII
                // characters. The strings give 5 + 7 = 12, and the two tags add 2, for 16 bytes.
                size += 1 * materials_.Count;
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasEquipID) {
                output.WriteInt32(1, EquipID);
            }
            // An empty list writes nothing for field 2. A present EquipID is still written.
            if (materials_.Count > 0) {
                foreach (string element in MaterialsList) {
                    output.WriteString(2, element);
                }
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            CSEquipCompose builder = (CSEquipCompose)extensionRegistry;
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
                    // Tag 8 sets EquipID, and a repeat overwrites it. Tag 18 appends a material,
                    // so materials keep their wire order.
                    case 8: {
                            builder.EquipID = input.ReadInt32();
                            break;
                        }
                    case 18: {
                            builder.AddMaterials(input.ReadString());
                            break;
                        }
                }
            }
        }


        /// <summary>
        /// Neither field is required, so this always returns true.
        /// </summary>
        public override bool IsInitialized() {
            return true;
        }
    }

}
