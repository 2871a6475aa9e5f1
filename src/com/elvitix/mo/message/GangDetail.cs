/*
 * Carries the detailed record of one gang in seventeen optional fields: id, name, level, member
 * count, declaration, president, rank, wealth, two building levels, a level limit, a building
 * upgrade id and its end time, fight, and the integers numbered 15 to 17. Each field has a value,
 * a presence flag and a setter that raises the flag and clears the cached size. SerializedSize and
 * WriteTo emit only flagged fields, in ascending field order. MergeFrom decodes input into the
 * given instance through the same setters. Alias properties such as hall_lv, dojo_lv and
 * storage_lv read and write the underlying fields.
 */
namespace com.elvitix.mo.message
{
    using Google.ProtocolBuffers;
    using System;

    [Serializable]
    public class GangDetail : PacketDistributed
    {
        public const int kIdFieldNumber = 1;
        public const int kNameFieldNumber = 2;
        public const int kLvFieldNumber = 3;
        public const int kMemberCountFieldNumber = 4;
        public const int kDeclarationFieldNumber = 5;
        public const int kPresidentFieldNumber = 6;
        public const int kRankFieldNumber = 7;
        public const int kWealthFieldNumber = 8;
        public const int kWg_lvFieldNumber = 9;
        public const int kCk_lvFieldNumber = 10;
        public const int kLimit_lvFieldNumber = 11;
        public const int kUpd_build_idFieldNumber = 12;
        public const int kUpd_build_endtimeFieldNumber = 13;
        public const int kFightFieldNumber = 14;
        public const int kDarkFireFieldNumber = 15;
        /// <summary>
        /// Field numbers 16 and 17 are above 15, so their tags take two bytes on the wire instead
        /// of one.
        /// </summary>
        public const int kAutoJoinFieldNumber = 0x10;
        public const int kGangBattleRankFieldNumber = 0x11;
        private bool _hasId;
        private int _id;
        private bool _hasName;
        private bool _hasLv;
        private int _lv;
        private bool _hasMemberCount;
        private int _memberCount;
        private bool _hasDeclaration;
        private bool _hasPresident;
        private bool _hasRank;
        private int _rank;
        private bool _hasWealth;
        private int _wealth;
        private bool _hasWg_lv;
        private int _wg_lv;
        private bool _hasCk_lv;
        private int _ck_lv;
        private bool _hasLimit_lv;
        private int _limit_lv;
        private bool _hasUpd_build_id;
        private int _upd_build_id;
        private bool _hasUpd_build_endtime;
        /// <summary>
        /// The only 64-bit field here. It is sized, written and read as int64 rather than int32.
        /// </summary>
        private long _upd_build_endtime;
        private bool _hasFight;
        private int _fight;
        private bool _hasDarkFire;
        private int _darkFire;
        private bool _hasAutoJoin;
        private int _autoJoin;
        private bool _hasGangBattleRank;
        private int _gangBattleRank;
        /// <summary>
        /// Strings start empty, so the getters give "" for unset text while the presence flags
        /// remain false.
        /// </summary>
        private string _name = string.Empty;
        private string _declaration = string.Empty;
        private string _president = string.Empty;
        /// <summary>
        /// -1 marks the size as not yet computed. Every SetX call puts it back to -1.
        /// </summary>
        private int _memoizedSerializedSize = -1;

        public override bool IsInitialized() => 
            true;

