/*
 * Holds a reply message made of an optional result code (field 1), one EquipmentInfo (field 2) and
 * repeated AttStruct, ItemInfo and SDataStruct lists (fields 3 to 5), and converts it to and from
 * protocol-buffer bytes. Each setter and Add method marks presence and clears the cached size.
 * MergeFrom decodes tags into a passed packet through those same members, so a decoded object ends
 * up in the same state as one built by hand. SerializedSize and WriteTo walk the fields in one
 * shared order, and IsInitialized checks nested messages in that order too.
 */
namespace com.elvitix.mo.message
{

    [global::System.Serializable]
    public class SCEquipRecast : PacketDistributed
    {
        /// <summary>
        /// Field numbers 1 to 5; the serialisation methods use the same values as literals, and
        /// MergeFrom's case labels are field * 8 + wire type (8, 18, 26, 34, 42).
        /// </summary>
        public const int sceiiiRetcode = 1;
        public const int sceiiiEquipinfo = 2;
        public const int sceiiiPlayeratt = 3;
        public const int sceiiiItemInfoList = 4;
        public const int sceiiiSdatas = 5;

        /// <summary>
        /// Presence flag for the code; without it, field 1 is neither counted nor written.
        /// </summary>
        private bool hasRetcode;

        private int retcode_;

        private bool hasEquipinfo;

        /// <summary>
        /// Begins as an empty message so sizing and writing never meet null; hasEquipinfo stays
        /// false until SetEquipInfo.
        /// </summary>
        private EquipmentInfo equipinfo_ = new EquipmentInfo();
        private global::Google.ProtocolBuffers.Collections.PopsicleList<AttStruct> playeratt_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<AttStruct>();
        private global::Google.ProtocolBuffers.Collections.PopsicleList<ItemInfo> itemInfoList_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<ItemInfo>();
        private global::Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> sdatas_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct>();

        /// <summary>
        /// Alias of RetcodeCode; 0 when no code was set.
        /// </summary>
        public int Error { get { return RetcodeCode; } }
        /// <summary>
        /// Presence of the code, not its value.
        /// </summary>
        public bool Retcode
        {
            get { return hasRetcode; }
        }

        public int RetcodeCode
        {
            get { return retcode_; }
            set { SetRetCode(value); }
        }

        /// <summary>
        /// Marks field 1 present and invalidates the cached size before storing the value.
        /// </summary>
        public void SetRetCode(int value)
        {
            this.hasRetcode = true;
            memoizedSerializedSize = -1;
            this.retcode_ = value;
        }

        /// <summary>
        /// Read-only alias of Equipinfo_; unlike equip below, it has no setter.
        /// </summary>
        public EquipmentInfo equipInfo { get { return Equipinfo_; } }
        public bool Equipinfo
        {
            get { return hasEquipinfo; }
        }

        /// <summary>
        /// Read-write alias; assigning it goes through SetEquipInfo.
        /// </summary>
        public EquipmentInfo equip { get { return Equipinfo_; } set { Equipinfo_ = value; } }
        public EquipmentInfo Equipinfo_
        {
            get { return equipinfo_; }
            set { SetEquipInfo(value); }
        }

        public void SetEquipInfo(EquipmentInfo value)
        {
            this.hasEquipinfo = true;
            memoizedSerializedSize = -1;
            equipinfo_ = value;
        }

        /// <summary>
        /// Alias returning the same read-only view as PlayeratList.
        /// </summary>
        public global::System.Collections.Generic.IList<AttStruct> lAttData { get { return PlayeratList; } }
        public global::System.Collections.Generic.IList<AttStruct> PlayeratList
        {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(playeratt_); }
        }

        public int PlayeratCount
        {
            get { return playeratt_.Count; }
        }

        public AttStruct GetPlayerAtt(int index)
        {
            return playeratt_[index];
        }

        /// <summary>
        /// Appends and invalidates the cached size; insertion order is the write order.
        /// </summary>
        public void AddPlayerAtt(AttStruct value)
        {
            playeratt_.Add(value);
            memoizedSerializedSize = -1;
        }

