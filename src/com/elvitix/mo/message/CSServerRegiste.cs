/*
 * Carries four fields as optional protobuf values: a server type, a server ID, an address string
 * and a manager server type. It converts them to and from the wire format. Each setter marks its
 * field present and clears the cached size, so SerializedSize and WriteTo include only fields that
 * were set, in field-number order. MergeFrom fills the instance it is given from a
 * CodedInputStream. IsInitialized then reports whether all four fields arrived.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public  class CSServerRegiste : PacketDistributed {


        public const int SERVER_TYPE_FIELD_NUMBER = 1;
        private bool hasServerType;
        private int serverType_;

        public const int SERVER_ID_FIELD_NUMBER = 2;
        private bool hasServerId;
        private int serverId_;

        public const int ADDRESS_FIELD_NUMBER = 3;
        private bool hasAddress;
        private string address_ = string.Empty;

        public const int MGR_SERVER_TYPE_FIELD_NUMBER = 4;
        private bool hasMgrServerType;
        private int mgrServerType_;

        /// <summary>
        /// -1 means not yet computed. Each of the four setters resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public bool HasServerType {
            get { return hasServerType; }
        }

        public int ServerType {
            get { return serverType_; }
            set { SetServerType(value); }
        }

        public void SetServerType(int value) {
            hasServerType = true;
            memoizedSerializedSize = -1;
            serverType_ = value;
        }

        public bool HasServerId {
            get { return hasServerId; }
        }

        public int ServerId {
            get { return serverId_; }
            // Assigning ServerId goes through SetServerID, which sets hasServerId.
            set { SetServerID(value); }
        }

        public void SetServerID(int value) {
            hasServerId = true;
            memoizedSerializedSize = -1;
            serverId_ = value;
        }

        public bool HasAddress {
            get { return hasAddress; }
        }

        public string Address {
            get { return address_; }
            set { SetAddress(value); }
        }

        public void SetAddress(string value) {
            hasAddress = true;
            memoizedSerializedSize = -1;
            address_ = value;
        }

        public bool HasMgrServerType {
            get { return hasMgrServerType; }
        }

        public int MgrServerType {
            get { return mgrServerType_; }
            set { SetMgrServerType(value); }
        }

        public void SetMgrServerType(int value) {
            hasMgrServerType = true;
            memoizedSerializedSize = -1;
            mgrServerType_ = value;
        }

        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            size = 0;
            if (HasServerType) {
                // ServerType 2 (1 + 1 bytes) and ServerId 1001 (1 + 2) give 5. A 9-character ASCII
                // Address adds 1 + 1 + 9 = 11, and MgrServerType 1 adds 2, for 18 bytes in total.
                size += pb::CodedOutputStream.ComputeInt32Size(1, ServerType);
            }
            if (HasServerId) {
                size += pb::CodedOutputStream.ComputeInt32Size(2, ServerId);
            }
            if (HasAddress) {
                size += pb::CodedOutputStream.ComputeStringSize(3, Address);
            }
            if (HasMgrServerType) {
                size += pb::CodedOutputStream.ComputeInt32Size(4, MgrServerType);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            // Fields are written in field-number order 1 to 4 under the same presence checks that
            // SerializedSize used.
            if (HasServerType) {
                output.WriteInt32(1, ServerType);
            }
            if (HasServerId) {
                output.WriteInt32(2, ServerId);
            }
            if (HasAddress) {
                output.WriteString(3, Address);
            }
            if (HasMgrServerType) {
                output.WriteInt32(4, MgrServerType);
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            CSServerRegiste builder = (CSServerRegiste)extensionRegistry;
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
                    // Tags 8, 16 and 32 are varint fields 1, 2 and 4, and tag 26 is
                    // length-delimited field 3. A repeated field keeps its last value, and unknown
                    // tags are skipped.
                    case 8: {
                            builder.ServerType = input.ReadInt32();
                            break;
                        }
                    case 16: {
                            builder.ServerId = input.ReadInt32();
                            break;
                        }
                    case 26: {
                            builder.Address = input.ReadString();
                            break;
                        }
                    case 32: {
                            builder.MgrServerType = input.ReadInt32();
                            break;
                        }
                }
            }
        }


        public override bool IsInitialized() {
            // All four fields are required. A message missing any one of them, such as input
            // without tag 32, is accepted by MergeFrom but reported as uninitialized here.
            if (!hasServerType) return false;
            if (!hasServerId) return false;
            if (!hasAddress) return false;
            if (!hasMgrServerType) return false;
            return true;
        }
    }

}
