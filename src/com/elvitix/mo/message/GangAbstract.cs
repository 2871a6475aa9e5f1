/*
 * Carries a summary of one gang, numbered 1 to 13 on the wire: numeric fields such as level,
 * member count, force, point and contribution, plus text fields for name, declaration, president
 * and server. Each field pairs a value with a presence flag. The setters, and the properties
 * behind them, raise the flag and clear the cached size, while SerializedSize and WriteTo emit
 * only flagged fields in the same ascending order. MergeFrom decodes tags into the instance it is
 * given. Many extra properties are plain aliases that read and write one of these fields, so
 * setting an alias marks that field present.
 */
namespace com.elvitix.mo.message
{
    using Google.ProtocolBuffers;
    using System;

    [Serializable]
    public class GangAbstract : PacketDistributed
    {
        public const int kIdFieldNumber = 1;
        public const int kNameFieldNumber = 2;
        public const int kLvFieldNumber = 3;
        public const int kMemberCountFieldNumber = 4;
        public const int kDeclarationFieldNumber = 5;
        public const int kPresidentFieldNumber = 6;
        public const int kLimit_lvFieldNumber = 7;
        public const int kForceFieldNumber = 8;
        public const int kServerFieldNumber = 9;
        public const int kPointFieldNumber = 10;
        public const int kContributionFieldNumber = 11;
        /// <summary>
        /// Presence flag for field 1. SetId sets it, and the gangId property and its three aliases
        /// all reach SetId.
        /// </summary>
        private bool _hasGangId;
        private int _gangId;
        private bool _hasName;
        private bool _hasLv;
        private int _lv;
        private bool _hasMemberCount;
        private int _memberCount;
        private bool _hasDeclaration;
        private bool _hasPresident;
        private bool _hasLimit_lv;
        private int _limit_lv;
        private bool _hasForce;
        private int _force;
        private bool _hasServer;
        private bool _hasPoint;
        private int _point;
        private bool _hasContribution;
        private int _contribution;
        /// <summary>
        /// Strings start empty rather than null, so the getters return "" for a field that was
        /// never set while its presence flag stays false.
        /// </summary>
        private string _name = string.Empty;
        private string _declaration = string.Empty;
        private string _president = string.Empty;
        private string _server = string.Empty;
        /// <summary>
        /// -1 means the size has not been computed yet. The setters clear this cache.
        /// </summary>
        private int _memoizedSerializedSize = -1;

        public override bool IsInitialized() => 
            true;

