/*
 * Encodes and decodes a short message of three optional int32 fields: Result (field 1), GangScore
 * (field 2) and lGangWinTimes (field 3). Setters flag presence and clear the cached size.
 * SerializedSize and WriteTo cover the present fields in the same order. MergeFrom fills the
 * instance passed as extensionRegistry until the end-of-input tag, and only Result is required for
 * IsInitialized.
 */
using pb=Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
    [System.Serializable]
    public class SCGangBattleFightOver : PacketDistributed {
        public bool HasResult{get{return hasResult;}}
        /// <summary>
        /// retCode and iResult both forward to Result, so setting either marks field 1 present.
        /// </summary>
        public int retCode { get { return Result; } set { Result = value; } }
        public int iResult { get { return Result; } set { Result = value; } }
        public int Result{get{return result_;}set{SetResult(value);}
        }
        public void SetResult(int value) {
            hasResult=true;
            memoizedSerializedSize = -1;
            result_=value;
        }
        public bool HasGangScore{get{return hasGangScore;}}
        public int GangScore{get{return gangScore_;}set{SetGangScore(value);}
        }
        public void SetGangScore(int value) {
            hasGangScore=true;
            memoizedSerializedSize = -1;
            gangScore_=value;
        }
        public const int RESULT_FIELD_NUMBER=1;
        private bool hasResult;
        private int result_;
        public const int GANGSCORE_FIELD_NUMBER=2;
    
        private bool hasGangScore;
        private int gangScore_;
         /// <summary>
         /// Cached size, -1 until first computed; it is cleared when a field is set.
         /// </summary>
         private int memoizedSerializedSize = -1;
        
        private bool hasLGangWinTimes_;
        private int lGangWinTimes_;
        /// <summary>Field 3, which the client reads and no other field of this message holds.</summary>
        public int lGangWinTimes { get { return lGangWinTimes_; } set { hasLGangWinTimes_ = true; lGangWinTimes_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// Reports whether field 3 (lGangWinTimes) has been set or read.
        /// </summary>
        public bool hasHp { get { return hasLGangWinTimes_; } }
        /// <summary>
        /// Example: Result = 1 and GangScore = 150 give 2 bytes for field 1 and 1 + 2 for field 2,
        /// so 5 is cached and returned until a setter clears it.
        /// </summary>
        public override int SerializedSize() {
            int size=memoizedSerializedSize;
            if (size!=-1) {
                return size;
            }
            
            size=0;
            if (HasResult) {
                size+=pb.CodedOutputStream.ComputeInt32Size(1,Result);
            }
            if (HasGangScore) {
                size+=pb.CodedOutputStream.ComputeInt32Size(2,GangScore);
            }
            // Field 3 has one tag byte plus its varint, the same as the two fields above.
            if (hasLGangWinTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, lGangWinTimes_);
            memoizedSerializedSize=size;
            return size;
        }
        
        public override void WriteTo(pb.CodedOutputStream output) {
            int size=SerializedSize();
            if (HasResult) {
                output.WriteInt32(1,Result);
            }
            if (HasGangScore) {
                output.WriteInt32(2,GangScore);
            }
            if (hasLGangWinTimes_) output.WriteInt32(3, lGangWinTimes_);
        }
        
        public override PacketDistributed MergeFrom(pb.CodedInputStream input,PacketDistributed extensionRegistry) {
            SCGangBattleFightOver thisMessage=(SCGangBattleFightOver)extensionRegistry;
            thisMessage.memoizedSerializedSize = -1;
            while (true) {
                uint tag=input.ReadTag();
                switch (tag) {
                    case 0:{
                        return thisMessage;
                    }
                    case 8:{
                        thisMessage.Result=input.ReadInt32();
                        break;
                    }
                    case 16:{
                        thisMessage.GangScore=input.ReadInt32();
                        break;
                    }
                    // Tag 24 is field 3 as a varint. The flag is set here because the backing
                    // field is assigned directly rather than through the property; the cache was
                    // already cleared before the loop.
                    case 24: { thisMessage.hasLGangWinTimes_ = true; thisMessage.lGangWinTimes_ = input.ReadInt32(); break; }
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        public override bool IsInitialized() {
          if (!hasResult) return false;
          return true;
        }
    }
}
