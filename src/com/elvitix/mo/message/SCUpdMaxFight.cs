/*
 * Protocol buffer reply with a single int32 return code in field 1. SetRetCode marks the code
 * present and clears the cached size, and SerializedSize and WriteTo include it only when it is
 * present. MergeFrom reads the code back from tag 8. IsInitialized requires RetCode to be set.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Serialization;
using com.elvitix.mo.message;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {        
    [System.Serializable]                      
    public class SCUpdMaxFight : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
      
        private bool hasRetCode;					
        private int retCode_;					
		
        /// <summary>
        /// -1 means not yet computed; SetRetCode resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;	
		
        public bool HasRetCode {						
            get { return hasRetCode; }
        }
		
        /// <summary>
        /// Read-only alias of RetCode.
        /// </summary>
        public int result { get { return RetCode; } }
        public int RetCode {							
            get { return retCode_; }
            set { SetRetCode(value); }
        }
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }
		
        /**  get Serialized size to ceils the performance **/  
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) 
            {
                return size;
            }

            size = 0;
            if (HasRetCode) {
                // An unset code yields size 0, while a code that was set to 0 yields 2 (the tag
                // plus one value byte).
                size += CodedOutputStream.ComputeInt32Size(1,  RetCode);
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
        }
        
        /// <summary>
        /// packetReceived must be an SCUpdMaxFight. Tags other than 0 and 8 are skipped by default.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream isteagmInput,PacketDistributed packetReceived) {
            com.elvitix.mo.message.SCUpdMaxFight ExistingPacket = (com.elvitix.mo.message.SCUpdMaxFight)packetReceived;
                        while (true) {
                uint tag = isteagmInput.ReadTag();
                switch (tag) {
                    case 0: {
                        return ExistingPacket;
                    }
                    case 8: {
                        // Repeated occurrences overwrite each other, so the last field 1 in the
                        // input is kept.
                        ExistingPacket.RetCode = isteagmInput.ReadInt32();
                        break;
                    }
                    default: { isteagmInput.SkipField(tag); break; }
                }
            }
        }
        public override bool IsInitialized() {
            // An instance built without calling SetRetCode, or decoded from input lacking field 1,
            // fails this check.
            if (!HasRetCode) return false;
            return true;
        }       
    }
}
