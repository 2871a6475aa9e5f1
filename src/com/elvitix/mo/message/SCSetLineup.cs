/*
 * Protocol buffer reply with three optional fields: an int32 return code (1), an int32 type (2)
 * and a string lineup (3). Setters record presence and clear the size cache, and SerializedSize
 * and WriteTo both include only present fields. MergeFrom reads the fields back into an existing
 * instance. No nested messages are involved, so every instance counts as initialized.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Serialization;
using com.elvitix.mo.message;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {        
    [System.Serializable]                      
    public class SCSetLineup : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        public const int TypeFieldNumber = 2;
        public const int LineupFieldNumber = 3;
      
        private bool hasRetCode;					
        private int retCode_;					
		
        private bool hasType;					
        private int type_;					
		
        private bool hasLineup;					
        /// <summary>
        /// Starts empty and absent; HasLineup, not the string's length, decides whether field 3 is
        /// written.
        /// </summary>
        private string lineup_ = string.Empty;	
		
        /// <summary>
        /// -1 means not yet computed; each setter resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;	
		
        public bool HasRetCode {						
            get { return hasRetCode; }
        }
		
        /// <summary>
        /// Alias of RetCode, settable through SetRetCode.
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
		
        public bool HasType {						
            get { return hasType; }
        }
		
        /// <summary>
        /// Alias of Type, settable through SetType.
        /// </summary>
        public int type { get { return Type; } set { Type = value; } }
        public int Type {							
            get { return type_; }
            set { SetType(value); }
        }
        public void SetType(int value) {
            hasType = true;
            memoizedSerializedSize = -1;
            type_ = value;
        }
		
        public bool HasLineup {					
            get { return hasLineup; }
        }
		
        public string Lineup {						
            get { return lineup_; }
            set { SetLineup(value); }
        }
        public void SetLineup(string value) {
            hasLineup = true;
            memoizedSerializedSize = -1;
            lineup_ = value;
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
                size += CodedOutputStream.ComputeInt32Size(1,  RetCode);
            }
            if (HasType) {
                size += CodedOutputStream.ComputeInt32Size(2,  Type);
            }
            if (HasLineup) {
                // Counts a tag byte, the varint length of the UTF-8 bytes, then the bytes. "abc"
                // costs 1 + 1 + 3 = 5, and a 200-byte string costs 1 + 2 + 200 = 203.
                size += CodedOutputStream.ComputeStringSize(3,  Lineup);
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
            if (HasType) {
                output.WriteInt32(2,  Type);
            }
            if (HasLineup) {
                // Written only when set, so an explicitly assigned empty string still goes out as
                // two bytes, the tag and a zero length.
                output.WriteString(3,  Lineup);
            }
        }
        
        /// <summary>
        /// packetReceived must be an SCSetLineup. Unknown tags are skipped by default.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream isteagmInput,PacketDistributed packetReceived) {
            com.elvitix.mo.message.SCSetLineup ExistingPacket = (com.elvitix.mo.message.SCSetLineup)packetReceived;
                        while (true) {
                uint tag = isteagmInput.ReadTag();
                switch (tag) {
                    // ReadTag returns 0 at the end of the input, which ends the loop.
                    case 0: {
                        return ExistingPacket;
                    }
                    case 8: {
                        ExistingPacket.RetCode = isteagmInput.ReadInt32();
                        break;
                    }
                    case 16: {
                        // Tag 16 is field 2 as a varint; a later occurrence overwrites an earlier
                        // one.
                        ExistingPacket.Type = isteagmInput.ReadInt32();
                        break;
                    }
                    // Tag 26 is field 3, length-delimited; the string is stored through Lineup,
                    // which marks it present.
                    case 26: {
                        ExistingPacket.Lineup = isteagmInput.ReadString();
                        break;
                    }
                    default: { isteagmInput.SkipField(tag); break; }
                }
            }
        }
        public override bool IsInitialized() {
            return true;
        }       
    }
}