        public override int SerializedSize()
        {
            // Once cached, this value is returned until a field is set, which resets it.
            int memoizedSerializedSize = _memoizedSerializedSize;
            if (memoizedSerializedSize != -1)
            {
                return memoizedSerializedSize;
            }
            int num = 0;
            if (hasId)
            {
                // Example: id 5 costs 2 bytes (tag 0x08 plus one varint byte), while id 200 needs
                // a two-byte varint and costs 3.
                num += CodedOutputStream.ComputeInt32Size(1, id);
            }
            if (hasName)
            {
                num += CodedOutputStream.ComputeStringSize(2, this.Name);
            }
            if (hasLv)
            {
                num += CodedOutputStream.ComputeInt32Size(3, lv);
            }
            if (hasMemberCount)
            {
                num += CodedOutputStream.ComputeInt32Size(4, memberCount);
            }
            if (hasDeclaration)
            {
                num += CodedOutputStream.ComputeStringSize(5, this.Declaration);
            }
            if (hasPresident)
            {
                num += CodedOutputStream.ComputeStringSize(6, this.President);
            }
            if (hasRank)
            {
                num += CodedOutputStream.ComputeInt32Size(7, rank);
            }
            if (hasWealth)
            {
                num += CodedOutputStream.ComputeInt32Size(8, wealth);
            }
            if (hasWg_lv)
            {
                num += CodedOutputStream.ComputeInt32Size(9, wg_lv);
            }
            if (hasCk_lv)
            {
                num += CodedOutputStream.ComputeInt32Size(10, ck_lv);
            }
            if (hasLimit_lv)
            {
                num += CodedOutputStream.ComputeInt32Size(11, limit_lv);
            }
            if (hasUpd_build_id)
            {
                num += CodedOutputStream.ComputeInt32Size(12, upd_build_id);
            }
            if (hasUpd_build_endtime)
            {
                // A value below 2^35 fits in 5 varint bytes, so with the tag byte this adds 6. A
                // negative value costs 10 value bytes.
                num += CodedOutputStream.ComputeInt64Size(13, upd_build_endtime);
            }
            if (hasFight)
            {
                num += CodedOutputStream.ComputeInt32Size(14, fight);
            }
            if (hasDarkFire)
            {
                num += CodedOutputStream.ComputeInt32Size(15, darkFire);
            }
            if (hasAutoJoin)
            {
                // The tag for field 16 is 128, which is a two-byte varint, so an autoJoin of 1
                // adds 3 bytes rather than 2.
                num += CodedOutputStream.ComputeInt32Size(0x10, autoJoin);
            }
            if (hasGangBattleRank)
            {
                num += CodedOutputStream.ComputeInt32Size(0x11, gangBattleRank);
            }
            _memoizedSerializedSize = num;
            return num;
        }

        /// <summary>
        /// Like every setter here, this overwrites the value and leaves the field present. No
        /// method shown clears a presence flag.
        /// </summary>
        public void SetAutoJoin(int value)
        {
            _autoJoin = value;
            _hasAutoJoin = true;
            _memoizedSerializedSize = -1;
        }

        public void SetCk_lv(int value)
        {
            _hasCk_lv = true;
            _memoizedSerializedSize = -1;
            _ck_lv = value;
        }

        public void SetDarkFire(int value)
        {
            _darkFire = value;
            _hasDarkFire = true;
            _memoizedSerializedSize = -1;
        }

        public void SetDeclaration(string value)
        {
            _hasDeclaration = true;
            _memoizedSerializedSize = -1;
            _declaration = value;
        }

        public void SetFight(int value)
        {
            _hasFight = true;
            _memoizedSerializedSize = -1;
            _fight = value;
        }

        public void SetGangBattleRank(int value)
        {
            _gangBattleRank = value;
            _hasGangBattleRank = true;
            _memoizedSerializedSize = -1;
        }

        public void SetId(int value)
        {
            _hasId = true;
            _memoizedSerializedSize = -1;
            _id = value;
        }

        public void SetLimit_lv(int value)
        {
            _hasLimit_lv = true;
            _memoizedSerializedSize = -1;
            _limit_lv = value;
        }

        public void SetLv(int value)
        {
            _lv = value;
            _hasLv = true;
            _memoizedSerializedSize = -1;
        }

        public void SetMemberCount(int value)
        {
            _hasMemberCount = true;
            _memoizedSerializedSize = -1;
            _memberCount = value;
        }

        public void SetName(string value)
        {
            _hasName = true;
            _memoizedSerializedSize = -1;
            _name = value;
        }

        public void SetPresident(string value)
        {
            _hasPresident = true;
            _memoizedSerializedSize = -1;
            _president = value;
        }

        public void SetRank(int value)
        {
            _hasRank = true;
            _memoizedSerializedSize = -1;
            _rank = value;
        }

        public void SetUpd_build_endtime(long value)
        {
            _hasUpd_build_endtime = true;
            _memoizedSerializedSize = -1;
            _upd_build_endtime = value;
        }

        public void SetUpd_build_id(int value)
        {
            _upd_build_id = value;
            _hasUpd_build_id = true;
            _memoizedSerializedSize = -1;
        }

        public void SetWealth(int value)
        {
            _hasWealth = true;
            _memoizedSerializedSize = -1;
            _wealth = value;
        }

