/*
 * Carries a required return code (field 1) and a required manager server type (field 2) as int32
 * values, and converts them to and from the protobuf wire format. The setters mark fields present
 * and clear the cached size, so SerializedSize and WriteTo include only fields that were set.
 * MergeFrom fills the instance it is given. IsInitialized then reports whether both fields
 * arrived.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public  class SCServerRegiste : PacketDistributed {


        public const int RET_CODE_FIELD_NUMBER = 1;
        private bool hasRetCode;
        private int retCode_;

        public const int MGR_SERVER_TYPE_FIELD_NUMBER = 2;
        private bool hasMgrServerType;
        private int mgrServerType_;
        /// <summary>
        /// -1 means not yet computed. Both setters reset it.
        /// </summary>
        private int memoizedSerializedSize = -1;

        public bool HasRetCode {
            get { return hasRetCode; }
        }

        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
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
            if (HasRetCode) {
                // RetCode 0 costs 1 tag byte + 1 varint byte = 2. MgrServerType 200 costs 1 + 2 =
                // 3, for 5 bytes in total. A negative RetCode takes 11 bytes.
                size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            if (HasMgrServerType) {
                size += pb::CodedOutputStream.ComputeInt32Size(2, MgrServerType);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            if (HasMgrServerType) {
                output.WriteInt32(2, MgrServerType);
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCServerRegiste builder = (SCServerRegiste)extensionRegistry;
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
                    // Tags 8 and 16 are varint fields 1 and 2. Later values overwrite earlier
                    // ones, and other tags are skipped until ReadTag returns 0.
                    case 8: {
                            builder.RetCode = input.ReadInt32();
                            break;
                        }
                    case 16: {
                            builder.MgrServerType = input.ReadInt32();
                            break;
                        }
                }
            }
        }


        public override bool IsInitialized() {
            // Both fields are required, so a message missing either one is reported uninitialized
            // even though MergeFrom accepted it.
            if (!hasRetCode) return false;
            if (!hasMgrServerType) return false;
            return true;
        }
    }

}
