/*
 * Holds a reply message made of an optional result code (field 1), one EquipmentInfo (field 2) and
 * three repeated lists of AttStruct, ItemInfo and SDataStruct (fields 3 to 5), and converts it to
 * and from protocol-buffer bytes. MergeFrom reads tags from a CodedInputStream and sends each
 * decoded field through the public setters and Add methods, which mark presence and reset the
 * cached size. SerializedSize sums the fields in exactly the order WriteTo emits them, and WriteTo
 * computes that size before writing anything. IsInitialized checks the equipment message (only
 * when it was set) and then every list element, stopping at the first failure.
 */
namespace com.elvitix.mo.message
{

    [global::System.Serializable]
    public class SCEquipCompose : PacketDistributed
    {
        /// <summary>
        /// Field numbers for the wire format; SerializedSize, WriteTo and MergeFrom use the same
        /// numbers as literals, and MergeFrom's case labels encode them as tag = field * 8 + wire
        /// type (field 1 as 8, field 2 as 18).
        /// </summary>
        public const int sceiRetcode = 1;
        public const int sceiEquipinfo = 2;
        public const int sceiPlayeratts = 3;
        public const int sceiItemlist = 4;
        public const int sceiSdatas = 5;

        /// <summary>
        /// Presence flag for field 1, set only in SetRetCode; it decides whether the code is sized
        /// and written at all, so once set, even a code of 0 is sent.
        /// </summary>
        private bool hasRetcode;

        private int retcode_;

        private bool hasEquipinfo;

        /// <summary>
        /// Starts as an empty message rather than null, so SerializedSize and WriteTo can call into
        /// it unconditionally; hasEquipinfo stays false until SetEquipInfo runs.
        /// </summary>
        private EquipmentInfo equipinfo_ = new EquipmentInfo();
        /// <summary>
        /// The repeated fields grow only through the Add methods and MergeFrom; outside code reads
        /// them through the read-only views below.
        /// </summary>
        private global::Google.ProtocolBuffers.Collections.PopsicleList<AttStruct> playeratts_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<AttStruct>();
        private global::Google.ProtocolBuffers.Collections.PopsicleList<ItemInfo> itemlist_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<ItemInfo>();
        private global::Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> sdatas_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct>();

        /// <summary>
        /// Alias of RetcodeCode; returns 0 when no code was ever set.
        /// </summary>
        public int Error { get { return RetcodeCode; } }
        /// <summary>
        /// Reports whether a code is present, not the code itself; the numeric value is
        /// RetcodeCode.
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
        /// Every mutator sets the presence flag and writes -1 into memoizedSerializedSize so the
        /// next SerializedSize recomputes instead of returning a stale total.
        /// </summary>
        public void SetRetCode(int value)
        {
            this.hasRetcode = true;
            memoizedSerializedSize = -1;
            this.retcode_ = value;
        }

        public bool Equipinfo
        {
            get { return hasEquipinfo; }
        }

        /// <summary>
        /// Alias of Equipinfo_; assigning it goes through SetEquipInfo and so also marks field 2
        /// present.
        /// </summary>
        public EquipmentInfo equipId { get { return Equipinfo_; } set { Equipinfo_ = value; } }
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
        /// Alias returning the same read-only view as PlayeratsList.
        /// </summary>
        public global::System.Collections.Generic.IList<AttStruct> lAttData { get { return PlayeratsList; } }
        public global::System.Collections.Generic.IList<AttStruct> PlayeratsList
        {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(playeratts_); }
        }

        public int PlayeratsCount
        {
            get { return playeratts_.Count; }
        }

        public AttStruct GetPlayerAtts(int index)
        {
            return playeratts_[index];
        }

        /// <summary>
        /// Appends and invalidates the cached size; entries keep insertion order, which is the
        /// order WriteTo emits them.
        /// </summary>
        public void AddPlayerAtts(AttStruct value)
        {
            playeratts_.Add(value);
            memoizedSerializedSize = -1;
        }

