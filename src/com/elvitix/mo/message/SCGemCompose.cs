/*
 * Holds a reply message made of an optional result code (field 1) and a repeated ItemInfo list
 * (field 2), and converts it to and from protocol-buffer bytes. SetRetCode and AddItemInfo mark
 * presence and clear the cached size. MergeFrom decodes into a passed packet through them. WriteTo
 * writes the code, then each item, in the order SerializedSize counts them.
 */
namespace com.elvitix.mo.message
{

    [global::System.Serializable]
    public class SCGemCompose : PacketDistributed
    {
        public const int scgRetcode = 1;
        public const int scgItemInfo = 2;

        /// <summary>
        /// Presence flag for field 1; only SetRetCode sets it, so a code of 0 assigned explicitly
        /// is still sent.
        /// </summary>
        private bool hasRetcode;

        private int retcode_;
        /// <summary>
        /// The only repeated field; elements enter only through AddItemInfo or MergeFrom.
        /// </summary>
        private global::Google.ProtocolBuffers.Collections.PopsicleList<ItemInfo> itemInfo_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<ItemInfo>();

        /// <summary>
        /// Alias of RetcodeCode; 0 when no code was set.
        /// </summary>
        public int Error { get { return RetcodeCode; } }
        public bool Retcode
        {
            get { return hasRetcode; }
        }

        public int RetcodeCode
        {
            get { return retcode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value)
        {
            this.hasRetcode = true;
            memoizedSerializedSize = -1;
            this.retcode_ = value;
        }

        /// <summary>
        /// Alias returning the same read-only view as ItemInfoList.
        /// </summary>
        public global::System.Collections.Generic.IList<ItemInfo> lItem { get { return ItemInfoList; } }
        public global::System.Collections.Generic.IList<ItemInfo> ItemInfoList
        {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(itemInfo_); }
        }

        public int ItemInfoCount
        {
            get { return itemInfo_.Count; }
        }

        public ItemInfo GetItemInfo(int index)
        {
            return itemInfo_[index];
        }

        /// <summary>
        /// Appends and invalidates the cached size; items are written in insertion order.
        /// </summary>
        public void AddItemInfo(ItemInfo value)
        {
            itemInfo_.Add(value);
            memoizedSerializedSize = -1;
        }
        private int memoizedSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1)
            {
                return size;
            }

            size = 0;
            if (Retcode)
            {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetcodeCode);
            }

            // With no code and no items the total is 0 and WriteTo emits nothing. Example: two
            // 5-byte items give 2 * (1 + 1 + 5) = 14 bytes.
            foreach (ItemInfo element in ItemInfoList)
            {
                {
                    int messageSize = element.SerializedSize();
                    size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) 
                        + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
                }
            }

            // Cached until the next setter or AddItemInfo resets it.
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output)
        {
            // Computes and caches the size before writing; keep this field order identical to
            // SerializedSize.
            int dummy = SerializedSize();
            if (Retcode)
            {
                output.WriteInt32(1, RetcodeCode);
            }

            foreach (ItemInfo element in ItemInfoList)
            {
                output.WriteTag(2, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input
		  , PacketDistributed packet)
        {
            // packet must be an SCGemCompose or the cast throws; the loop returns it once ReadTag
            // gives 0.
            SCGemCompose builder = (SCGemCompose) packet;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                        {
                            return builder;
                        }
                    case 8:
                        {
                            builder.RetcodeCode = input.ReadInt32();
                            break;
                        }
                    // Tag 18 is field 2, length-delimited; each occurrence appends one item.
                    case 18:
                        {
                            ItemInfo subBuilder = new ItemInfo();
                            input.ReadMessage(subBuilder);
                            builder.AddItemInfo(subBuilder);
                            break;
                        }
                    // Unknown tags are skipped.
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// There is no singular nested message here, so only the items are checked; an empty list
        /// passes.
        /// </summary>
        public override bool IsInitialized()
        {
            foreach (ItemInfo element in ItemInfoList)
            {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    }
}
