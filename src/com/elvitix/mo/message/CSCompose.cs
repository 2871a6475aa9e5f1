/*
 * Carries an item ID (field 1) and a compose index (field 2) as optional int32 values and converts
 * them to and from the protobuf wire format. Every setter and alias goes through SetItemID or
 * SetComposeIdx. These mark the field present and clear the cached size, so SerializedSize and
 * WriteTo include only fields that were set. MergeFrom fills the instance it is given from a
 * CodedInputStream.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public  class CSCompose : PacketDistributed {


        public const int ITEMID_FIELD_NUMBER = 1;
        private bool hasItemID;
        private int itemID_;

        public const int COMPOSEIDX_FIELD_NUMBER = 2;
        private bool hasComposeIdx;
        private int composeIdx_;

        private int memoizedSerializedSize = -1;

        public bool HasItemID {
            get { return hasItemID; }
        }

        /// <summary>
        /// id and baseId are aliases for ItemID. Writing through them calls SetItemID, so HasItemID
        /// becomes true and the cached size is cleared.
        /// </summary>
        public int id { get { return ItemID; } set { ItemID = value; } }
        public int baseId { get { return ItemID; } set { ItemID = value; } }
        public int ItemID {
            get { return itemID_; }
            set { SetItemID(value); }
        }

        public void SetItemID(int value) {
            hasItemID = true;
            memoizedSerializedSize = -1;
            itemID_ = value;
        }

        public bool HasComposeIdx {
            get { return hasComposeIdx; }
        }

        /// <summary>
        /// index is an alias for ComposeIdx and also goes through SetComposeIdx.
        /// </summary>
        public int index { get { return ComposeIdx; } set { ComposeIdx = value; } }
        public int ComposeIdx {
            get { return composeIdx_; }
            set { SetComposeIdx(value); }
        }

        public void SetComposeIdx(int value) {
            hasComposeIdx = true;
            memoizedSerializedSize = -1;
            composeIdx_ = value;
        }

        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            size = 0;
            if (HasItemID) {
                // ComputeInt32Size counts the tag plus the varint value. ItemID 300 takes 1 + 2 =
                // 3 bytes. With ComposeIdx 5 (1 + 1) the total is 5. A negative int32 is
                // sign-extended and costs 10 varint bytes.
                size += pb::CodedOutputStream.ComputeInt32Size(1, ItemID);
            }
            if (HasComposeIdx) {
                size += pb::CodedOutputStream.ComputeInt32Size(2, ComposeIdx);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            // Fields are written in the same order and under the same presence checks that
            // SerializedSize used.
            if (HasItemID) {
                output.WriteInt32(1, ItemID);
            }
            if (HasComposeIdx) {
                output.WriteInt32(2, ComposeIdx);
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            CSCompose builder = (CSCompose)extensionRegistry;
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
                    // Tags 8 and 16 are fields 1 and 2 as varints. If a field appears twice, the
                    // later value overwrites the earlier one.
                    case 8: {
                            builder.ItemID = input.ReadInt32();
                            break;
                        }
                    case 16: {
                            builder.ComposeIdx = input.ReadInt32();
                            break;
                        }
                }
            }
        }


        /// <summary>
        /// No field is required, so any instance, including one with nothing set, reports itself
        /// initialized.
        /// </summary>
        public override bool IsInitialized() {
            return true;
        }
    }

}
