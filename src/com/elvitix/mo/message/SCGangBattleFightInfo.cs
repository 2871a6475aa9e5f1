/*
 * Encodes and decodes a message with Protocol Buffers fields numbered 2 to 9: int32 scalars, two
 * int64 values, and a repeated list of nested GangBattleHit messages. Setters and AddHit mark
 * presence and clear memoizedSerializedSize. SerializedSize recomputes and caches the length, and
 * WriteTo writes the present fields in field-number order. MergeFrom fills a target instance from
 * a stream and builds one GangBattleHit for each length-delimited field-5 entry.
 */
using System.Collections.Generic;
using pb=Google.ProtocolBuffers;
using pbc=Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message {
    [System.Serializable]
    public class SCGangBattleFightInfo : PacketDistributed {
        public bool HasDamage{get{return hasDamage;}}
        public int Damage{get{return damage_;}
        set{SetDamage(value);
        }
        }
        public void SetDamage(int value) {
            hasDamage=true;
            memoizedSerializedSize = -1;
            damage_=value;
        }
        public bool HasMyhp{get{return hasMyhp;}}
        public long lGangHpLeft { get { return Myhp; } set { Myhp = value; } }
        public long Myhp{get{return myhp_;}set{SetMyhp(value);}
        }
        public void SetMyhp(long value) {
            hasMyhp=true;
            memoizedSerializedSize = -1;
            myhp_=value;
        }
        public bool HasEnemyhp{get{return hasEnemyhp;}}
        public long lGangHpRight { get { return Enemyhp; } set { Enemyhp = value; } }
        public long Enemyhp{get{return enemyhp_;}
        set {
            SetEnemyhp(value);
        }
        }
        public void SetEnemyhp(long value) {
            hasEnemyhp=true;
            memoizedSerializedSize = -1;
            enemyhp_=value;
        }
        /// <summary>
        /// Returns a read-only view over hit_. Hits can be added only through AddHit, which also
        /// clears the cached size.
        /// </summary>
        public IList<GangBattleHit> HitList{get{return pbc::Lists.AsReadOnly<GangBattleHit>(hit_);}}
        
        public int HitCount{get {
            return hit_.Count;
        }
        
        }
        /// <summary>
        /// Indexes hit_ directly, so an index outside 0..HitCount-1 throws from the list.
        /// </summary>
        public GangBattleHit GetHit(int index) {
            return hit_[index];
        }
        /// <summary>
        /// This message's cached size includes each hit's size at the moment it was computed. Set a
        /// hit's fields before adding it, because later changes to the hit alone do not clear this
        /// message's cache.
        /// </summary>
        public void AddHit(GangBattleHit value) {
            hit_.Add(value);
            memoizedSerializedSize = -1;
        }
        
        public bool HasMyContrubutionRank{get{return hasMyContrubutionRank;}}
        public int MyContrubutionRank{get{return myContrubutionRank_;}set{SetMyContrubutionRank(value);}
        }
        public void SetMyContrubutionRank(int value) {
            hasMyContrubutionRank=true;
            memoizedSerializedSize = -1;
            myContrubutionRank_=value;
        }
        public bool HasMyGangContri{get{return hasMyGangContri;}}
        public int MyGangContri{get{return myGangContri_;}
        set{SetMyGangContri(value);
        }
        }
        public void SetMyGangContri(int value) {
            hasMyGangContri=true;
            memoizedSerializedSize = -1;
            myGangContri_=value;
        }
        public const int DAMAGE_FIELD_NUMBER=2;
        private bool hasDamage;
        private int damage_;
        public const int MYHP_FIELD_NUMBER=3;
        private bool hasMyhp;
        private long myhp_;
        public const int ENEMYHP_FIELD_NUMBER=4;
        private bool hasEnemyhp;
        private long enemyhp_;
        public const int HIT_FIELD_NUMBER=5;
        private pbc::PopsicleList<GangBattleHit> hit_=new pbc::PopsicleList<GangBattleHit>();
         ///<summary>我的排名<summary />
        public const int MYCONTRUBUTIONRANK_FIELD_NUMBER=6;
        private bool hasMyContrubutionRank;
        private int myContrubutionRank_;
        public const int MYGANGCONTRI_FIELD_NUMBER=7;
        private bool hasMyGangContri;
        private int myGangContri_;
         /// <summary>
         /// -1 means the size must be recounted. Every setter and AddHit set it back to -1.
         /// </summary>
         private int memoizedSerializedSize = -1;
        private bool hasILeftGangWinTimes_;
        private int iLeftGangWinTimes_;
        /// <summary>Field 8, which the client reads and no other field of this message holds.</summary>
        public int iLeftGangWinTimes { get { return iLeftGangWinTimes_; } set { hasILeftGangWinTimes_ = true; iLeftGangWinTimes_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// Reports whether field 8 has been set or read. Field 9 has no such accessor.
        /// </summary>
        public bool has_iLeftGangWinTimes { get { return hasILeftGangWinTimes_; } }
        private bool hasIRightGangWinTimes_;
        private int iRightGangWinTimes_;
        /// <summary>Field 9, which the client reads and no other field of this message holds.</summary>
        public int iRightGangWinTimes { get { return iRightGangWinTimes_; } set { hasIRightGangWinTimes_ = true; iRightGangWinTimes_ = value; memoizedSerializedSize = -1; } }
        public override int SerializedSize() {
            int size=memoizedSerializedSize;
            if (size!=-1) {
                return size;
            }
            
            size=0;
            if (HasDamage) {
                size+=pb.CodedOutputStream.ComputeInt32Size(2,Damage);
            }
            if (HasMyhp) {
                size+=pb.CodedOutputStream.ComputeInt64Size(3,Myhp);
            }
            if (HasEnemyhp) {
                size+=pb.CodedOutputStream.ComputeInt64Size(4,Enemyhp);
            }
            // Each hit costs its tag (1 byte for field 5), a varint length prefix and its body.
            // Example: a hit whose SerializedSize is 12 adds 1 + 1 + 12 = 14 bytes, and a body of
            // 128 bytes or more needs a 2-byte prefix.
            foreach (GangBattleHit element in HitList) {
                size+=pb::CodedOutputStream.ComputeTagSize(5)+pb::CodedOutputStream.ComputeRawVarint32Size((uint) element.SerializedSize())+element.SerializedSize();
            }
            if (HasMyContrubutionRank) {
                size+=pb.CodedOutputStream.ComputeInt32Size(6,MyContrubutionRank);
            }
            if (HasMyGangContri) {
                size+=pb.CodedOutputStream.ComputeInt32Size(7,MyGangContri);
            }
            if (hasILeftGangWinTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(8, iLeftGangWinTimes_);
            if (hasIRightGangWinTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(9, iRightGangWinTimes_);
            memoizedSerializedSize=size;
            return size;
        }
        public override void WriteTo(pb.CodedOutputStream output) {
            int size=SerializedSize();
            if (HasDamage) {
                output.WriteInt32(2,Damage);
            }
            if (HasMyhp) {
                output.WriteInt64(3,Myhp);
            }
            if (HasEnemyhp) {
                output.WriteInt64(4,Enemyhp);
            }
            // Field 5 is written as tag, length, then body, matching the three terms counted in
            // SerializedSize. The length comes from the hit's own SerializedSize.
            foreach (GangBattleHit element in HitList) {
                output.WriteTag(5,pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
            if (HasMyContrubutionRank) {
                output.WriteInt32(6,MyContrubutionRank);
            }
            if (HasMyGangContri) {
                output.WriteInt32(7,MyGangContri);
            }
            if (hasILeftGangWinTimes_) output.WriteInt32(8, iLeftGangWinTimes_);
            if (hasIRightGangWinTimes_) output.WriteInt32(9, iRightGangWinTimes_);
        }
        
        public override PacketDistributed MergeFrom(pb.CodedInputStream input,PacketDistributed extensionRegistry) {
            SCGangBattleFightInfo thisMessage=(SCGangBattleFightInfo)extensionRegistry;
            thisMessage.memoizedSerializedSize = -1;
            while (true) {
                uint tag=input.ReadTag();
                switch (tag) {
                    case 0:{
                        return thisMessage;
                    }
                    // There is no case for tag 8 because this message has no field 1. A field-1
                    // value falls through to the default and is skipped.
                    case 16:{
                        thisMessage.Damage=input.ReadInt32();
                        break;
                    }
                    case 24:{
                        thisMessage.Myhp=input.ReadInt64();
                        break;
                    }
                    case 32:{
                        thisMessage.Enemyhp=input.ReadInt64();
                        break;
                    }
                    // Tag 42 is field 5 with wire type 2 (5 × 8 + 2). Each occurrence creates a
                    // fresh GangBattleHit and appends it, so entries keep their stream order and a
                    // second merge adds to the existing hits instead of replacing them.
                    case 42:{
                        GangBattleHit builderSubField=new GangBattleHit();
                        input.ReadMessage(builderSubField);
                        thisMessage.AddHit(builderSubField);
                        break;
                    }
                    case 48:{
                        thisMessage.MyContrubutionRank=input.ReadInt32();
                        break;
                    }
                    case 56:{
                        thisMessage.MyGangContri=input.ReadInt32();
                        break;
                    }
                    case 64: { thisMessage.hasILeftGangWinTimes_ = true; thisMessage.iLeftGangWinTimes_ = input.ReadInt32(); break; }
                    case 72: { thisMessage.hasIRightGangWinTimes_ = true; thisMessage.iRightGangWinTimes_ = input.ReadInt32(); break; }
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        
        /// <summary>
        /// Damage, Myhp and Enemyhp are required. MyContrubutionRank, MyGangContri and fields 8 and
        /// 9 are optional, and an empty hit list passes.
        /// </summary>
        public override bool IsInitialized() {
          if (!hasDamage) return false;
          if (!hasMyhp) return false;
          if (!hasEnemyhp) return false;
          
          foreach (GangBattleHit element in HitList) {
             if (!element.IsInitialized()) return false;
          }
          return true;
        }
    }
}
