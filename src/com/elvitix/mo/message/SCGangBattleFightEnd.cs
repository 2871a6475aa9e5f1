/*
 * Holds one message of up to eleven optional int32 and int64 fields and converts it to and from
 * the Protocol Buffers wire format through PacketDistributed's SerializedSize, WriteTo, MergeFrom
 * and IsInitialized overrides. Each field pairs a value with a presence flag, and only present
 * fields are counted and written, in ascending field-number order. MergeFrom reads tags until the
 * stream reports 0 and assigns known fields onto the target message. Fields 1 to 7 are assigned
 * through their Set methods. Fields 8 to 11 are assigned through their backing fields, after the
 * cached size has been cleared once at the start.
 */
using pb=Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
    [System.Serializable]
    public class SCGangBattleFightEnd : PacketDistributed {
        public bool HasSuccess{get{return hasSuccess;}}
        /// <summary>
        /// retCode, iResult and m_ret all read and write Success. Setting any of them marks field 1
        /// present, and the new value shows through the other two.
        /// </summary>
        public int retCode { get { return Success; } set { Success = value; } }
        public int iResult { get { return Success; } set { Success = value; } }
        public int m_ret { get { return Success; } set { Success = value; } }
        public int Success{get{return success_;}set{SetSuccess(value);}
        }
        /// <summary>
        /// Every Set method marks the field present so that SerializedSize, WriteTo and
        /// IsInitialized see it, and drops the cached size because the encoded length may change.
        /// Skipping either step would leave the field unwritten or the length wrong.
        /// </summary>
        public void SetSuccess(int value) {
            hasSuccess=true;
            memoizedSerializedSize = -1;
            success_=value;
        }
        public bool HasContribution{get{return hasContribution;}}
        public int Contribution{get{return contribution_;}set{SetContribution(value);}
        }
        public void SetContribution(int value) {
            hasContribution=true;
            memoizedSerializedSize = -1;
            contribution_=value;
        }
        public bool HasHittotal{get{return hasHittotal;}}
        public int Hittotal{get{return hittotal_;}set{SetHittotal(value);}
        }
        public void SetHittotal(int value) {
            hasHittotal=true;
            memoizedSerializedSize = -1;
            hittotal_=value;
        }
        public bool HasHp{get{return hasHp;}}
        /// <summary>
        /// lGangHpRight is another name for Hp (field 4), and lGangHpLeft below is another name for
        /// MyHp (field 7). Both go through the Set methods, so presence and the cache stay in step.
        /// </summary>
        public long lGangHpRight { get { return Hp; } set { Hp = value; } }
        public long Hp{get{return hp_;}set{SetHp(value);}
        }
        public void SetHp(long value) {
            hasHp=true;
            memoizedSerializedSize = -1;
            hp_=value;
        }
        public bool HasContributionRank{get{return hasContributionRank;}}
        public int ContributionRank{get{return contributionRank_;}set{SetContributionRank(value);}
        }
        public void SetContributionRank(int value) {
            hasContributionRank=true;
            memoizedSerializedSize = -1;
            contributionRank_=value;
        }
        public bool HasGangContri{get{return hasGangContri;}}
        public int GangContri{get{return gangContri_;}set{SetGangContri(value);}
        }
        public void SetGangContri(int value) {
            hasGangContri=true;
            memoizedSerializedSize = -1;
            gangContri_=value;
        }
        public bool HasMyHp{get{return hasMyHp;}}
        public long lGangHpLeft { get { return MyHp; } set { MyHp = value; } }
        public long MyHp{get{return myHp_;}set{SetMyHp(value);}
        }
        public void SetMyHp(long value) {
            hasMyHp=true;
            memoizedSerializedSize = -1;
            myHp_=value;
        }
         ///<summary>战况<summary />
        public const int SUCCESS_FIELD_NUMBER=1;
        private bool hasSuccess;
        private int success_;
        ///<summary>本人贡献值<summary />
        public const int CONTRIBUTION_FIELD_NUMBER=2;
        private bool hasContribution;
        private int contribution_;
        ///<summary>本人攻击力<summary />
        public const int HITTOTAL_FIELD_NUMBER=3;
        private bool hasHittotal;
        private int hittotal_;
        /// <summary>
        /// The serialization code below does not read the FIELD_NUMBER constants; it uses literal
        /// field numbers and tags. Changing a constant alone therefore leaves the wire format
        /// unchanged.
        /// </summary>
        public const int HP_FIELD_NUMBER=4;
        private bool hasHp;
        private long hp_;
        ///<summary>本人贡献排名<summary />
        public const int CONTRIBUTIONRANK_FIELD_NUMBER=5;
        private bool hasContributionRank;
        private int contributionRank_;
        public const int GANGCONTRI_FIELD_NUMBER=6;
        private bool hasGangContri;
        private int gangContri_;
        public const int MYHP_FIELD_NUMBER=7;
        private bool hasMyHp;
        private long myHp_;
         /// <summary>
         /// Cached encoded length; -1 means not yet computed. Each setter resets it.
         /// </summary>
         private int memoizedSerializedSize = -1;
        private bool hasILeftGangWinTimes_;
        private int iLeftGangWinTimes_;
        /// <summary>Field 8, which the client reads and no other field of this message holds.</summary>
        public int iLeftGangWinTimes { get { return iLeftGangWinTimes_; } set { hasILeftGangWinTimes_ = true; iLeftGangWinTimes_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// Reports whether field 8 has been set or read. Fields 9 to 11 have no such accessor here.
        /// </summary>
        public bool hasLeftGangWinTimes { get { return hasILeftGangWinTimes_; } }
        private bool hasIWinTimes_;
        private int iWinTimes_;
        /// <summary>Field 9, which the client reads and no other field of this message holds.</summary>
        public int iWinTimes { get { return iWinTimes_; } set { hasIWinTimes_ = true; iWinTimes_ = value; memoizedSerializedSize = -1; } }
        private bool hasITopContribute_;
        private int iTopContribute_;
        /// <summary>Field 10, which the client reads and no other field of this message holds.</summary>
        public int iTopContribute { get { return iTopContribute_; } set { hasITopContribute_ = true; iTopContribute_ = value; memoizedSerializedSize = -1; } }
        private bool hasIRightGangWinTimes_;
        private int iRightGangWinTimes_;
        /// <summary>Field 11, which the client reads and no other field of this message holds.</summary>
        public int iRightGangWinTimes { get { return iRightGangWinTimes_; } set { hasIRightGangWinTimes_ = true; iRightGangWinTimes_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// Adds up each present field's tag byte plus its varint value and caches the total.
        /// Example: Success = 1 and Hp = 300 with nothing else set gives 1+1 for field 1 and 1+2
        /// for field 4, so 5 bytes. A negative int32 is sign-extended to ten value bytes, so
        /// Success = -1 alone costs 11.
        /// </summary>
        public override int SerializedSize() {
            int size=memoizedSerializedSize;
            // Only -1 means the size is not yet computed. A message with no fields present caches
            // 0, and later calls return that directly.
            if (size!=-1) {
                return size;
            }
            
            size=0;
            if (HasSuccess) {
                size+=pb.CodedOutputStream.ComputeInt32Size(1,Success);
            }
            if (HasContribution) {
                size+=pb.CodedOutputStream.ComputeInt32Size(2,Contribution);
            }
            if (HasHittotal) {
                size+=pb.CodedOutputStream.ComputeInt32Size(3,Hittotal);
            }
            if (HasHp) {
                size+=pb.CodedOutputStream.ComputeInt64Size(4,Hp);
            }
            if (HasContributionRank) {
                size+=pb.CodedOutputStream.ComputeInt32Size(5,ContributionRank);
            }
            if (HasGangContri) {
                size+=pb.CodedOutputStream.ComputeInt32Size(6,GangContri);
            }
            if (HasMyHp) {
                size+=pb.CodedOutputStream.ComputeInt64Size(7,MyHp);
            }
            if (hasILeftGangWinTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, iLeftGangWinTimes_);
            if (hasIWinTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(9, iWinTimes_);
            if (hasITopContribute_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(10, iTopContribute_);
            if (hasIRightGangWinTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(11, iRightGangWinTimes_);
            memoizedSerializedSize=size;
            return size;
        }
        /// <summary>
        /// The presence checks and field order here mirror SerializedSize. Adding a field to one
        /// method without the other makes the computed length disagree with the bytes written.
        /// </summary>
        public override void WriteTo(pb.CodedOutputStream output) {
            int size=SerializedSize();
            if (HasSuccess) {
                output.WriteInt32(1,Success);
            }
            if (HasContribution) {
                output.WriteInt32(2,Contribution);
            }
            if (HasHittotal) {
                output.WriteInt32(3,Hittotal);
            }
            if (HasHp) {
                output.WriteInt64(4,Hp);
            }
            if (HasContributionRank) {
                output.WriteInt32(5,ContributionRank);
            }
            if (HasGangContri) {
                output.WriteInt32(6,GangContri);
            }
            if (HasMyHp) {
                output.WriteInt64(7,MyHp);
            }
            if (hasILeftGangWinTimes_) output.WriteInt32(8, iLeftGangWinTimes_);
            if (hasIWinTimes_) output.WriteInt32(9, iWinTimes_);
            if (hasITopContribute_) output.WriteInt32(10, iTopContribute_);
            if (hasIRightGangWinTimes_) output.WriteInt32(11, iRightGangWinTimes_);
        }
        
        /// <summary>
        /// extensionRegistry is the message being filled. It is cast to this class, so passing any
        /// other PacketDistributed type throws InvalidCastException. Reading merges into existing
        /// state: a repeated field overwrites its earlier value, and fields absent from the input
        /// keep what they held.
        /// </summary>
        public override PacketDistributed MergeFrom(pb.CodedInputStream input,PacketDistributed extensionRegistry) {
            SCGangBattleFightEnd thisMessage=(SCGangBattleFightEnd)extensionRegistry;
            thisMessage.memoizedSerializedSize = -1;
            while (true) {
                // A tag is the field number times 8 plus the wire type. Every field here is a
                // varint (type 0), so field 1 is tag 8, field 7 is 56 and field 11 is 88. ReadTag
                // gives 0 at the end of input.
                uint tag=input.ReadTag();
                switch (tag) {
                    case 0:{
                        return thisMessage;
                    }
                    case 8:{
                        thisMessage.Success=input.ReadInt32();
                        break;
                    }
                    case 16:{
                        thisMessage.Contribution=input.ReadInt32();
                        break;
                    }
                    case 24:{
                        thisMessage.Hittotal=input.ReadInt32();
                        break;
                    }
                    case 32:{
                        thisMessage.Hp=input.ReadInt64();
                        break;
                    }
                    case 40:{
                        thisMessage.ContributionRank=input.ReadInt32();
                        break;
                    }
                    case 48:{
                        thisMessage.GangContri=input.ReadInt32();
                        break;
                    }
                    case 56:{
                        thisMessage.MyHp=input.ReadInt64();
                        break;
                    }
                    // Fields 8 to 11 set their flag and value directly, without a setter. The size
                    // stays correct because the cache was already cleared before the loop.
                    case 64: { thisMessage.hasILeftGangWinTimes_ = true; thisMessage.iLeftGangWinTimes_ = input.ReadInt32(); break; }
                    case 72: { thisMessage.hasIWinTimes_ = true; thisMessage.iWinTimes_ = input.ReadInt32(); break; }
                    case 80: { thisMessage.hasITopContribute_ = true; thisMessage.iTopContribute_ = input.ReadInt32(); break; }
                    case 88: { thisMessage.hasIRightGangWinTimes_ = true; thisMessage.iRightGangWinTimes_ = input.ReadInt32(); break; }
                    // Unknown fields, and known field numbers sent with another wire type, are
                    // read past and dropped. They do not reappear on a later WriteTo.
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        
        /// <summary>
        /// Requires fields 1, 2, 3, 4, 6 and 7. ContributionRank (field 5) and fields 8 to 11 may
        /// be missing without failing.
        /// </summary>
        public override bool IsInitialized() {
          if (!hasSuccess) return false;
          if (!hasContribution) return false;
          if (!hasHittotal) return false;
          if (!hasHp) return false;
          if (!hasGangContri) return false;
          if (!hasMyHp) return false;
          
          return true;
        }
    }
}
