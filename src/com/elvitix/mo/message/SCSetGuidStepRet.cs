/*
 * Protocol buffer reply holding two optional int32 fields, a return code (field 1) and a step
 * (field 2). Each setter marks its field present and clears the memoized size. SerializedSize sums
 * only present fields and WriteTo writes exactly those, so an instance with nothing set serializes
 * to zero bytes. MergeFrom fills an existing instance from a stream.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Serialization;
using com.elvitix.mo.message;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {        
    [System.Serializable]                      
    public class SCSetGuidStepRet : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        public const int StepFieldNumber = 2;
      
        private bool hasRetCode;					
        private int retCode_;					
		
        private bool hasStep;					
        private int step_;					
		
        /// <summary>
        /// Cache for SerializedSize; -1 means not computed yet. Setters clear it.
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
		
        public bool HasStep {						
            get { return hasStep; }
        }
		
        /// <summary>
        /// Read-only alias of Step.
        /// </summary>
        public int step { get { return Step; } }
        public int Step {							
            get { return step_; }
            set { SetStep(value); }
        }
        public void SetStep(int value) {
            hasStep = true;
            memoizedSerializedSize = -1;
            step_ = value;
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
                // With RetCode 1 and Step 3 set, each field costs one tag byte and one value byte,
                // so the total is 4.
                size += CodedOutputStream.ComputeInt32Size(1,  RetCode);
            }
            if (HasStep) {
                size += CodedOutputStream.ComputeInt32Size(2,  Step);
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
            // Step is written only if set, but a Step explicitly set to 0 still goes out as two
            // bytes.
            if (HasStep) {
                output.WriteInt32(2,  Step);
            }
        }
        
        /// <summary>
        /// packetReceived must be an SCSetGuidStepRet. Unknown tags are skipped by default.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream isteagmInput,PacketDistributed packetReceived) {
            com.elvitix.mo.message.SCSetGuidStepRet ExistingPacket = (com.elvitix.mo.message.SCSetGuidStepRet)packetReceived;
                        while (true) {
                uint tag = isteagmInput.ReadTag();
                switch (tag) {
                    // ReadTag returns 0 once the input is exhausted, which returns the filled
                    // instance.
                    case 0: {
                        return ExistingPacket;
                    }
                    case 8: {
                        ExistingPacket.RetCode = isteagmInput.ReadInt32();
                        break;
                    }
                    // Tag 16 is field 2 as a varint (2 << 3 | 0). Assigning through Step marks it
                    // present, so a decoded 0 still counts as set.
                    case 16: {
                        ExistingPacket.Step = isteagmInput.ReadInt32();
                        break;
                    }
                    default: { isteagmInput.SkipField(tag); break; }
                }
            }
        }
        public override bool IsInitialized() {
            // Both fields are optional, so any instance passes.
            return true;
        }       
    }
}
