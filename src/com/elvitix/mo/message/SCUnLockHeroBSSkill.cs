/*
 * Protocol buffer reply with two optional int32 fields, a return code (field 1) and a hero ID
 * (field 2). Setters mark presence and drop the cached size, and SerializedSize and WriteTo
 * include only fields that are present. MergeFrom fills an existing instance until the input ends,
 * and IsInitialized accepts any state.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Serialization;
using com.elvitix.mo.message;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {        
    [System.Serializable]                      
    public class SCUnLockHeroBSSkill : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        public const int HeroIDFieldNumber = 2;
      
        private bool hasRetCode;					
        private int retCode_;					
		
        private bool hasHeroID;					
        private int heroID_;					
		
        /// <summary>
        /// -1 means the size is not cached; both setters reset it.
        /// </summary>
        private int memoizedSerializedSize = -1;	
		
        public bool HasRetCode {						
            get { return hasRetCode; }
        }
		
        /// <summary>
        /// Alias of RetCode.
        /// </summary>
        public int result { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {							
            get { return retCode_; }
            set { SetRetCode(value); }
        }
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }
		
        public bool HasHeroID {						
            get { return hasHeroID; }
        }
		
        /// <summary>
        /// Alias of HeroID.
        /// </summary>
        public int heroId { get { return HeroID; } set { HeroID = value; } }
        public int HeroID {						
            get { return heroID_; }
            set { SetHeroID(value); }
        }
        public void SetHeroID(int value) {
            hasHeroID = true;
            memoizedSerializedSize = -1;
            heroID_ = value;
        }
		
        /**  get Serialized size to ceils the performance **/  
        public override int SerializedSize() {
            // Returns the cached size once it has been computed; setting a field resets it.
            int size = memoizedSerializedSize;
            if (size != -1) 
            {
                return size;
            }

            size = 0;
            if (HasRetCode) {
                size += CodedOutputStream.ComputeInt32Size(1,  RetCode);
            }
            if (HasHeroID) {
                // A HeroID of 1000 costs 1 tag byte plus a 2-byte varint, 3 in all; a negative ID
                // costs 11.
                size += CodedOutputStream.ComputeInt32Size(2,  HeroID);
            }

            memoizedSerializedSize = size;
			return size;
        }
        /**  serialize the object   **/  
        public override void WriteTo(CodedOutputStream output) {
            int dummy = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1,  RetCode);
            }
            if (HasHeroID) {
                output.WriteInt32(2,  HeroID);
            }
        }
        
        public override PacketDistributed MergeFrom(CodedInputStream isteagmInput,PacketDistributed packetReceived) {
            com.elvitix.mo.message.SCUnLockHeroBSSkill ExistingPacket = (com.elvitix.mo.message.SCUnLockHeroBSSkill)packetReceived;
                        while (true) {
                uint tag = isteagmInput.ReadTag();
                // ReadTag returns 0 at the end of the input; 8 and 16 are fields 1 and 2 as
                // varints.
                switch (tag) {
                    case 0: {
                        return ExistingPacket;
                    }
                    case 8: {
                        ExistingPacket.RetCode = isteagmInput.ReadInt32();
                        break;
                    }
                    case 16: {
                        // Repeated occurrences overwrite each other, so the last HeroID in the
                        // input is kept.
                        ExistingPacket.HeroID = isteagmInput.ReadInt32();
                        break;
                    }
                    // Anything else is skipped, so unknown fields are not kept in the decoded
                    // instance.
                    default: { isteagmInput.SkipField(tag); break; }
                }
            }
        }
        public override bool IsInitialized() {
            return true;
        }       
    }
}
