/*
 * Encodes and decodes a message that mixes int32 scalars (Status, Isvote, Leadervoting) with three
 * repeated fields: two int32 lists (fields 2 and 5) and a list of nested GangBattleVoteInfo
 * messages (field 3). Scalars use presence flags and Set methods, lists grow only through their
 * Add methods, and every change clears memoizedSerializedSize. Repeated int32 values are written
 * with one tag per element. MergeFrom appends each element it reads, so merging the same bytes
 * twice doubles the lists.
 */
using System.Collections.Generic;
using pb=Google.ProtocolBuffers;
using pbc=Google.ProtocolBuffers.Collections;
namespace com.elvitix.mo.message {
    [System.Serializable]
    public class SCGangBattleJoin : PacketDistributed {
        public bool HasStatus{get{return hasStatus;}}
        public int iResult { get { return Status; } set { Status = value; } }
        public int Status{get{return status_;}
        set {
            SetStatus(value);
        }
        }
        public void SetStatus(int value) {
            hasStatus=true;
            memoizedSerializedSize = -1;
            status_=value;
        }
        /// <summary>
        /// iJoinerGangId and iJoinCount forward to DestroyList and DestroyCount. Likewise,
        /// objVoteInfo, iIsBuyState, iVotedCityId, iVotedCount and iMyGangId forward to the members
        /// for fields 3, 4, 5 and 6.
        /// </summary>
        public IList<int> iJoinerGangId { get { return DestroyList; } }
        /// <summary>
        /// Returns a read-only view, so callers cannot add through it. AddDestroy is the way in,
        /// and it also clears the cached size.
        /// </summary>
        public IList<int> DestroyList{get{return pbc::Lists.AsReadOnly<int>(destroy_);}}
        
        public int iJoinCount { get { return DestroyCount; } }
        public int DestroyCount{get {
            return destroy_.Count;
        }
        
        }
        /// <summary>
        /// Indexes the backing list directly, as GetVoteinfo and GetHoldcity do, so an out-of-range
        /// index throws.
        /// </summary>
        public int GetDestroy(int index) {
            return destroy_[index];
        }
        
        public void AddDestroy(int value) {
            destroy_.Add(value);
            memoizedSerializedSize = -1;
        }
        
        public IList<GangBattleVoteInfo> objVoteInfo { get { return VoteinfoList; } }
        public IList<GangBattleVoteInfo> VoteinfoList{get{return pbc::Lists.AsReadOnly<GangBattleVoteInfo>(voteinfo_);}}
        
        public int VoteinfoCount{get {
            return voteinfo_.Count;
        }
        
        }
        public GangBattleVoteInfo GetVoteinfo(int index) {
            return voteinfo_[index];
        }
        public void AddVoteinfo(GangBattleVoteInfo value) {
            voteinfo_.Add(value);
            memoizedSerializedSize = -1;
        }
        
        public bool HasIsvote{get{return hasIsvote;}}
        public int iIsBuyState { get { return Isvote; } set { Isvote = value; } }
        public int Isvote{get{return isvote_;}
        set {
            SetIsvote(value);
        }
        }
        public void SetIsvote(int value) {
            hasIsvote=true;
            memoizedSerializedSize = -1;
            isvote_=value;
        }
        public IList<int> iVotedCityId { get { return HoldcityList; } }
        public IList<int> HoldcityList{get{return pbc::Lists.AsReadOnly<int>(holdcity_);}}
        
        public int iVotedCount { get { return HoldcityCount; } }
        public int HoldcityCount{get {
            return holdcity_.Count;
        }
        
        }
        public int GetHoldcity(int index) {
            return holdcity_[index];
        }
        public void AddHoldcity(int value) {
            holdcity_.Add(value);
            memoizedSerializedSize = -1;
        }
        
        public bool HasLeadervoting{get{return hasLeadervoting;}}
        public int iMyGangId { get { return Leadervoting; } set { Leadervoting = value; } }
        public int Leadervoting{get{return leadervoting_;}set{SetLeadervoting(value);}
        }
        public void SetLeadervoting(int value) {
            hasLeadervoting=true;
            memoizedSerializedSize = -1;
            leadervoting_=value;
        }
        public const int STATUS_FIELD_NUMBER=1;
        private bool hasStatus;
        private int status_;
        public const int DESTROY_FIELD_NUMBER=2;
        private pbc::PopsicleList<int> destroy_=new pbc::PopsicleList<int>();
        public const int VOTEINFO_FIELD_NUMBER=3;
        private pbc::PopsicleList<GangBattleVoteInfo> voteinfo_=new pbc::PopsicleList<GangBattleVoteInfo>();
        public const int ISVOTE_FIELD_NUMBER=4;
        private bool hasIsvote;
        private int isvote_;
        public const int HOLDCITY_FIELD_NUMBER=5;
        private pbc::PopsicleList<int> holdcity_=new pbc::PopsicleList<int>();
        public const int LEADERVOTING_FIELD_NUMBER=6;
        private bool hasLeadervoting;
        private int leadervoting_;
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size=memoizedSerializedSize;
            if (size!=-1) {
                return size;
            }
            
