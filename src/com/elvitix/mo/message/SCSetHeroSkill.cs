/*
 * Protocol buffer reply that pairs a return code (field 1) with one HeroAtt (field 2), a repeated
 * AttStruct list (field 3) and a repeated SDataStruct list (field 4). Setters and Add methods
 * clear the memoized size, so SerializedSize recomputes after any change made through them.
 * WriteTo walks the fields in number order and prefixes every nested message with its length.
 * MergeFrom decodes the same tags back into an existing instance, appending to the lists and
 * replacing the HeroAtt.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Serialization;
using com.elvitix.mo.message;
using Google.ProtocolBuffers.Collections;
using System.Collections.Generic;

namespace com.elvitix.mo.message {        
    [System.Serializable]                      
    public class SCSetHeroSkill : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        public const int HeroAttFieldNumber = 2;
        public const int PlayerAttArrayFieldNumber = 3;
        public const int SDatasFieldNumber = 4;
      
        private bool hasRetCode;					
        private int retCode_;					
		
        /// <summary>
        /// Unlike the other flags, this one is public. HasHeroAtt and IsInitialized read it, while
        /// SerializedSize and WriteTo handle field 2 without consulting it.
        /// </summary>
        public bool hasHeroAtt;				
        /// <summary>
        /// Non-null default so that the unconditional sizing and writing of field 2 always have an
        /// object to call.
        /// </summary>
        private HeroAtt heroAtt_ = new HeroAtt();	
		
        private PopsicleList<com.elvitix.mo.message.AttStruct> playerAttArray_ = new PopsicleList<com.elvitix.mo.message.AttStruct>();
		
        private PopsicleList<com.elvitix.mo.message.SDataStruct> sDatas_ = new PopsicleList<com.elvitix.mo.message.SDataStruct>();
		
        /// <summary>
        /// -1 means the size has not been computed. Adding to either list resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;	
		
        public bool HasRetCode {						
            get { return hasRetCode; }
        }
		
        /// <summary>
        /// Alias of RetCode; its setter goes through SetRetCode.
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
		
        public bool HasHeroAtt {
            get { return hasHeroAtt; }
        }
		
        /// <summary>
        /// Alias of HeroAtt that routes assignment through SetHeroAtt.
        /// </summary>
        public HeroAtt heroAtt { get { return HeroAtt; } set { HeroAtt = value; } }
        public HeroAtt HeroAtt{
            get { return heroAtt_; }
            set { SetHeroAtt(value); }
        }
        public void SetHeroAtt(HeroAtt record) {
            hasHeroAtt = true;
            memoizedSerializedSize = -1;
            heroAtt_ = record;
        }
		
        public IList<com.elvitix.mo.message.AttStruct> PlayerAttArrayList {
            // Read-only view; growth goes through AddPlayerAttArray, which resets the cache.
            get { return Lists.AsReadOnly(playerAttArray_); }
        }
        public int playerAttArrayCount { get { return PlayerAttArrayCount; } }
        public int PlayerAttArrayCount {
            get { return playerAttArray_.Count; }
        }
        
        public com.elvitix.mo.message.AttStruct GetPlayerAttArray(int index) {
            return playerAttArray_[index];
        }
        public void AddPlayerAttArray(com.elvitix.mo.message.AttStruct value) {
            playerAttArray_.Add(value);
            memoizedSerializedSize = -1;
        }
		
        /// <summary>
        /// Alias of SDatasList.
        /// </summary>
        public IList<com.elvitix.mo.message.SDataStruct> taskDatas { get { return SDatasList; } }
        public IList<com.elvitix.mo.message.SDataStruct> SDatasList {
            get { return Lists.AsReadOnly(sDatas_); }
        }
        public int taskDatasCount { get { return SDatasCount; } }
        public int SDatasCount {
            get { return sDatas_.Count; }
        }
        
        public com.elvitix.mo.message.SDataStruct GetSDatas(int index) {
            return sDatas_[index];
        }
        public void AddSDatas(com.elvitix.mo.message.SDataStruct value) {
            sDatas_.Add(value);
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
            // Field 2 is always counted: an empty HeroAtt of size 0 still costs 2 bytes, one for
            // the tag and one for the zero length.
            size += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint)HeroAtt.SerializedSize()) + HeroAtt.SerializedSize() ;
            foreach (com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
                // Each element costs one tag byte for field 3, the varint of its size, then its
                // body. Two AttStructs of 4 and 130 bytes add (1+1+4) + (1+2+130) = 139.
                size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint)element.SerializedSize()) + element.SerializedSize() ;
            }
            foreach (com.elvitix.mo.message.SDataStruct element in SDatasList) {
                // Field 4 uses the same framing, so the cached size equals the sum of what WriteTo
                // emits for both lists.
                size += CodedOutputStream.ComputeTagSize(4) + CodedOutputStream.ComputeRawVarint32Size((uint)element.SerializedSize()) + element.SerializedSize() ;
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
            // Emitted even when HeroAtt was never set, so a decoded copy of this message will
            // report HasHeroAtt as true.
            output.WriteTag(2,WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)HeroAtt.SerializedSize());
            HeroAtt.WriteTo(output);
            // Lists are written element by element in stored order, and MergeFrom preserves that
            // order by appending.
            foreach (com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
                output.WriteTag(3,WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
            foreach (com.elvitix.mo.message.SDataStruct element in SDatasList) {
                output.WriteTag(4,WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }
        
        public override PacketDistributed MergeFrom(CodedInputStream isteagmInput,PacketDistributed packetReceived) {
            com.elvitix.mo.message.SCSetHeroSkill ExistingPacket = (com.elvitix.mo.message.SCSetHeroSkill)packetReceived;
                        while (true) {
                uint tag = isteagmInput.ReadTag();
                // Tag values encode (field << 3) | wire type: 8 is field 1 as a varint, and 18, 26
                // and 34 are fields 2, 3 and 4, length-delimited. A tag of 0 means the input has
                // ended.
                switch (tag) {
                    case 0: {
                        return ExistingPacket;
                    }
                    case 8: {
                        ExistingPacket.RetCode = isteagmInput.ReadInt32();
                        break;
                    }
                    // Decodes into a new HeroAtt and replaces the existing one, so a second field
                    // 2 in the input discards the first.
                    case 18: {
                        com.elvitix.mo.message.HeroAtt subBuilder_ = new com.elvitix.mo.message.HeroAtt();
                        isteagmInput.ReadMessage(subBuilder_);
                        ExistingPacket.HeroAtt = subBuilder_;
                        break;
                    }
                    // Each occurrence appends one AttStruct; merging the same bytes twice into one
                    // instance doubles the list.
                    case 26: {
                        com.elvitix.mo.message.AttStruct subBuilder_ = new com.elvitix.mo.message.AttStruct();
                        isteagmInput.ReadMessage(subBuilder_);
                        ExistingPacket.AddPlayerAttArray(subBuilder_);
                        break;
                    }
                    case 34: {
                        com.elvitix.mo.message.SDataStruct subBuilder_ = new com.elvitix.mo.message.SDataStruct();
                        isteagmInput.ReadMessage(subBuilder_);
                        ExistingPacket.AddSDatas(subBuilder_);
                        break;
                    }
                    // Unlisted tags are skipped rather than failing, including field 1 sent with
                    // another wire type (tag 10).
                    default: { isteagmInput.SkipField(tag); break; }
                }
            }
        }
        public override bool IsInitialized() {
            // An unset HeroAtt is not validated here.
            if (HasHeroAtt) {
                if (!HeroAtt.IsInitialized()) {
                    return false;
                }
            }
            // Any uninitialized element in either list makes the whole message uninitialized;
            // RetCode is not required.
            foreach(com.elvitix.mo.message.AttStruct element in PlayerAttArrayList) {
                if(!element.IsInitialized()) {
                    return false;
                }
            }
            foreach(com.elvitix.mo.message.SDataStruct element in SDatasList) {
                if(!element.IsInitialized()) {
                    return false;
                }
            }
            
            return true;
        }       
    }
}