        /// <summary>
        /// Alias returning the same read-only view as ItemInfoListList.
        /// </summary>
        public global::System.Collections.Generic.IList<ItemInfo> addProp { get { return ItemInfoListList; } }
        public global::System.Collections.Generic.IList<ItemInfo> ItemInfoListList
        {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(itemInfoList_); }
        }

        public int ItemInfoListCount
        {
            get { return itemInfoList_.Count; }
        }

        public ItemInfo GetItemInfoList(int index)
        {
            return itemInfoList_[index];
        }

        public void AddItemInfoList(ItemInfo value)
        {
            itemInfoList_.Add(value);
            memoizedSerializedSize = -1;
        }

        /// <summary>
        /// Alias returning the same read-only view as SdatasList.
        /// </summary>
        public global::System.Collections.Generic.IList<SDataStruct> taskRecvInfo { get { return SdatasList; } }
        public global::System.Collections.Generic.IList<SDataStruct> SdatasList
        {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(sdatas_); }
        }

        /// <summary>
        /// Returns the element count of the SDataStruct list, the same number as SdatasCount, not
        /// the list itself.
        /// </summary>
        public int taskIDs { get { return SdatasCount; } }
        public int SdatasCount
        {
            get { return sdatas_.Count; }
        }

        public SDataStruct GetSDatas(int index)
        {
            return sdatas_[index];
        }

        public void AddSDatas(SDataStruct value)
        {
            sdatas_.Add(value);
            memoizedSerializedSize = -1;
        }
        /// <summary>
        /// -1 means not computed; the computed value is reused until a setter resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1)
            {
                return size;
            }

            // Example: a code of 7 adds 2 bytes (tag plus one varint byte); a negative code adds
            // 11, because negative int32 values are written as ten-byte varints.
            size = 0;
            if (Retcode)
            {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetcodeCode);
            }

            {
                // Field 2 is always counted, since WriteTo always writes it, whatever hasEquipinfo
                // says.
                int messageSize = Equipinfo_.SerializedSize();
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) 
                    + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
            }

            // Per element: tag + length varint + body, so three 4-byte elements add 3 * (1 + 1 +
            // 4) = 18 bytes; empty lists add nothing.
            foreach (AttStruct element in PlayeratList)
            {
                {
                    int messageSize = element.SerializedSize();
                    size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3) 
                        + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
                }
            }
            foreach (ItemInfo element in ItemInfoListList)
            {
                {
                    int messageSize = element.SerializedSize();
                    size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(4) 
                        + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
                }
            }
            foreach (SDataStruct element in SdatasList)
            {
                {
                    int messageSize = element.SerializedSize();
                    size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(5) 
                        + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
                }
            }

            // The total is kept until the next setter or Add call resets it to -1.
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output)
        {
            // Computes and caches the total first; the writes below must keep SerializedSize's
            // field order so the cached size matches the output.
            int dummy = SerializedSize();
            if (Retcode)
            {
                output.WriteInt32(1, RetcodeCode);
            }

            // Tag, then the body length as a varint, then the body: the length-delimited layout a
            // reader needs to bound the nested message.
            output.WriteTag(2, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) Equipinfo_.SerializedSize());
            Equipinfo_.WriteTo(output);
            foreach (AttStruct element in PlayeratList)
            {
                output.WriteTag(3, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
            foreach (ItemInfo element in ItemInfoListList)
            {
                output.WriteTag(4, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
            foreach (SDataStruct element in SdatasList)
            {
                output.WriteTag(5, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        /// <summary>
        /// Decodes into packet, which must be an SCEquipRecast or the cast throws
        /// InvalidCastException, and returns it when ReadTag gives 0 at the end of input.
        /// </summary>
        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input
		  , PacketDistributed packet)
        {
            SCEquipRecast builder = (SCEquipRecast) packet;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                        {
                            return builder;
                        }
                    // Tag 8 is field 1 as a varint; a later occurrence overwrites an earlier one.
                    case 8:
                        {
                            builder.RetcodeCode = input.ReadInt32();
                            break;
                        }
                    // Tag 18, field 2: a freshly read message replaces Equipinfo_ rather than
                    // merging into it.
                    case 18:
                        {
                            EquipmentInfo subBuilder = new EquipmentInfo();
                            input.ReadMessage(subBuilder);
                            builder.Equipinfo_ = subBuilder;
                            break;
                        }
                    // Tags 26, 34 and 42 append one element each to the field 3, 4 and 5 lists.
                    case 26:
                        {
                            AttStruct subBuilder = new AttStruct();
                            input.ReadMessage(subBuilder);
                            builder.AddPlayerAtt(subBuilder);
                            break;
                        }
                    case 34:
                        {
                            ItemInfo subBuilder = new ItemInfo();
                            input.ReadMessage(subBuilder);
                            builder.AddItemInfoList(subBuilder);
                            break;
                        }
                    case 42:
                        {
                            SDataStruct subBuilder = new SDataStruct();
                            input.ReadMessage(subBuilder);
                            builder.AddSDatas(subBuilder);
                            break;
                        }
                    // Unknown tags are skipped without error.
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// Fails on the first uninitialised nested message; the equipment message counts only when
        /// its flag is set.
        /// </summary>
        public override bool IsInitialized()
        {
            if (Equipinfo && !Equipinfo_.IsInitialized()) return false;
            foreach (AttStruct element in PlayeratList)
            {
                if (!element.IsInitialized()) return false;
            }
            foreach (ItemInfo element in ItemInfoListList)
            {
                if (!element.IsInitialized()) return false;
            }
            foreach (SDataStruct element in SdatasList)
            {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    }
}
