/*
 * Reply with an optional integer RetCode (field 1) and two repeated nested lists: ItemInfo entries
 * (field 2) and EquipmentInfo entries (field 3). Lowercase properties such as items, itemCount,
 * equips and equipCount are read-only aliases. Elements are appended only through AddItem and
 * AddEquip, each of which clears the cached size. SerializedSize and WriteTo go over RetCode, then
 * every item, then every equip. MergeFrom appends parsed entries in stream order, and
 * IsInitialized checks every element of both lists.
 */
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class SCAddItemRet : PacketDistributed {

        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        public int result { get { return RetCode; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public const int ItemFieldNumber = 2;
        /// <summary>
        /// Backing store for field 2, exposed only as a read-only wrapper.
        /// </summary>
        private global::Google.ProtocolBuffers.Collections.PopsicleList<ItemInfo> item_ =
                   new global::Google.ProtocolBuffers.Collections.PopsicleList<ItemInfo>();
        /// <summary>
        /// Alias of ItemList, which is read-only; add through AddItem.
        /// </summary>
        public scg::IList<ItemInfo> items { get { return ItemList; } }
        public scg::IList<ItemInfo> ItemList {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(item_); }
        }

        public int itemCount { get { return ItemCount; } }
        public int ItemCount {
            get { return item_.Count; }
        }

        /// <summary>
        /// index must be in 0 to ItemCount - 1; GetEquip below has the same rule against
        /// EquipCount.
        /// </summary>
        public ItemInfo GetItem(int index) {
            return item_[index];
        }

        /// <summary>
        /// Appending makes the cached size stale, so it is set back to -1; AddEquip does the same
        /// for the equip list.
        /// </summary>
        public void AddItem(ItemInfo value) {
            item_.Add(value);
            memoizedSerializedSize = -1;
        }

        public const int EquipFieldNumber = 3;
        private global::Google.ProtocolBuffers.Collections.PopsicleList<EquipmentInfo> equip_ =
                   new global::Google.ProtocolBuffers.Collections.PopsicleList<EquipmentInfo>();

        public scg::IList<EquipmentInfo> equips { get { return EquipList; } }
        public scg::IList<EquipmentInfo> EquipList {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(equip_); }
        }

        public int equipCount { get { return EquipCount; } }
        public int EquipCount {
            get { return equip_.Count; }
        }

        public EquipmentInfo GetEquip(int index) {
            return equip_[index];
        }

        public void AddEquip(EquipmentInfo value) {
            equip_.Add(value);
            memoizedSerializedSize = -1;
        }

        /// <summary>
        /// -1 until SerializedSize runs. Only RetCode's setter and the two Add methods reset it;
        /// changes inside an element already in a list do not.
        /// </summary>
        private int memoizedSerializedSize = -1;

        /// <summary>
        /// The cached size is kept until an entry is added, which resets it.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            // Example: RetCode 0 (2 bytes), two items of sizes 4 and 6 (1 + 1 + 4 and 1 + 1 + 6)
            // and one equip of size 130 (1 + 2 + 130) total 2 + 6 + 8 + 133 = 149.
            size = 0;
            if (HasRetCode) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            // Each item costs its tag, a varint of its length and its body. A length of 128 or
            // more needs a two-byte varint.
            foreach (ItemInfo element in ItemList) {
                int messageEstimatedSize = element.SerializedSize();
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2)
                + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)messageEstimatedSize)
                + messageEstimatedSize;
            }
            // Equips are counted in the same way under field number 3.
            foreach (EquipmentInfo element in EquipList) {
                int messageEstimatedSize = element.SerializedSize();
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3)
                + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint)messageEstimatedSize)
                + messageEstimatedSize;
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
            int size = this.SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            // Items are written before equips and each list keeps its order. The order of the wire
            // bytes matches the sum computed in SerializedSize.
            foreach (ItemInfo element in ItemList) {
                output.WriteTag(2, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
            foreach (EquipmentInfo element in EquipList) {
                output.WriteTag(3, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }

        /// <summary>
        /// extensionRegistry must be an SCAddItemRet. Entries are appended to its lists, so any
        /// entries it already held are kept ahead of the parsed ones.
        /// </summary>
        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            SCAddItemRet packet = (SCAddItemRet)extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return packet;
                    }

                    // Tag 8 is field 1 as a varint; a repeat overwrites RetCode.
                    case 8: {
                        packet.RetCode = input.ReadInt32();
                        break;
                    }

                    // Tag 18 is field 2, length-delimited; each occurrence adds one ItemInfo.
                    case 18: {
                        ItemInfo subBuilder = new ItemInfo();
                        input.ReadMessage(subBuilder);
                        packet.AddItem(subBuilder);
                        break;
                    }

                    // Tag 26 is field 3, length-delimited; each occurrence adds one EquipmentInfo.
                    // Unlisted tags are skipped.
                    case 26: {
                        EquipmentInfo subBuilder = new EquipmentInfo();
                        input.ReadMessage(subBuilder);
                        packet.AddEquip(subBuilder);
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// RetCode is not checked. The result is false as soon as one element in either list fails,
        /// and true for two empty lists.
        /// </summary>
        public override bool IsInitialized() {
            foreach (ItemInfo element in ItemList) {
                if (!element.IsInitialized()) {
                    return false;
                }
            }

            foreach (EquipmentInfo element in EquipList) {
                if (!element.IsInitialized()) {
                    return false;
                }
            }

            return true;
        }
    }
}