        /// <summary>
        /// Alias returning the same read-only view as ItemlistList.
        /// </summary>
        public global::System.Collections.Generic.IList<ItemInfo> lConsumeProp { get { return ItemlistList; } }
        public global::System.Collections.Generic.IList<ItemInfo> ItemlistList
        {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(itemlist_); }
        }

        public int ItemlistCount
        {
            get { return itemlist_.Count; }
        }

        public ItemInfo GetItemList(int index)
        {
            return itemlist_[index];
        }

        public void AddItemList(ItemInfo value)
        {
            itemlist_.Add(value);
            memoizedSerializedSize = -1;
        }

        /// <summary>
        /// Alias returning the same read-only view as SdatasList.
        /// </summary>
        public global::System.Collections.Generic.IList<SDataStruct> taskIDs { get { return SdatasList; } }
        public global::System.Collections.Generic.IList<SDataStruct> SdatasList
        {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(sdatas_); }
        }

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
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Bytes this message takes on the wire. The result is cached on the first call and
        /// returned on later calls until a setter resets it.
        /// </summary>
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1)
            {
                return size;
            }

            // Example: RetcodeCode 5 costs ComputeInt32Size(1, 5) = 2 bytes, one tag byte and one
            // varint byte; a negative code is sign-extended to ten varint bytes, giving 11.
            size = 0;
            if (Retcode)
            {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetcodeCode);
            }

            {
                // Field 2 is counted whether or not hasEquipinfo is set, matching WriteTo, which
                // writes it unconditionally. Example: a 3-byte body adds 1 tag + 1 length + 3 = 5
                // bytes; a 200-byte body needs a two-byte length varint, adding 203.
                int messageSize = Equipinfo_.SerializedSize();
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) 
                    + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
            }

            // Each element costs its own tag, length prefix and body; an empty list adds nothing.
            foreach (AttStruct element in PlayeratsList)
            {
                {
                    int messageSize = element.SerializedSize();
                    size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3) 
                        + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
                }
            }
            foreach (ItemInfo element in ItemlistList)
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

            // Cached until a Set or Add call puts -1 back.
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output)
        {
            // Fills the size cache before writing; the field order below must stay identical to
            // SerializedSize's summing order so the cached total matches the bytes produced.
            int dummy = SerializedSize();
            if (Retcode)
            {
                // Written only when a code was set, mirroring the presence check in
                // SerializedSize.
                output.WriteInt32(1, RetcodeCode);
            }

            // Length-delimited layout: tag, then the body length as a varint, then the body, which
            // lets a reader bound or skip the nested message.
            output.WriteTag(2, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) Equipinfo_.SerializedSize());
            Equipinfo_.WriteTo(output);
            foreach (AttStruct element in PlayeratsList)
            {
                output.WriteTag(3, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
            foreach (ItemInfo element in ItemlistList)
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
        /// Decodes into packet, not into this instance; packet must be an SCEquipCompose or the
        /// cast throws InvalidCastException. The same object is returned once ReadTag yields 0 at
        /// the end of input.
        /// </summary>
        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input
		  , PacketDistributed packet)
        {
            SCEquipCompose builder = (SCEquipCompose) packet;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                        {
                            return builder;
                        }
                    // Tag 8 is field 1 with varint wire type (1 * 8 + 0); if the field occurs more
                    // than once, the last value wins.
                    case 8:
                        {
                            builder.RetcodeCode = input.ReadInt32();
                            break;
                        }
                    // Tag 18 is field 2, length-delimited (2 * 8 + 2); each occurrence replaces
                    // the whole equipment message with a freshly read one instead of merging into
                    // the previous one.
                    case 18:
                        {
                            EquipmentInfo subBuilder = new EquipmentInfo();
                            input.ReadMessage(subBuilder);
                            builder.Equipinfo_ = subBuilder;
                            break;
                        }
                    // Tags 26, 34 and 42 are fields 3, 4 and 5; every occurrence appends one
                    // element, so each list ends up with as many entries as the stream holds.
                    case 26:
                        {
                            AttStruct subBuilder = new AttStruct();
                            input.ReadMessage(subBuilder);
                            builder.AddPlayerAtts(subBuilder);
                            break;
                        }
                    case 34:
                        {
                            ItemInfo subBuilder = new ItemInfo();
                            input.ReadMessage(subBuilder);
                            builder.AddItemList(subBuilder);
                            break;
                        }
                    case 42:
                        {
                            SDataStruct subBuilder = new SDataStruct();
                            input.ReadMessage(subBuilder);
                            builder.AddSDatas(subBuilder);
                            break;
                        }
                    // Unrecognised tags, including a known field number with another wire type,
                    // are skipped instead of failing the read.
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// The equipment message is checked only when its flag is set, although WriteTo writes it
        /// either way.
        /// </summary>
        public override bool IsInitialized()
        {
            if (Equipinfo && !Equipinfo_.IsInitialized()) return false;
            foreach (AttStruct element in PlayeratsList)
            {
                if (!element.IsInitialized()) return false;
            }
            foreach (ItemInfo element in ItemlistList)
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
