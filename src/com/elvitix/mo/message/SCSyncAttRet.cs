/*
 * Protocol buffer reply that carries a return code (field 1) plus two repeated message lists:
 * AttStruct entries in field 2 and HeroAtt entries in field 3. The lists grow only through their
 * Add methods, each of which clears the memoized size, and the public list properties hand out
 * read-only views. SerializedSize and WriteTo apply the same length-prefixed framing to every
 * element. MergeFrom appends decoded elements, in stream order, to whatever the instance already
 * holds.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Serialization;
using com.elvitix.mo.message;
using Google.ProtocolBuffers.Collections;
using System.Collections.Generic;

namespace com.elvitix.mo.message {        
    [System.Serializable]                      
    public class SCSyncAttRet : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        public const int PlayerAttArrayFieldNumber = 2;
        public const int HeroAttArrayFieldNumber = 3;
      
        private bool hasRetCode;					
        private int retCode_;					
		
        /// <summary>
        /// Field 2; the order of insertion is the order written to the wire.
        /// </summary>
        private PopsicleList<AttStruct> playerAttArray_ = new PopsicleList<AttStruct>();
		
        /// <summary>
        /// Field 3; it has no presence flag, and an empty list writes nothing.
        /// </summary>
        private PopsicleList<HeroAtt> heroAttArray_ = new PopsicleList<HeroAtt>();
		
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
		
        /// <summary>
        /// Read-only view over field 2; add through AddPlayerAttArray so the size cache is cleared.
        /// </summary>
        public IList<AttStruct> PlayerAttArrayList {
            get { return Lists.AsReadOnly(playerAttArray_); }
        }
        public int playerAttArrayCount { get { return PlayerAttArrayCount; } }
        public int PlayerAttArrayCount {
            get { return playerAttArray_.Count; }
        }
        
        public AttStruct GetPlayerAttArray(int index) {
            return playerAttArray_[index];
        }
        public void AddPlayerAttArray(AttStruct value) {
            playerAttArray_.Add(value);
            memoizedSerializedSize = -1;
        }
		
        /// <summary>
        /// Read-only view over field 3; add through AddHeroAttArray.
        /// </summary>
        public IList<HeroAtt> HeroAttArrayList {
            get { return Lists.AsReadOnly(heroAttArray_); }
        }
        public int heroAttArrayCount { get { return HeroAttArrayCount; } }
        public int HeroAttArrayCount {
            get { return heroAttArray_.Count; }
        }
        
        public HeroAtt GetHeroAttArray(int index) {
            return heroAttArray_[index];
        }
        public void AddHeroAttArray(HeroAtt value) {
            heroAttArray_.Add(value);
            memoizedSerializedSize = -1;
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
            foreach (AttStruct element in PlayerAttArrayList) {
                // Each AttStruct costs one tag byte, the varint of its size and its body. An
                // element of 10 bytes adds 12; one of 128 bytes adds 1 + 2 + 128 = 131, because
                // 128 needs a two-byte varint.
                size += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint)element.SerializedSize()) + element.SerializedSize() ;
            }
            foreach (HeroAtt element in HeroAttArrayList) {
                // HeroAtt elements are framed the same way under field 3. With both lists empty
                // and RetCode unset, the total is 0.
                size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint)element.SerializedSize()) + element.SerializedSize() ;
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
            foreach (AttStruct element in PlayerAttArrayList) {
                // Each element gets its own tag and length, so a list of n elements produces n
                // separate field-2 records rather than one block.
                output.WriteTag(2,WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
            foreach (HeroAtt element in HeroAttArrayList) {
                output.WriteTag(3,WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }
        
        public override PacketDistributed MergeFrom(CodedInputStream isteagmInput,PacketDistributed packetReceived) {
            // The cast throws if packetReceived is not an SCSyncAttRet; the same instance is
            // returned at the end.
            com.elvitix.mo.message.SCSyncAttRet ExistingPacket = (com.elvitix.mo.message.SCSyncAttRet)packetReceived;
                        while (true) {
                uint tag = isteagmInput.ReadTag();
                switch (tag) {
                    case 0: {
                        return ExistingPacket;
                    }
                    case 8: {
                        ExistingPacket.RetCode = isteagmInput.ReadInt32();
                        break;
                    }
                    // Tag 18 is field 2, length-delimited; each record becomes one appended
                    // AttStruct.
                    case 18: {
                        com.elvitix.mo.message.AttStruct subBuilder_ = new com.elvitix.mo.message.AttStruct();
                        isteagmInput.ReadMessage(subBuilder_);
                        ExistingPacket.AddPlayerAttArray(subBuilder_);
                        break;
                    }
                    // Tag 26 is field 3; each record becomes one appended HeroAtt, so merging into
                    // a non-empty instance extends the list rather than replacing it.
                    case 26: {
                        com.elvitix.mo.message.HeroAtt subBuilder_ = new com.elvitix.mo.message.HeroAtt();
                        isteagmInput.ReadMessage(subBuilder_);
                        ExistingPacket.AddHeroAttArray(subBuilder_);
                        break;
                    }
                    // Other tags are skipped, including field 2 or 3 sent with a wire type that is
                    // not length-delimited.
                    default: { isteagmInput.SkipField(tag); break; }
                }
            }
        }
        public override bool IsInitialized() {
            // The first uninitialized element in either list fails the check; RetCode is not
            // required.
            foreach(AttStruct element in PlayerAttArrayList) {
                if(!element.IsInitialized()) {
                    return false;
                }
            }
            foreach(HeroAtt element in HeroAttArrayList) {
                if(!element.IsInitialized()) {
                    return false;
                }
            }
            
            return true;
        }       
    }
}