        /// <summary>
        /// Backing value and presence flag for field 12. Unlike fields 1 to 11 they have no SetX
        /// method, and MergeFrom writes them directly.
        /// </summary>
        private bool hasWinCount_;
        private int winCount_;
        /// <summary>Field 12, which the client reads and no other field of this message holds.</summary>
        public int winCount { get { return winCount_; } set { hasWinCount_ = true; winCount_ = value; _memoizedSerializedSize = -1; } }
        /// <summary>
        /// Backing value and presence flag for field 13, handled the same way as field 12.
        /// </summary>
        private bool hasM_iPartyAverageLevel_;
        private int m_iPartyAverageLevel_;
        /// <summary>Field 13, which the client reads and no other field of this message holds.</summary>
        public int m_iPartyAverageLevel { get { return m_iPartyAverageLevel_; } set { hasM_iPartyAverageLevel_ = true; m_iPartyAverageLevel_ = value; _memoizedSerializedSize = -1; } }
        public override int SerializedSize()
        {
            // After the first call, this value is reused until a setter clears it.
            int memoizedSerializedSize = _memoizedSerializedSize;
            if (memoizedSerializedSize != -1)
            {
                return memoizedSerializedSize;
            }
            int num = 0;
            if (hasGangId)
            {
                num += CodedOutputStream.ComputeInt32Size(1, gangId);
            }
            // String size is a tag byte, a varint of the UTF-8 byte length, then the bytes. For
            // example, Name "abc" adds 1 + 1 + 3 = 5.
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
            if (hasLimit_lv)
            {
                num += CodedOutputStream.ComputeInt32Size(7, limit_lv);
            }
            if (hasForce)
            {
                num += CodedOutputStream.ComputeInt32Size(8, force);
            }
            if (hasServer)
            {
                num += CodedOutputStream.ComputeStringSize(9, this.Server);
            }
            if (hasPoint)
            {
                num += CodedOutputStream.ComputeInt32Size(10, point);
            }
            if (hasContribution)
            {
                num += CodedOutputStream.ComputeInt32Size(11, contribution);
            }
            // Fields 12 and 13 follow the same rule and are counted only when their presence flags
            // are set.
            if (hasWinCount_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(12, winCount_);
            if (hasM_iPartyAverageLevel_) num += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(13, m_iPartyAverageLevel_);
            _memoizedSerializedSize = num;
            return num;
        }

        /// <summary>
        /// Like every setter here, this overwrites any earlier value and leaves the field present.
        /// No method shown clears a presence flag.
        /// </summary>
        public void SetContribution(int value)
        {
            _contribution = value;
            _hasContribution = true;
            _memoizedSerializedSize = -1;
        }

        public void SetDeclaration(string value)
        {
            _hasDeclaration = true;
            _memoizedSerializedSize = -1;
            _declaration = value;
        }

        public void SetForce(int value)
        {
            _force = value;
            _hasForce = true;
            _memoizedSerializedSize = -1;
        }

        public void SetId(int value)
        {
            _hasGangId = true;
            _memoizedSerializedSize = -1;
            _gangId = value;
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

        public void SetPoint(int value)
        {
            _point = value;
            _hasPoint = true;
            _memoizedSerializedSize = -1;
        }

        public void SetPresident(string value)
        {
            _president = value;
            _hasPresident = true;
            _memoizedSerializedSize = -1;
        }

        public void SetServer(string value)
        {
            _server = value;
            _hasServer = true;
            _memoizedSerializedSize = -1;
        }

        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed _result)
        {
            GangAbstract abstract2 = (GangAbstract) _result;
            // The cache is cleared once up front because the cases for fields 12 and 13 store into
            // backing fields directly. That skips the setters that would otherwise clear it.
            abstract2._memoizedSerializedSize = -1;
            while (true)
            {
                uint num = input.ReadTag();
                // Tag is the field number shifted left three bits, ORed with the wire type. Varint
                // fields use type 0 (field 4 gives 0x20, field 10 gives 80) and string fields use
                // type 2 (field 2 gives 0x12, field 6 gives 50, field 9 gives 0x4a).
                switch (num)
                {
                    case 0:
                        // ReadTag gives 0 once the input is exhausted. That ends the merge and
                        // returns the same object that was passed in.
                        return abstract2;

                    case 8:
                        abstract2.gangId = input.ReadInt32();
                        break;

                    case 0x12:
                        // Assigned through the Name property, so SetName marks the field present.
                        // If field 2 appears twice, the last string read wins.
                        abstract2.Name = input.ReadString();
                        break;

                    case 0x18:
                        abstract2.lv = input.ReadInt32();
                        break;

                    case 0x20:
                        abstract2.memberCount = input.ReadInt32();
                        break;

                    case 0x2a:
                        abstract2.Declaration = input.ReadString();
                        break;

                    case 50:
                        abstract2.President = input.ReadString();
                        break;

                    case 0x38:
                        abstract2.limit_lv = input.ReadInt32();
                        break;

                    case 0x40:
                        abstract2.force = input.ReadInt32();
                        break;

                    case 0x4a:
                        abstract2.Server = input.ReadString();
                        break;

                    case 80:
                        abstract2.point = input.ReadInt32();
                        break;

                    case 0x58:
                        abstract2.contribution = input.ReadInt32();
                        break;
                    // 96 is field 12 and 104 is field 13, both varints. They raise their flags by
                    // hand because no setter is called.
                    case 96: { abstract2.hasWinCount_ = true; abstract2.winCount_ = input.ReadInt32(); break; }
                    case 104: { abstract2.hasM_iPartyAverageLevel_ = true; abstract2.m_iPartyAverageLevel_ = input.ReadInt32(); break; }
                    // Unknown tags are skipped, and their contents are not kept anywhere.
                    default: { input.SkipField(num); break; }
                }
            }
        }

        public override void WriteTo(CodedOutputStream output)
        {
            int num = this.SerializedSize();
            if (hasGangId)
            {
                output.WriteInt32(1, gangId);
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
            if (hasLimit_lv)
            {
                output.WriteInt32(7, limit_lv);
            }
            if (hasForce)
            {
                output.WriteInt32(8, force);
            }
            if (hasServer)
            {
                output.WriteString(9, this.Server);
            }
            if (hasPoint)
            {
                output.WriteInt32(10, point);
            }
            if (hasContribution)
            {
                output.WriteInt32(11, contribution);
            }
            // Fields 12 and 13 are written last, after field 11, which keeps the output in
            // ascending field order.
            if (hasWinCount_) output.WriteInt32(12, winCount_);
            if (hasM_iPartyAverageLevel_) output.WriteInt32(13, m_iPartyAverageLevel_);
        }

        /// <summary>
        /// mContribution and m_iContribution are aliases for field 11. Reading or writing either
        /// goes through contribution and SetContribution.
        /// </summary>
        public int mContribution { get { return contribution; } set { contribution = value; } }
        public int m_iContribution { get { return contribution; } set { contribution = value; } }
        public int contribution
        {
            get => 
                _contribution;
            set
            {
                this.SetContribution(value);
            }
        }

        public bool hasContribution
        {
            get => 
                _hasContribution;
        }

        /// <summary>
        /// notice and purpose both map to Declaration, field 5, so they always hold the same text
        /// and share one presence flag.
        /// </summary>
        public string notice { get { return Declaration; } set { Declaration = value; } }
        public string purpose { get { return Declaration; } set { Declaration = value; } }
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

        public int force
        {
            get => 
                _force;
            set
            {
                this.SetForce(value);
            }
        }

        public bool hasForce
        {
            get => 
                _hasForce;
        }

        public bool hasGangId
        {
            get => 
                _hasGangId;
        }

        /// <summary>
        /// gid, guildid and id are three names for gangId, field 1. Writing any of them calls SetId
        /// and sets hasGangId.
        /// </summary>
        public int gid { get { return gangId; } set { gangId = value; } }
        public int guildid { get { return gangId; } set { gangId = value; } }
        public int id { get { return gangId; } set { gangId = value; } }
        public int gangId
        {
            get => 
                _gangId;
            set
            {
                this.SetId(value);
            }
        }

        public bool hasLimit_lv
        {
            get => 
                _hasLimit_lv;
        }

        /// <summary>
        /// limitLv, limitlv and needLV all forward to limit_lv, field 7.
        /// </summary>
        public int limitLv { get { return limit_lv; } set { limit_lv = value; } }
        public int limitlv { get { return limit_lv; } set { limit_lv = value; } }
        public int needLV { get { return limit_lv; } set { limit_lv = value; } }
        public int limit_lv
        {
            get => 
                _limit_lv;
            set
            {
                this.SetLimit_lv(value);
            }
        }

        public bool hasLv
        {
            get => 
                _hasLv;
        }

        /// <summary>
        /// level and m_iLevel alias lv, field 3.
        /// </summary>
        public int level { get { return lv; } set { lv = value; } }
        public int m_iLevel { get { return lv; } set { lv = value; } }
        public int lv
        {
            get => 
                _lv;
            set
            {
                this.SetLv(value);
            }
        }

        public bool hasMemberCount
        {
            get => 
                _hasMemberCount;
        }

        /// <summary>
        /// Four aliases for memberCount, field 4. They share one value and one presence flag.
        /// </summary>
        public int membernum { get { return memberCount; } set { memberCount = value; } }
        public int membership { get { return memberCount; } set { memberCount = value; } }
        public int m_iMemberCount { get { return memberCount; } set { memberCount = value; } }
        public int m_iCurMemberCount { get { return memberCount; } set { memberCount = value; } }
        public int memberCount
        {
            get => 
                _memberCount;
            set
            {
                this.SetMemberCount(value);
            }
        }

        public bool hasName
        {
            get => 
                _hasName;
        }

        /// <summary>
        /// name, gangName, m_sName and m_sShortName all read and write the same Name field, so a
        /// short name is not stored separately from the name.
        /// </summary>
        public string name { get { return Name; } set { Name = value; } }
        public string gangName { get { return Name; } set { Name = value; } }
        public string m_sName { get { return Name; } set { Name = value; } }
        public string m_sShortName { get { return Name; } set { Name = value; } }
        public string Name
        {
            get => 
                _name;
            set
            {
                this.SetName(value);
            }
        }

        public bool hasPoint
        {
            get => 
                _hasPoint;
        }

        /// <summary>
        /// gangHeat aliases point, field 10.
        /// </summary>
        public int gangHeat { get { return point; } set { point = value; } }
        public int point
        {
            get => 
                _point;
            set
            {
                this.SetPoint(value);
            }
        }

        public bool hasPresident
        {
            get => 
                _hasPresident;
        }

        /// <summary>
        /// chiefname, presidentName and m_sRulerName all forward to President, field 6.
        /// </summary>
        public string chiefname { get { return President; } set { President = value; } }
        public string presidentName { get { return President; } set { President = value; } }
        public string m_sRulerName { get { return President; } set { President = value; } }
        public string President
        {
            get => 
                _president;
            set
            {
                this.SetPresident(value);
            }
        }

        public bool hasServer
        {
            get => 
                _hasServer;
        }

        /// <summary>
        /// serverName aliases Server, field 9.
        /// </summary>
        public string serverName { get { return Server; } set { Server = value; } }
        public string Server
        {
            get => 
                _server;
            set
            {
                this.SetServer(value);
            }
        }
    }
}
