/*
 * Defines a message with no fields. Its encoded size is always 0, WriteTo writes nothing,
 * MergeFrom consumes and discards every field until the end-of-input tag, and IsInitialized is
 * always true.
 */
using pb=Google.ProtocolBuffers;
namespace com.elvitix.mo.message {
    [System.Serializable]
    public class SCGangBattleHitRank : PacketDistributed {
         /// <summary>
         /// Nothing resets this, so after the first call SerializedSize returns the cached 0.
         /// </summary>
         private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size=memoizedSerializedSize;
            if (size!=-1) {
                return size;
            }
            
            size=0;
            memoizedSerializedSize=size;
            return size;
        }
        public override void WriteTo(pb.CodedOutputStream output) {
            int size=SerializedSize();
        }
        
        /// <summary>
        /// With no fields, only the end-of-input tag 0 is handled; any other tag matches no case
        /// and is skipped by default.
        /// </summary>
        public override PacketDistributed MergeFrom(pb.CodedInputStream input,PacketDistributed extensionRegistry) {
            SCGangBattleHitRank thisMessage=(SCGangBattleHitRank)extensionRegistry;
            while (true) {
                uint tag=input.ReadTag();
                switch (tag) {
                    case 0:{
                        return thisMessage;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }
        public override bool IsInitialized() {
          return true;
        }
    }
}