        public void SetWg_lv(int value)
        {
            _hasWg_lv = true;
            _memoizedSerializedSize = -1;
            _wg_lv = value;
        }

        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed _result)
        {
            GangDetail detail = (GangDetail) _result;
            while (true)
            {
                uint num = input.ReadTag();
                // Varint fields arrive as the field number shifted left three bits (8, 0x18, 0x20,
                // 0x38 and so on up to 120). String fields add wire type 2 (0x12, 0x2a, 50). A tag
                // of 0 means the input is exhausted and ends the loop.
                switch (num)
                {
                    case 0:
                        return detail;

                    case 8:
                        // Each assignment goes through a property setter, so the field becomes
                        // present and the cached size is cleared. Repeated occurrences keep the
                        // last value.
                        detail.id = input.ReadInt32();
                        break;

                    case 0x12:
                        detail.Name = input.ReadString();
                        break;

                    case 0x18:
                        detail.lv = input.ReadInt32();
                        break;

                    case 0x20:
                        detail.memberCount = input.ReadInt32();
                        break;

                    case 0x2a:
                        detail.Declaration = input.ReadString();
                        break;

                    case 50:
                        detail.President = input.ReadString();
                        break;

                    case 0x38:
                        detail.rank = input.ReadInt32();
                        break;

                    case 0x40:
                        detail.wealth = input.ReadInt32();
                        break;

                    case 0x48:
                        detail.wg_lv = input.ReadInt32();
                        break;

                    case 80:
                        detail.ck_lv = input.ReadInt32();
                        break;

                    case 0x58:
                        detail.limit_lv = input.ReadInt32();
                        break;

                    case 0x60:
                        detail.upd_build_id = input.ReadInt32();
                        break;

                    case 0x68:
                        // Field 13 is read as int64, so values outside the int32 range are kept
                        // whole.
                        detail.upd_build_endtime = input.ReadInt64();
                        break;

                    case 0x70:
                        detail.fight = input.ReadInt32();
                        break;

                    case 120:
                        detail.darkFire = input.ReadInt32();
                        break;

                    // 0x80 and 0x88 are fields 16 and 17. ReadTag returns the decoded tag, so the
                    // two-byte wire encoding does not show up in these case values.
                    case 0x80:
                        detail.autoJoin = input.ReadInt32();
                        break;

                    case 0x88:
                        detail.gangBattleRank = input.ReadInt32();
                        break;

                    // Any other field is skipped by its wire type.
                    default:
                        input.SkipField(num);
                        break;
                }
            }
        }

        public override void WriteTo(CodedOutputStream output)
        {
            int num = this.SerializedSize();
            if (hasId)
            {
                output.WriteInt32(1, id);
            }
            if (hasName)
            {
                output.WriteString(2, this.Name);
            }
            if (hasLv)
            {
                output.WriteInt32(3, lv);
            }
            if (hasMemberCount)
            {
                output.WriteInt32(4, memberCount);
            }
            if (hasDeclaration)
            {
                output.WriteString(5, this.Declaration);
            }
            if (hasPresident)
            {
                output.WriteString(6, this.President);
            }
            if (hasRank)
            {
                output.WriteInt32(7, rank);
            }
            if (hasWealth)
            {
                output.WriteInt32(8, wealth);
            }
            if (hasWg_lv)
            {
                output.WriteInt32(9, wg_lv);
            }
            if (hasCk_lv)
            {
                output.WriteInt32(10, ck_lv);
            }
            if (hasLimit_lv)
            {
                output.WriteInt32(11, limit_lv);
            }
            if (hasUpd_build_id)
            {
                output.WriteInt32(12, upd_build_id);
            }
            if (hasUpd_build_endtime)
            {
                output.WriteInt64(13, upd_build_endtime);
            }
            if (hasFight)
            {
                output.WriteInt32(14, fight);
            }
            if (hasDarkFire)
            {
                output.WriteInt32(15, darkFire);
            }
            // Fields 16 and 17 are written last, after field 15, which keeps the output in
            // ascending field order.
            if (hasAutoJoin)
            {
                output.WriteInt32(0x10, autoJoin);
            }
            if (hasGangBattleRank)
            {
                output.WriteInt32(0x11, gangBattleRank);
            }
        }

        public int autoJoin
        {
            get => 
                _autoJoin;
            set
            {
                this.SetAutoJoin(value);
            }
        }

        /// <summary>
        /// Reports whether autoJoin was set or decoded, even when its value is 0. WriteTo uses it
        /// to decide whether to emit field 16.
        /// </summary>
        public bool hasAutoJoin
        {
            get => 
                _hasAutoJoin;
        }

        /// <summary>
        /// storage_lv aliases ck_lv, field 10, and sets the same presence flag.
        /// </summary>
        public int storage_lv { get { return ck_lv; } set { ck_lv = value; } }
        public int ck_lv
        {
            get => 
                _ck_lv;
            set
            {
                this.SetCk_lv(value);
            }
        }

        public bool hasCk_lv
        {
            get => 
                _hasCk_lv;
        }

