/*
 * Holds a server reply with a result code and one embedded ItemInfo, in protobuf wire format.
 * MergeFrom decodes a stream into an existing instance. SerializedSize totals and caches the byte
 * count, and WriteTo emits the code and then the item. Setters mark their field present and clear
 * the shared cache. The item is encoded whether or not HasItemInfo is set.
 */
using System;

using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using com.calravel.botsrv.match.core.bot.message;

namespace com.elvitix.mo.message {
    [Serializable]
    public class SCGetGift: PacketDistributed {
        public SCGetGift() { }

        public const int RETCODE_FIELD_NUMBER = 1;
        private bool hasRetCode;
        private int retCode_ = 0;

        public const int ITEMINFO_FIELD_NUMBER = 2;
        private bool hasItemInfo;
        /// <summary>
        /// A fresh ItemInfo exists from construction, so ItemInfo is not null unless null is
        /// assigned.
        /// </summary>
        private ItemInfo itemInfo_ = new ItemInfo();

        /// <summary>
        /// -1 means no cached size.
        /// </summary>
        private int memoizedSerializedSize = -1;

        #region hasRetCode, retCode
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        /// <summary>
        /// Read-write alias of RetCode, going through SetRetCode.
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

        public bool HasItemInfo {
            get { return hasItemInfo; }
        }
        /// <summary>
        /// Alias of ItemInfo; setting it goes through SetItemInfo.
        /// </summary>
        public ItemInfo item { get { return ItemInfo; } set { ItemInfo = value; } }
        public ItemInfo ItemInfo {
            get { return itemInfo_; }
            set { SetItemInfo(value); }
        }

        public void SetItemInfo(ItemInfo value) {
            hasItemInfo = true;
            memoizedSerializedSize = -1;
            itemInfo_ = value;
        }
        #endregion

        #region added serialize
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1)
                return size;

            size = 0;
            if (HasRetCode) {
                size += CodedOutputStream.ComputeInt32Size(SCGetGift.RETCODE_FIELD_NUMBER, RetCode);
            }
            // Counts the item's tag, its length varint and its body, with no check of HasItemInfo;
            // a 200-byte item adds 1 + 2 + 200 = 203, because 200 needs two varint bytes.
            size += CodedOutputStream.ComputeTagSize(SCGetGift.ITEMINFO_FIELD_NUMBER) + CodedOutputStream.ComputeRawVarint32Size((uint)ItemInfo.SerializedSize()) + ItemInfo.SerializedSize();
            // Changes made inside ItemInfo after this point do not clear the cache; only
            // SetItemInfo or SetRetCode do.
            memoizedSerializedSize = size;

            return size;
        }

        public override void WriteTo(CodedOutputStream output) {
            int tmp = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(SCGetGift.RETCODE_FIELD_NUMBER, RetCode);
            }
            // Emitted unconditionally, in step with SerializedSize, so the cached total and the
            // bytes written agree.
            output.WriteTag(SCGetGift.ITEMINFO_FIELD_NUMBER, WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)ItemInfo.SerializedSize());
            ItemInfo.WriteTo(output);
        }
        #endregion

        #region MergeFrom
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed packet) {
            SCGetGift builder = (SCGetGift)packet;
            uint tag;
            while (true) {
                // Tag 8 carries field 1 as a varint and tag 18 carries field 2 length-delimited; 0
                // ends decoding.
                tag = input.ReadTag();
                switch (tag) {
                    case 0:
                    return builder;
                    case 8: {
                        builder.RetCode = input.ReadInt32();
                        break;
                    }
                    case 18: {
                        ItemInfo subMessage = new ItemInfo();
                        input.ReadMessage(subMessage);
                        // A later field-2 record replaces an earlier one.
                        builder.ItemInfo = subMessage;
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        #endregion

        public override bool IsInitialized() {
            //  just for messages:
            if (HasItemInfo) {
                // The item is checked only when it was set explicitly or decoded.
                if (!ItemInfo.IsInitialized()) return false;
            }
            return true;
        }
    }
}
