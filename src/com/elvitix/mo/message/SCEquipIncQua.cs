/*
 * Holds a reply message made of an optional result code (field 1), one EquipmentInfo (field 2) and
 * a repeated SDataStruct list (field 3), and converts it to and from protocol-buffer bytes. The
 * setters and AddSDatas mark presence and clear the cached size. MergeFrom sends decoded fields
 * back through those same members. WriteTo emits fields in the order SerializedSize counts them,
 * after filling that cache.
 */
namespace com.elvitix.mo.message
{

    [global::System.Serializable]
    public class SCEquipIncQua : PacketDistributed
    {
        public const int sceiiRetcode = 1;
        public const int sceiiEquip = 2;
        public const int sceiiSdatas = 3;

        private bool hasRetcode;

        private int retcode_;

        /// <summary>
        /// Set only by SetEquip; it gates IsInitialized's check, but field 2 is sized and written
        /// even while it is false.
        /// </summary>
        private bool hasEquip;

        private EquipmentInfo equip_ = new EquipmentInfo();
        private global::Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct> sdatas_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<SDataStruct>();

        /// <summary>
        /// Alias of RetcodeCode; 0 if no code was ever set.
        /// </summary>
        public int Result { get { return RetcodeCode; } }
        /// <summary>
        /// True once a code has been assigned, even if that code is 0; the value itself is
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
        /// Resetting the cache keeps the size from going stale when the code changes, for example
        /// from 5 (2 bytes) to 300 (3 bytes, since 300 needs a two-byte varint).
        /// </summary>
        public void SetRetCode(int value)
        {
            this.hasRetcode = true;
            memoizedSerializedSize = -1;
            this.retcode_ = value;
        }

        public bool Equip
        {
            get { return hasEquip; }
        }

        /// <summary>
        /// Alias of Equip_; assigning it goes through SetEquip and marks the field present.
        /// </summary>
        public EquipmentInfo Info { get { return Equip_; } set { Equip_ = value; } }
        public EquipmentInfo Equip_
        {
            get { return equip_; }
            set { SetEquip(value); }
        }

        public void SetEquip(EquipmentInfo value)
        {
            this.hasEquip = true;
            memoizedSerializedSize = -1;
            equip_ = value;
        }

        /// <summary>
        /// Alias returning the same read-only view as SdatasList.
        /// </summary>
        public global::System.Collections.Generic.IList<SDataStruct> ResSummary { get { return SdatasList; } }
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

        /// <summary>
        /// Appends and invalidates the cached size; entries are written in the order they were
        /// added.
        /// </summary>
        public void AddSDatas(SDataStruct value)
        {
            sdatas_.Add(value);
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

            {
                // The equipment body is counted even when hasEquip is false. Example: a 10-byte
                // body adds 1 tag byte + 1 length byte + 10 = 12.
                int messageSize = Equip_.SerializedSize();
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) 
                    + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
            }

            foreach (SDataStruct element in SdatasList)
            {
                {
                    int messageSize = element.SerializedSize();
                    size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(3) 
                        + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
                }
            }

            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output)
        {
            // Fills the size cache first; the write order below must match SerializedSize's
            // summing order.
            int dummy = SerializedSize();
            if (Retcode)
            {
                output.WriteInt32(1, RetcodeCode);
            }

            output.WriteTag(2, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) Equip_.SerializedSize());
            Equip_.WriteTo(output);
            foreach (SDataStruct element in SdatasList)
            {
                output.WriteTag(3, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input
		  , PacketDistributed packet)
        {
            // Fills the passed packet, which must be an SCEquipIncQua or the cast throws; the loop
            // ends when ReadTag returns 0 at the end of input.
            SCEquipIncQua builder = (SCEquipIncQua) packet;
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
                    // Tag 18 (field 2, length-delimited) replaces Equip_ with a newly read message
                    // on every occurrence.
                    case 18:
                        {
                            EquipmentInfo subBuilder = new EquipmentInfo();
                            input.ReadMessage(subBuilder);
                            builder.Equip_ = subBuilder;
                            break;
                        }
                    // Tag 26 is field 3, length-delimited; each occurrence adds one list entry.
                    case 26:
                        {
                            SDataStruct subBuilder = new SDataStruct();
                            input.ReadMessage(subBuilder);
                            builder.AddSDatas(subBuilder);
                            break;
                        }
                    // Unrecognised tags are consumed and dropped so the read can continue.
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// The equipment message is checked only if set; the list is then checked element by
        /// element, and an empty list passes.
        /// </summary>
        public override bool IsInitialized()
        {
            if (Equip && !Equip_.IsInitialized()) return false;
            foreach (SDataStruct element in SdatasList)
            {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    }
}
