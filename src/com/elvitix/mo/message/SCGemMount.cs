/*
 * Holds a reply message made of an optional result code (field 1), a repeated ItemInfo list (field
 * 2) and one EquipmentInfo (field 3), and converts it to and from protocol-buffer bytes. The
 * setters and AddItemInfo mark presence and clear the cached size, and MergeFrom decodes into a
 * passed packet through those members. Unlike the messages with an equipment field 2, the item
 * list comes first here and the equipment message follows it, in SerializedSize, WriteTo and
 * IsInitialized alike.
 */
namespace com.elvitix.mo.message
{

    [global::System.Serializable]
    public class SCGemMount : PacketDistributed
    {
        public const int scgmRetcode = 1;
        public const int scgmItemInfo = 2;
        public const int scgmEquipInfo = 3;

        /// <summary>
        /// Presence flag for field 1; set only by SetRetCode.
        /// </summary>
        private bool hasRetcode;

        private int retcode_;

        /// <summary>
        /// Repeated field 2; grows only through AddItemInfo or MergeFrom.
        /// </summary>
        private global::Google.ProtocolBuffers.Collections.PopsicleList<ItemInfo> itemInfo_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<ItemInfo>();

        private bool hasEquipInfo;

        /// <summary>
        /// Starts as an empty message so it can always be sized and written; hasEquipInfo stays
        /// false until SetEquipInfo.
        /// </summary>
        private EquipmentInfo equipInfo_ = new EquipmentInfo();
        /// <summary>
        /// Alias of RetcodeCode; 0 if no code was set.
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
        public global::System.Collections.Generic.IList<ItemInfo> reduceProp { get { return ItemInfoList; } }
        public global::System.Collections.Generic.IList<ItemInfo> ItemInfoList
        {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(itemInfo_); }
        }

        /// <summary>
        /// Returns the item count, the same number as ItemInfoCount.
        /// </summary>
        public int reduce { get { return ItemInfoCount; } }
        public int ItemInfoCount
        {
            get { return itemInfo_.Count; }
        }

        public ItemInfo GetItemInfo(int index)
        {
            return itemInfo_[index];
        }

        /// <summary>
        /// Appends and invalidates the cached size; insertion order is the write order.
        /// </summary>
        public void AddItemInfo(ItemInfo value)
        {
            itemInfo_.Add(value);
            memoizedSerializedSize = -1;
        }

        /// <summary>
        /// Read-only alias of EquipInfo_.
        /// </summary>
        public EquipmentInfo equipInfo { get { return EquipInfo_; } }
        public bool EquipInfo
        {
            get { return hasEquipInfo; }
        }

        public EquipmentInfo EquipInfo_
        {
            get { return equipInfo_; }
            set { SetEquipInfo(value); }
        }

        /// <summary>
        /// Marks field 3 present and invalidates the cached size before storing the message.
        /// </summary>
        public void SetEquipInfo(EquipmentInfo value)
        {
            this.hasEquipInfo = true;
            memoizedSerializedSize = -1;
            equipInfo_ = value;
        }
        /// <summary>
        /// -1 means not computed; the result is reused until a setter resets it.
        /// </summary>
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

            // Each item costs tag + length varint + body. Example: one 6-byte item adds 8 bytes.
            foreach (ItemInfo element in ItemInfoList)
            {
                {
                    int messageSize = element.SerializedSize();
                    size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) 
                        + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
                }
            }

            {
                // Field 3 is counted after the items even when hasEquipInfo is false, matching
                // WriteTo, which writes it unconditionally in the same position.
                int messageSize = EquipInfo_.SerializedSize();
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3) 
                    + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
            }

            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output)
        {
            // Fills the size cache first; the writes below keep SerializedSize's order.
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
            // The equipment message goes last, length-delimited under field 3.
            output.WriteTag(3, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) EquipInfo_.SerializedSize());
            EquipInfo_.WriteTo(output);
        }

        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input
		  , PacketDistributed packet)
        {
            // packet must be an SCGemMount or the cast throws; it is filled and returned when
            // ReadTag yields 0.
            SCGemMount builder = (SCGemMount) packet;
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
                    // Tag 18 is field 2: each occurrence appends one item.
                    case 18:
                        {
                            ItemInfo subBuilder = new ItemInfo();
                            input.ReadMessage(subBuilder);
                            builder.AddItemInfo(subBuilder);
                            break;
                        }
                    // Tag 26 is field 3: each occurrence replaces EquipInfo_ with a freshly read
                    // message.
                    case 26:
                        {
                            EquipmentInfo subBuilder = new EquipmentInfo();
                            input.ReadMessage(subBuilder);
                            builder.EquipInfo_ = subBuilder;
                            break;
                        }
                    // Unknown tags are skipped without error.
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// Checks every item first, then the equipment message only if its flag is set; an empty
        /// list with no equipment set passes.
        /// </summary>
        public override bool IsInitialized()
        {
            foreach (ItemInfo element in ItemInfoList)
            {
                if (!element.IsInitialized()) return false;
            }
            if (EquipInfo && !EquipInfo_.IsInitialized()) return false;
            return true;
        }
    }
}
