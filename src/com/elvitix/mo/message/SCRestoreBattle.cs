/*
 * Carries two lists of ChsHeroState (fields 1 and 2) and two optional int32 max-HP values (fields
 * 3 and 4), and converts them to and from the protobuf wire format. List entries are appended
 * through AddMy_hero_state and AddHis_hero_state. The HP values go through their setters or
 * aliases. Every change clears the cached size. SerializedSize and WriteTo walk the fields in the
 * same order: all field 1 entries, then field 2, then 3 and 4. IsInitialized checks only the list
 * entries.
 */
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message {
    [global::System.Serializable]
    public  class SCRestoreBattle : PacketDistributed {


        public const int MY_HERO_STATE_FIELD_NUMBER = 1;
        /// <summary>
        /// Backs field 1. It is exposed read-only through MyHeroStateList, and AddMy_hero_state is
        /// the only way to add to it.
        /// </summary>
        private global::Google.ProtocolBuffers.Collections.PopsicleList<ChsHeroState> myHeroState_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<ChsHeroState>();

        public const int HIS_HERO_STATE_FIELD_NUMBER = 2;
        /// <summary>
        /// Backs field 2, with the same access rules as the field 1 list.
        /// </summary>
        private global::Google.ProtocolBuffers.Collections.PopsicleList<ChsHeroState> hisHeroState_ = new global::Google.ProtocolBuffers.Collections.PopsicleList<ChsHeroState>();

        public const int MY_MAX_HP_FIELD_NUMBER = 3;
        private bool hasMyMaxHp;
        private int myMaxHp_;

        public const int HIS_MAX_HP_FIELD_NUMBER = 4;
        private bool hasHisMaxHp;
        private int hisMaxHp_;

        private int memoizedSerializedSize = -1;

        public global::System.Collections.Generic.IList<ChsHeroState> MyHeroStateList {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(myHeroState_); }
        }

        /// <summary>
        /// my_herostateLength and his_herostateLength are aliases for the two list counts.
        /// </summary>
        public int my_herostateLength { get { return MyHeroStateCount; } }
        public int MyHeroStateCount {
            get { return myHeroState_.Count; }
        }
        /// <summary>
        /// index must be in 0 to MyHeroStateCount - 1.
        /// </summary>
        public ChsHeroState GetMy_hero_state(int index) {
            return myHeroState_[index];
        }

        /// <summary>
        /// Appends and clears the cached size. Appending the same ChsHeroState twice stores it
        /// twice.
        /// </summary>
        public void AddMy_hero_state(ChsHeroState value) {
            myHeroState_.Add(value);
            memoizedSerializedSize = -1;
        }

        public global::System.Collections.Generic.IList<ChsHeroState> HisHeroStateList {
            get { return global::Google.ProtocolBuffers.Collections.Lists.AsReadOnly(hisHeroState_); }
        }

        public int his_herostateLength { get { return HisHeroStateCount; } }
        public int HisHeroStateCount {
            get { return hisHeroState_.Count; }
        }
        public ChsHeroState GetHis_hero_state(int index) {
            return hisHeroState_[index];
        }

        public void AddHis_hero_state(ChsHeroState value) {
            hisHeroState_.Add(value);
            memoizedSerializedSize = -1;
        }

        public bool HasMyMaxHp {
            get { return hasMyMaxHp; }
        }

        /// <summary>
        /// m_MyTotalHp and m_HisTotalHp are aliases for MyMaxHp and HisMaxHp. They write through
        /// the setters, so they also set the presence flags.
        /// </summary>
        public int m_MyTotalHp { get { return MyMaxHp; } set { MyMaxHp = value; } }
        public int MyMaxHp {
            get { return myMaxHp_; }
            set { SetMy_max_hp(value); }
        }

        public void SetMy_max_hp(int value) {
            hasMyMaxHp = true;
            memoizedSerializedSize = -1;
            myMaxHp_ = value;
        }

        public bool HasHisMaxHp {
            get { return hasHisMaxHp; }
        }

        public int m_HisTotalHp { get { return HisMaxHp; } set { HisMaxHp = value; } }
        public int HisMaxHp {
            get { return hisMaxHp_; }
            set { SetHis_max_hp(value); }
        }

        public void SetHis_max_hp(int value) {
            hasHisMaxHp = true;
            memoizedSerializedSize = -1;
            hisMaxHp_ = value;
        }

        public override int SerializedSize() {
            // The size is computed and then served from memoizedSerializedSize until a setter
            // resets it.
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            size = 0;
            foreach (ChsHeroState element in MyHeroStateList) {
                int subsize = element.SerializedSize();
                // Each list entry pays a one-byte tag, a varint length and its body. Two field 1
                // entries of 12 bytes each add 2 × (1 + 1 + 12) = 28. MyMaxHp 5000 then adds 1 + 2
                // = 3 bytes.
                size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            }
            foreach (ChsHeroState element in HisHeroStateList) {
                int subsize = element.SerializedSize();
                size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            }
            if (HasMyMaxHp) {
                size += pb::CodedOutputStream.ComputeInt32Size(3, MyMaxHp);
            }
            if (HasHisMaxHp) {
                size += pb::CodedOutputStream.ComputeInt32Size(4, HisMaxHp);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            // Entries of both lists are written in list order, with the same tag, length and body
            // counted in SerializedSize, before the two HP fields.
            foreach (ChsHeroState element in MyHeroStateList) {
                output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
            foreach (ChsHeroState element in HisHeroStateList) {
                output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
            if (HasMyMaxHp) {
                output.WriteInt32(3, MyMaxHp);
            }
            if (HasHisMaxHp) {
                output.WriteInt32(4, HisMaxHp);
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCRestoreBattle builder = (SCRestoreBattle)extensionRegistry;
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
                    // Tags 10 and 18 are fields 1 and 2, length-delimited. Each one is read into a
                    // new ChsHeroState and appended to its own list.
                    case 10: {
                            ChsHeroState subMessage = new ChsHeroState();
                            input.ReadMessage(subMessage);
                            builder.AddMy_hero_state(subMessage);
                            break;
                        }
                    case 18: {
                            ChsHeroState subMessage = new ChsHeroState();
                            input.ReadMessage(subMessage);
                            builder.AddHis_hero_state(subMessage);
                            break;
                        }
                    // Tags 24 and 32 are varint fields 3 and 4. If one repeats, the later value
                    // overwrites the earlier.
                    case 24: {
                            builder.MyMaxHp = input.ReadInt32();
                            break;
                        }
                    case 32: {
                            builder.HisMaxHp = input.ReadInt32();
                            break;
                        }
                }
            }
        }


        /// <summary>
        /// The HP fields are optional. Only the list entries are checked, and a single
        /// uninitialized entry in either list fails the message.
        /// </summary>
        public override bool IsInitialized() {
            foreach (ChsHeroState element in MyHeroStateList) {
                if (!element.IsInitialized()) {
                    return false;
                }
            }
            foreach (ChsHeroState element in HisHeroStateList) {
                if (!element.IsInitialized()) {
                    return false;
                }
            }
            return true;
        }
    }

}
