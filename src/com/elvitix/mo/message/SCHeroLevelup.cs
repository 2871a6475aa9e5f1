/*
 * Carries a hero level-up reply as a protocol buffer message: a return code in field 1, one nested
 * HeroAtt in field 2 and a repeated list of SDataStruct in field 3. Setters and Add methods record
 * the change and clear the memoized size. SerializedSize computes and caches the byte count, and
 * WriteTo emits the fields in field-number order using the same arithmetic. MergeFrom reads tags
 * until the input ends and fills an existing instance, and IsInitialized walks the nested
 * messages.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Serialization;
using com.elvitix.mo.message;
using Google.ProtocolBuffers.Collections;
using System.Collections.Generic;

namespace com.elvitix.mo.message {        
    [System.Serializable]                      
    public class SCHeroLevelup : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        public const int HeroAttFieldNumber = 2;
        public const int SDatasFieldNumber = 3;
      
        private bool hasRetCode;					
        private int retCode_;					
		
        private bool hasHeroAtt;				
        /// <summary>
        /// Starts as an empty HeroAtt rather than null, so SerializedSize and WriteTo can call into
        /// it even when no hero data was ever set.
        /// </summary>
        private HeroAtt heroAtt_ = new HeroAtt();	
		
        private PopsicleList<com.elvitix.mo.message.SDataStruct> sDatas_ = new PopsicleList<com.elvitix.mo.message.SDataStruct>();
		
        /// <summary>
        /// Cache for SerializedSize; -1 means not yet computed. Setters and Add methods reset it.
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
		
        public bool HasHeroAtt {
            get { return hasHeroAtt; }
        }
		
        /// <summary>
        /// Alias of HeroAtt; assigning through it goes via SetHeroAtt, so the presence flag and the
        /// size cache are updated.
        /// </summary>
        public HeroAtt resultset { get { return HeroAtt; } set { HeroAtt = value; } }
        public HeroAtt HeroAtt{
            get { return heroAtt_; }
            set { SetHeroAtt(value); }
        }
        public void SetHeroAtt(HeroAtt record) {
            hasHeroAtt = true;
            memoizedSerializedSize = -1;
            heroAtt_ = record;
        }
		
        public IList<com.elvitix.mo.message.SDataStruct> taskDatas { get { return SDatasList; } }
        public IList<com.elvitix.mo.message.SDataStruct> SDatasList {
            // Returns a read-only view, so AddSDatas is the only way to grow the list, and the
            // size cache stays in step with it.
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
                // One tag byte plus the varint of the value: a RetCode of 5 costs 2 bytes and 150
                // costs 3. Any negative value costs 11, because int32 negatives are sign-extended
                // to ten varint bytes.
                size += CodedOutputStream.ComputeInt32Size(1,  RetCode);
            }
            // Field 2 is counted whether or not HasHeroAtt is true, matching WriteTo. A HeroAtt
            // whose own size is 20 adds 1 tag byte, 1 length byte and 20 body bytes, 22 in all;
            // one of 200 bytes adds 1 + 2 + 200 = 203.
            size += CodedOutputStream.ComputeTagSize(2) + CodedOutputStream.ComputeRawVarint32Size((uint)HeroAtt.SerializedSize()) + HeroAtt.SerializedSize() ;
            foreach (com.elvitix.mo.message.SDataStruct element in SDatasList) {
                // Each element is framed the same way as HeroAtt, so an empty list adds nothing
                // and three elements add three separate tag and length prefixes.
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
            // The length prefix goes before the body so a reader can bound the nested message. The
            // prefix must equal what HeroAtt.WriteTo actually emits, which is why both come from
            // HeroAtt.SerializedSize.
            output.WriteTag(2,WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)HeroAtt.SerializedSize());
            HeroAtt.WriteTo(output);
            foreach (com.elvitix.mo.message.SDataStruct element in SDatasList) {
                output.WriteTag(3,WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }
        
        /// <summary>
        /// Decodes into packetReceived, which must be an SCHeroLevelup or the cast throws. Repeated
        /// fields append to what is already there, and later scalar values overwrite earlier ones.
        /// Tags that are not listed are skipped by default.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream isteagmInput,PacketDistributed packetReceived) {
            com.elvitix.mo.message.SCHeroLevelup ExistingPacket = (com.elvitix.mo.message.SCHeroLevelup)packetReceived;
                        while (true) {
                // ReadTag yields 0 at the end of the input, which ends the loop in case 0. Every
                // other value packs the field number and wire type as (field << 3) | type.
                uint tag = isteagmInput.ReadTag();
                switch (tag) {
                    case 0: {
                        return ExistingPacket;
                    }
                    // Tag 8 is field 1 as a varint; if it appears more than once, the last value
                    // wins.
                    case 8: {
                        ExistingPacket.RetCode = isteagmInput.ReadInt32();
                        break;
                    }
                    // Tag 18 is field 2, length-delimited. A fresh HeroAtt is decoded and replaces
                    // the current one, so a repeated field 2 is not merged into the earlier value.
                    case 18: {
                        com.elvitix.mo.message.HeroAtt subBuilder_ = new com.elvitix.mo.message.HeroAtt();
                        isteagmInput.ReadMessage(subBuilder_);
                        ExistingPacket.HeroAtt = subBuilder_;
                        break;
                    }
                    // Tag 26 is field 3; each occurrence appends one SDataStruct to any elements
                    // the instance already held.
                    case 26: {
                        com.elvitix.mo.message.SDataStruct subBuilder_ = new com.elvitix.mo.message.SDataStruct();
                        isteagmInput.ReadMessage(subBuilder_);
                        ExistingPacket.AddSDatas(subBuilder_);
                        break;
                    }
                    default: { isteagmInput.SkipField(tag); break; }
                }
            }
        }
        public override bool IsInitialized() {
            // An unset HeroAtt is not checked here, though WriteTo still emits it.
            if (HasHeroAtt) {
                if (!HeroAtt.IsInitialized()) {
                    return false;
                }
            }
            foreach(com.elvitix.mo.message.SDataStruct element in SDatasList) {
                if(!element.IsInitialized()) {
                    return false;
                }
            }
            
            // Also reached when the list is empty, and nothing here requires RetCode.
            return true;
        }       
    }
}
