/*
 * Holds a reply with three optional fields (an int result code, an equip string and a hero id),
 * each with a presence flag, and encodes and decodes them in protocol buffer format. Each setter
 * sets its flag and clears the cached size. SerializedSize and WriteTo include only fields whose
 * flag is set, so an unset field takes no bytes. MergeFrom reads tags until end of input and sends
 * each value through the matching setter.
 */
namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public class SCChangeEquipRet : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        private bool hasRetCode;
        private int retCode_;
        private bool hasEquip;
        /// <summary>
        /// Starts as an empty string, but HasEquip stays false and nothing is written for field 2
        /// until SetEquip runs, even if the value set is empty.
        /// </summary>
        private string equip_ = string.Empty;
        public const int EquipFieldNumber = 2;
        private bool hasHeroID;
        private int heroID_;
        public const int HeroIDFieldNumber = 3;
        /// <summary>
        /// Cached encoded size, -1 until first computed; setters clear it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public SCChangeEquipRet() {
        }

        public bool HasRetCode {
            get { return this.hasRetCode; }
        }

        /// <summary>
        /// Result is an alias for RetCode; NewEquipList and hasNewEquip below likewise forward to
        /// Equip and HasEquip.
        /// </summary>
        public int Result { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }

        public bool hasNewEquip { get { return HasEquip; } }
        public bool HasEquip {
            get { return this.hasEquip; }
        }

        public string NewEquipList { get { return Equip; } set { Equip = value; } }
        public string Equip {
            get { return equip_; }
            set { SetEquip(value); }
        }

        public void SetEquip(string value) {
            hasEquip = true;
            memoizedSerializedSize = -1;
            equip_ = value;
        }

        public bool HasHeroID {
            get { return this.hasHeroID; }
        }

        public int HeroID {
            get { return heroID_; }
            set { SetHeroID(value); }
        }

        public void SetHeroID(int value) {
            hasHeroID = true;
            memoizedSerializedSize = -1;
            heroID_ = value;
        }

        /// <summary>
        /// Sums only the fields that are present. For example, RetCode 0, Equip "abc" and no hero
        /// id give 2 + (1 tag + 1 length + 3 UTF-8 bytes) = 7 bytes.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasRetCode) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            if (HasEquip) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(2, Equip);
            }
            if (HasHeroID) {
                size += Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, HeroID);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(Google.ProtocolBuffers.CodedOutputStream output) {
            int size = SerializedSize();
            // Fields go out in number order 1, 2, 3, and the set written is the same set that
            // SerializedSize counted.
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            if (HasEquip) {
                output.WriteString(2, Equip);
            }
            if (HasHeroID) {
                output.WriteInt32(3, HeroID);
            }
        }

        public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            SCChangeEquipRet thisRef = (SCChangeEquipRet) extensionRegistry;
            while (true) {
                // Tags 8, 18 and 24 are field 1 as a varint, field 2 as length-delimited data, and
                // field 3 as a varint; 0 marks end of input. A scalar field that appears again
                // overwrites the earlier value, so the last one read wins.
                uint tag = input.ReadTag();
                switch (tag) {
                case 0: {
                    return thisRef;
                }
                default: {
                    input.SkipField(tag);
                    break;
                }
                case 8: {
                    thisRef.RetCode = input.ReadInt32();
                    break;
                }
                case 18: {
                    thisRef.Equip = input.ReadString();
                    break;
                }
                case 24: {
                    thisRef.HeroID = input.ReadInt32();
                    break;
                }
                }
            }
        }

        /// <summary>
        /// Always true: no field here is required, and there are no nested messages to check.
        /// </summary>
        public override bool IsInitialized() {
            return true;
        }
    }
}