            size=0;
            if (HasStatus) {
                size+=pb.CodedOutputStream.ComputeInt32Size(1,Status);
            }
            {
                // Each element carries its own one-byte tag (16 for field 2) plus its varint body,
                // hence the 1 × Count term. Example: destroy_ = [5, 200] gives a dataSize of 1 + 2
                // = 3 plus 2 tag bytes, 5 in all; an empty list adds 0.
                int dataSize=0;
                foreach (int element in DestroyList) {
                    dataSize+=pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
                }
                size+=dataSize;
                size+=1*destroy_.Count;
            }
            // Each vote entry costs a one-byte tag, a varint length prefix and its own
            // SerializedSize. This message's cache does not notice later changes inside an entry.
            foreach (GangBattleVoteInfo element in VoteinfoList) {
                size+=pb::CodedOutputStream.ComputeTagSize(3)+pb::CodedOutputStream.ComputeRawVarint32Size((uint) element.SerializedSize())+element.SerializedSize();
            }
            if (HasIsvote) {
                size+=pb.CodedOutputStream.ComputeInt32Size(4,Isvote);
            }
            {
                int dataSize=0;
                foreach (int element in HoldcityList) {
                    dataSize+=pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
                }
                size+=dataSize;
                // Field 5's tag is 40, also a single byte, so the same one-byte-per-element rule
                // holds.
                size+=1*holdcity_.Count;
            }
            if (HasLeadervoting) {
                size+=pb.CodedOutputStream.ComputeInt32Size(6,Leadervoting);
            }
            memoizedSerializedSize=size;
            return size;
        }
        public override void WriteTo(pb.CodedOutputStream output) {
            int size=SerializedSize();
            if (HasStatus) {
                output.WriteInt32(1,Status);
            }
            // The Count check only skips an empty list. Writing one WriteInt32 per element matches
            // the per-element tags counted in SerializedSize.
            if (destroy_.Count > 0) {
                foreach (int element in DestroyList) {
                    output.WriteInt32(2,element);
                }
            }
            foreach (GangBattleVoteInfo element in VoteinfoList) {
                output.WriteTag(3,pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
            if (HasIsvote) {
                output.WriteInt32(4,Isvote);
            }
            if (holdcity_.Count > 0) {
                foreach (int element in HoldcityList) {
                    output.WriteInt32(5,element);
                }
            }
            if (HasLeadervoting) {
                output.WriteInt32(6,Leadervoting);
            }
        }
        
        /// <summary>
        /// The cache is not cleared up front here. It still ends correct because every case goes
        /// through a setter or Add method, and each of those clears it.
        /// </summary>
        public override PacketDistributed MergeFrom(pb.CodedInputStream input,PacketDistributed extensionRegistry) {
            SCGangBattleJoin thisMessage=(SCGangBattleJoin)extensionRegistry;
            while (true) {
                uint tag=input.ReadTag();
                switch (tag) {
                    case 0:{
                        return thisMessage;
                    }
                    case 8:{
                        thisMessage.Status=input.ReadInt32();
                        break;
                    }
                    // Tag 16 adds one element. A packed encoding of field 2 (tag 18) has no case
                    // and would be skipped by the default.
                    case 16:{
                        thisMessage.AddDestroy(input.ReadInt32());
                        break;
                    }
                    // Tag 26 is field 3 with wire type 2. Each occurrence builds a new
                    // GangBattleVoteInfo and appends it in stream order.
                    case 26:{
                        GangBattleVoteInfo builderSubField=new GangBattleVoteInfo();
                        input.ReadMessage(builderSubField);
                        thisMessage.AddVoteinfo(builderSubField);
                        break;
                    }
                    case 32:{
                        thisMessage.Isvote=input.ReadInt32();
                        break;
                    }
                    case 40:{
                        thisMessage.AddHoldcity(input.ReadInt32());
                        break;
                    }
                    case 48:{
                        thisMessage.Leadervoting=input.ReadInt32();
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        /// <summary>
        /// Requires Status, Leadervoting and every vote entry to be initialized. Isvote and the
        /// field-2 and field-5 lists are optional, and an empty vote list passes.
        /// </summary>
        public override bool IsInitialized() {
            if (!hasStatus) return false;
            foreach (GangBattleVoteInfo element in VoteinfoList) {
                if (!element.IsInitialized()) return false;
            }
            if (!hasLeadervoting) return false;
            return true;
        }
    }
}