        public int darkFire
        {
            get => 
                _darkFire;
            set
            {
                this.SetDarkFire(value);
            }
        }

        public bool hasDarkFire
        {
            get => 
                _hasDarkFire;
        }

        /// <summary>
        /// dec aliases Declaration, field 5.
        /// </summary>
        public string dec { get { return Declaration; } set { Declaration = value; } }
        public string Declaration
        {
            get => 
                _declaration;
            set
            {
                this.SetDeclaration(value);
            }
        }

        public bool hasDeclaration
        {
            get => 
                _hasDeclaration;
        }

        /// <summary>
        /// force and fight are one value, field 14. Setting either marks hasFight.
        /// </summary>
        public int force { get { return fight; } set { fight = value; } }
        public int fight
        {
            get => 
                _fight;
            set
            {
                this.SetFight(value);
            }
        }

        public bool hasFight
        {
            get => 
                _hasFight;
        }

        /// <summary>
        /// battle_rank aliases gangBattleRank, field 17.
        /// </summary>
        public int battle_rank { get { return gangBattleRank; } set { gangBattleRank = value; } }
        public int gangBattleRank
        {
            get => 
                _gangBattleRank;
            set
            {
                this.SetGangBattleRank(value);
            }
        }

        public bool hasGangBattleRank
        {
            get => 
                _hasGangBattleRank;
        }

        public int id
        {
            get => 
                _id;
            set
            {
                this.SetId(value);
            }
        }

        public bool hasId
        {
            get => 
                _hasId;
        }

        public int limit_lv
        {
            get => 
                _limit_lv;
            set
            {
                this.SetLimit_lv(value);
            }
        }

        public bool hasLimit_lv
        {
            get => 
                _hasLimit_lv;
        }

        /// <summary>
        /// hall_lv aliases lv, field 3.
        /// </summary>
        public int hall_lv { get { return lv; } set { lv = value; } }
        public int lv
        {
            get => 
                _lv;
            set
            {
                this.SetLv(value);
            }
        }

        public bool hasLv
        {
            get => 
                _hasLv;
        }

        public int memberCount
        {
            get => 
                _memberCount;
            set
            {
                this.SetMemberCount(value);
            }
        }

        public bool hasMemberCount
        {
            get => 
                _hasMemberCount;
        }

        /// <summary>
        /// name aliases Name, field 2.
        /// </summary>
        public string name { get { return Name; } set { Name = value; } }
        public string Name
        {
            get => 
                _name;
            set
            {
                this.SetName(value);
            }
        }

        public bool hasName
        {
            get => 
                _hasName;
        }

        /// <summary>
        /// ower aliases President, field 6.
        /// </summary>
        public string ower { get { return President; } set { President = value; } }
        public string President
        {
            get => 
                _president;
            set
            {
                this.SetPresident(value);
            }
        }

        public bool hasPresident
        {
            get => 
                _hasPresident;
        }

        public int rank
        {
            get => 
                _rank;
            set
            {
                this.SetRank(value);
            }
        }

        public bool hasRank
        {
            get => 
                _hasRank;
        }

        /// <summary>
        /// upd_time aliases upd_build_endtime, field 13, and keeps its 64-bit type.
        /// </summary>
        public long upd_time { get { return upd_build_endtime; } set { upd_build_endtime = value; } }
        public long upd_build_endtime
        {
            get => 
                _upd_build_endtime;
            set
            {
                this.SetUpd_build_endtime(value);
            }
        }

        public bool hasUpd_build_endtime
        {
            get => 
                _hasUpd_build_endtime;
        }

        /// <summary>
        /// cur_build aliases upd_build_id, field 12.
        /// </summary>
        public int cur_build { get { return upd_build_id; } set { upd_build_id = value; } }
        public int upd_build_id
        {
            get => 
                _upd_build_id;
            set
            {
                this.SetUpd_build_id(value);
            }
        }

        public bool hasUpd_build_id
        {
            get => 
                _hasUpd_build_id;
        }

        public int wealth
        {
            get => 
                _wealth;
            set
            {
                this.SetWealth(value);
            }
        }

        public bool hasWealth
        {
            get => 
                _hasWealth;
        }

        /// <summary>
        /// dojo_lv aliases wg_lv, field 9.
        /// </summary>
        public int dojo_lv { get { return wg_lv; } set { wg_lv = value; } }
        public int wg_lv
        {
            get => 
                _wg_lv;
            set
            {
                this.SetWg_lv(value);
            }
        }

        public bool hasWg_lv
        {
            get => 
                _hasWg_lv;
        }
    }
}
