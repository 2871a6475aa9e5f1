/*
 * Carries one optional equipment ID string under protobuf field 1 and converts it to and from the
 * protobuf wire format. SetEquipID, and the EquipID and uniqid setters that call it, mark the
 * field present and clear the cached size. SerializedSize and WriteTo then include the string only
 * when it was set.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public  class CSDecompose : PacketDistributed {


        public const int EQUIPID_FIELD_NUMBER = 1;
        private bool hasEquipID;
        private string equipID_ = string.Empty;
        private int memoizedSerializedSize = -1;

        public bool HasEquipID {
            get { return hasEquipID; }
        }

        /// <summary>
        /// uniqid is an alias for EquipID and routes through SetEquipID.
        /// </summary>
        public string uniqid { get { return EquipID; } set { EquipID = value; } }
        public string EquipID {
            get { return equipID_; }
            set { SetEquipID(value); }
        }

        public void SetEquipID(string value) {
            hasEquipID = true;
            memoizedSerializedSize = -1;
            equipID_ = value;
        }

        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            size = 0;
            if (HasEquipID) {
                // An 8-character ASCII ID costs 1 tag byte + 1 length byte + 8 bytes = 10. When
                // HasEquipID is false, nothing is counted or written.
                size += pb::CodedOutputStream.ComputeStringSize(1, EquipID);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasEquipID) {
                output.WriteString(1, EquipID);
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            CSDecompose builder = (CSDecompose)extensionRegistry;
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
                    case 10: {
                            // A later tag 10 replaces an earlier value instead of adding to it.
                            builder.EquipID = input.ReadString();
                            break;
                        }
                }
            }
        }


        /// <summary>
        /// EquipID is optional, so this check never fails.
        /// </summary>
        public override bool IsInitialized() {
            return true;
        }
    }

}
