/*
 * Encodes and decodes a status message of thirteen optional int32 fields in the Protocol Buffers
 * wire format. Fields 1 to 7 each have a presence flag and a Set method, and most also have an
 * alias property that forwards to the main property. Fields 8 to 13 keep their flag and value in
 * paired private fields, set by their property or by MergeFrom. Any setter clears
 * memoizedSerializedSize, SerializedSize rebuilds and caches it, WriteTo mirrors SerializedSize
 * field by field, and MergeFrom fills the instance it is handed.
 */
using pb=Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
    [System.Serializable]
    public class SCGangBattleInfo : PacketDistributed {
        public bool HasFight{get{return hasFight;}}
        public int Fight{get{return fight_;}set{SetFight(value);}
        }
        public void SetFight(int value) {
            hasFight=true;
            memoizedSerializedSize = -1;
            fight_=value;
        }
        public bool HasCanhit{get{return hasCanhit;}}
        /// <summary>
        /// remainMatchNum_ forwards to Canhit. killNum_, personScore, rank, gangScore and
        /// selfGangPoint below forward in the same way to Hitted, Contribution, Rank, GangContri
        /// and GangScore. Each goes through its Set method, so presence and the cache stay in step.
        /// </summary>
        public int remainMatchNum_ { get { return Canhit; } set { Canhit = value; } }
        public int Canhit{get{return canhit_;}set{SetCanhit(value);}
        }
        public void SetCanhit(int value) {
            hasCanhit=true;
            memoizedSerializedSize = -1;
            canhit_=value;
        }
        public bool HasHitted{get{return hasHitted;}}
        public int killNum_ { get { return Hitted; } set { Hitted = value; } }
        public int Hitted{get{return hitted_;}set{SetHitted(value);}
        }
        public void SetHitted(int value) {
            hasHitted=true;
            memoizedSerializedSize = -1;
            hitted_=value;
        }
        public bool HasContribution{get{return hasContribution;}}
        public int personScore { get { return Contribution; } set { Contribution = value; } }
        public int Contribution{get{return contribution_;}
        set{SetContribution(value);
        }
        }
        public void SetContribution(int value) {
            hasContribution=true;
            memoizedSerializedSize = -1;
            contribution_=value;
        }
        public bool HasRank{get{return hasRank;}}
        public int rank { get { return Rank; } set { Rank = value; } }
        public int Rank{get{return rank_;}set{SetRank(value);}
        }
        public void SetRank(int value) {
            hasRank=true;
            memoizedSerializedSize = -1;
            rank_=value;
        }
        public bool HasGangContri{get{return hasGangContri;}}
        public int gangScore { get { return GangContri; } set { GangContri = value; } }
        public int GangContri{get{return gangContri_;}
        set{SetGangContri(value);
        }
        }
        public void SetGangContri(int value) {
            hasGangContri=true;
            memoizedSerializedSize = -1;
            gangContri_=value;
        }
        public bool HasGangScore{get{return hasGangScore;}}
        public int selfGangPoint { get { return GangScore; } set { GangScore = value; } }
        public int GangScore{get{return gangScore_;}set{SetGangScore(value);}
        }
        public void SetGangScore(int value) {
            hasGangScore=true;
            memoizedSerializedSize = -1;
            gangScore_=value;
        }
        ///<summary>战况<summary />
        public const int FIGHT_FIELD_NUMBER=1;
        private bool hasFight;
        private int fight_;
        public const int CANHIT_FIELD_NUMBER=2;
        private bool hasCanhit;
        private int canhit_;
        public const int HITTED_FIELD_NUMBER=3;
        private bool hasHitted;
        private int hitted_;
        public const int CONTRIBUTION_FIELD_NUMBER=4;
        private bool hasContribution;
        /// <summary>
        /// contribution_ is public, so a direct write changes the value without setting
        /// hasContribution or clearing the cached size. Going through Contribution or
        /// SetContribution does both.
        /// </summary>
        public int contribution_;
        public const int RANK_FIELD_NUMBER=5;
        private bool hasRank;
        private int rank_;
        public const int GANGCONTRI_FIELD_NUMBER=6;
        private bool hasGangContri;
        private int gangContri_;
        public const int GANGSCORE_FIELD_NUMBER=7;
        private bool hasGangScore;
        private int gangScore_;
         /// <summary>
         /// Cached encoded size; -1 means not yet computed, and each setter call resets it.
         /// </summary>
         private int memoizedSerializedSize = -1;
        /// <summary>
        /// Fields 8 to 13 have no public presence accessor. Their flags are read only inside
        /// SerializedSize and WriteTo.
        /// </summary>
        private bool hasLeftGangWinTimes_;
        private int leftGangWinTimes_;
        /// <summary>Field 8, which the client reads and no other field of this message holds.</summary>
        public int leftGangWinTimes { get { return leftGangWinTimes_; } set { hasLeftGangWinTimes_ = true; leftGangWinTimes_ = value; memoizedSerializedSize = -1; } }
        private bool hasRightGangWinTimes_;
        private int rightGangWinTimes_;
        /// <summary>Field 9, which the client reads and no other field of this message holds.</summary>
        public int rightGangWinTimes { get { return rightGangWinTimes_; } set { hasRightGangWinTimes_ = true; rightGangWinTimes_ = value; memoizedSerializedSize = -1; } }
        private bool hasGangWinTimes_;
        private int gangWinTimes_;
        /// <summary>Field 10, which the client reads and no other field of this message holds.</summary>
        public int gangWinTimes { get { return gangWinTimes_; } set { hasGangWinTimes_ = true; gangWinTimes_ = value; memoizedSerializedSize = -1; } }
        private bool hasIWinTimes_;
        private int iWinTimes_;
        /// <summary>Field 11, which the client reads and no other field of this message holds.</summary>
        public int iWinTimes { get { return iWinTimes_; } set { hasIWinTimes_ = true; iWinTimes_ = value; memoizedSerializedSize = -1; } }
        private bool hasIBattleNum_;
        private int iBattleNum_;
        /// <summary>Field 12, which the client reads and no other field of this message holds.</summary>
        public int iBattleNum { get { return iBattleNum_; } set { hasIBattleNum_ = true; iBattleNum_ = value; memoizedSerializedSize = -1; } }
        private bool hasITopContribute_;
        private int iTopContribute_;
        /// <summary>Field 13, which the client reads and no other field of this message holds.</summary>
        public int iTopContribute { get { return iTopContribute_; } set { hasITopContribute_ = true; iTopContribute_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// Every field is a varint int32, and tags 8 through 104 all fit below 128. Each present
        /// field therefore costs one tag byte plus 1 to 5 value bytes for a non-negative value, or
        /// 10 for a negative one. Example: Fight = 1, Rank = 20 and iBattleNum = 300 give 2 + 2 + 3
        /// = 7 bytes.
        /// </summary>
        public override int SerializedSize() {
            int size=memoizedSerializedSize;
            if (size!=-1) {
                return size;
            }
            
            size=0;
            if (HasFight) {
                size+=pb.CodedOutputStream.ComputeInt32Size(1,Fight);
            }
            if (HasCanhit) {
                size+=pb.CodedOutputStream.ComputeInt32Size(2,Canhit);
            }
            if (HasHitted) {
                size+=pb.CodedOutputStream.ComputeInt32Size(3,Hitted);
            }
            if (HasContribution) {
                size+=pb.CodedOutputStream.ComputeInt32Size(4,Contribution);
            }
            if (HasRank) {
                size+=pb.CodedOutputStream.ComputeInt32Size(5,Rank);
            }
            if (HasGangContri) {
                size+=pb.CodedOutputStream.ComputeInt32Size(6,GangContri);
            }
            if (HasGangScore) {
                size+=pb.CodedOutputStream.ComputeInt32Size(7,GangScore);
            }
            if (hasLeftGangWinTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, leftGangWinTimes_);
            if (hasRightGangWinTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(9, rightGangWinTimes_);
            if (hasGangWinTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(10, gangWinTimes_);
            if (hasIWinTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(11, iWinTimes_);
            if (hasIBattleNum_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(12, iBattleNum_);
            if (hasITopContribute_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(13, iTopContribute_);
            memoizedSerializedSize=size;
            return size;
        }
        /// <summary>
        /// The order and conditions here match SerializedSize exactly, so the bytes written equal
        /// the cached length.
        /// </summary>
        public override void WriteTo(pb.CodedOutputStream output) {
            int size=SerializedSize();
            if (HasFight) {
                output.WriteInt32(1,Fight);
            }
            if (HasCanhit) {
                output.WriteInt32(2,Canhit);
            }
            if (HasHitted) {
                output.WriteInt32(3,Hitted);
            }
            if (HasContribution) {
                output.WriteInt32(4,Contribution);
            }
            if (HasRank) {
                output.WriteInt32(5,Rank);
            }
            if (HasGangContri) {
                output.WriteInt32(6,GangContri);
            }
            if (HasGangScore) {
                output.WriteInt32(7,GangScore);
            }
            if (hasLeftGangWinTimes_) output.WriteInt32(8, leftGangWinTimes_);
            if (hasRightGangWinTimes_) output.WriteInt32(9, rightGangWinTimes_);
            if (hasGangWinTimes_) output.WriteInt32(10, gangWinTimes_);
            if (hasIWinTimes_) output.WriteInt32(11, iWinTimes_);
            if (hasIBattleNum_) output.WriteInt32(12, iBattleNum_);
            if (hasITopContribute_) output.WriteInt32(13, iTopContribute_);
        }
        
        /// <summary>
        /// The target is the extensionRegistry argument cast to this class, and any other type
        /// throws InvalidCastException. Fields already on the target that are absent from the input
        /// keep their values.
        /// </summary>
        public override PacketDistributed MergeFrom(pb.CodedInputStream input,PacketDistributed extensionRegistry) {
            SCGangBattleInfo thisMessage=(SCGangBattleInfo)extensionRegistry;
            // The cache is cleared before reading because the assignments for fields 8 to 13
            // bypass the setters and would otherwise leave a stale size.
            thisMessage.memoizedSerializedSize = -1;
            while (true) {
                uint tag=input.ReadTag();
                switch (tag) {
                    case 0:{
                        return thisMessage;
                    }
                    case 8:{
                        thisMessage.Fight=input.ReadInt32();
                        break;
                    }
                    case 16:{
                        thisMessage.Canhit=input.ReadInt32();
                        break;
                    }
                    case 24:{
                        thisMessage.Hitted=input.ReadInt32();
                        break;
                    }
                    case 32:{
                        thisMessage.Contribution=input.ReadInt32();
                        break;
                    }
                    case 40:{
                        thisMessage.Rank=input.ReadInt32();
                        break;
                    }
                    case 48:{
                        thisMessage.GangContri=input.ReadInt32();
                        break;
                    }
                    case 56:{
                        thisMessage.GangScore=input.ReadInt32();
                        break;
                    }
                    // Tags 64 to 104 are fields 8 to 13 in steps of 8 (field × 8, wire type 0).
                    case 64: { thisMessage.hasLeftGangWinTimes_ = true; thisMessage.leftGangWinTimes_ = input.ReadInt32(); break; }
                    case 72: { thisMessage.hasRightGangWinTimes_ = true; thisMessage.rightGangWinTimes_ = input.ReadInt32(); break; }
                    case 80: { thisMessage.hasGangWinTimes_ = true; thisMessage.gangWinTimes_ = input.ReadInt32(); break; }
                    case 88: { thisMessage.hasIWinTimes_ = true; thisMessage.iWinTimes_ = input.ReadInt32(); break; }
                    case 96: { thisMessage.hasIBattleNum_ = true; thisMessage.iBattleNum_ = input.ReadInt32(); break; }
                    case 104: { thisMessage.hasITopContribute_ = true; thisMessage.iTopContribute_ = input.ReadInt32(); break; }
                    // Any other tag, including a known field number with a different wire type, is
                    // skipped and not kept.
                    default: { input.SkipField(tag); break; }
                }
            }
        }
    
        /// <summary>
        /// GangScore (field 7) and fields 8 to 13 are not required. A message holding only fields 1
        /// to 6 passes.
        /// </summary>
        public override bool IsInitialized() {
          if (!hasFight) return false;
          if (!hasCanhit) return false;
          if (!hasHitted) return false;
          if (!hasContribution) return false;
          if (!hasRank) return false;
          if (!hasGangContri) return false;
          return true;
        }
    }
}
