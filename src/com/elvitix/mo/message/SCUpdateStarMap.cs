/*
 * Protocol buffer reply with a return code (field 1), a repeated int32 list (field 2), a single
 * RewardMsg (field 3) and a repeated SDataStruct list (field 4). The setters and Add methods each
 * clear the memoized size. SerializedSize mirrors WriteTo byte for byte, counting each int of
 * field 2 as its own tagged varint and framing the messages with length prefixes. MergeFrom
 * decodes these tags back into an existing instance, appending to both lists and replacing the
 * RewardMsg.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Serialization;
using com.elvitix.mo.message;
using Google.ProtocolBuffers.Collections;
using System.Collections.Generic;

namespace com.elvitix.mo.message {        
    [System.Serializable]                      
    public class SCUpdateStarMap : PacketDistributed {
        public const int RetCodeFieldNumber = 1;
        public const int CriIdFieldNumber = 2;
        public const int MsgFieldNumber = 3;
        public const int SDatasFieldNumber = 4;
      
        private bool hasRetCode;					
        private int retCode_;					
		
        /// <summary>
        /// Field 2, kept as plain ints and written one tag per element.
        /// </summary>
        private PopsicleList<int> criId_ = new PopsicleList<int>();
		
        private bool hasMsg;				
        /// <summary>
        /// Non-null default because field 3 is sized and written on every call, regardless of
        /// HasMsg.
        /// </summary>
        private RewardMsg msg_ = new RewardMsg();	
		
        private PopsicleList<com.elvitix.mo.message.SDataStruct> sDatas_ = new PopsicleList<com.elvitix.mo.message.SDataStruct>();
		
        /// <summary>
        /// -1 marks an uncomputed size. Adding to any list clears the cache.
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
		
        /// <summary>
        /// Alias of CriIdList.
        /// </summary>
        public IList<int> unlockedNodes { get { return CriIdList; } }
        public IList<int> CriIdList {
            get { return Lists.AsReadOnly(criId_); }
        }
        public int CriIdCount {
            get { return criId_.Count; }
        }
        
        public int GetCriId(int index) {
            return criId_[index];
        }
        public void AddCriId(int value) {
            criId_.Add(value);
            memoizedSerializedSize = -1;
        }
		
        public bool HasMsg {
            get { return hasMsg; }
        }
		
        /// <summary>
        /// Alias of Msg; assignment goes through SetMsg.
        /// </summary>
        public RewardMsg attSync { get { return Msg; } set { Msg = value; } }
        public RewardMsg Msg{
            get { return msg_; }
            set { SetMsg(value); }
        }
        public void SetMsg(RewardMsg record) {
            hasMsg = true;
            memoizedSerializedSize = -1;
            msg_ = record;
        }
		
        /// <summary>
        /// Alias of SDatasList.
        /// </summary>
        public IList<com.elvitix.mo.message.SDataStruct> taskDatas { get { return SDatasList; } }
        public IList<com.elvitix.mo.message.SDataStruct> SDatasList {
            get { return Lists.AsReadOnly(sDatas_); }
        }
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
            {
                // Sums only the varint bytes of the values: for [5, 300] that is 1 + 2 = 3, and
                // each negative value contributes 10.
                int dataSize = 0;
                foreach (int element in CriIdList) {
                    dataSize += CodedOutputStream.ComputeInt32SizeNoTag(element);
                }
                size += dataSize;                    
                // Adds one tag byte per element, since field 2 with varint type has a single-byte
                // tag. For [5, 300] the block totals 3 + 2 = 5, which matches the two WriteInt32
                // calls in WriteTo.
                size += 1 * criId_.Count;
            }    
                // Field 3 is always counted: a RewardMsg of 40 bytes adds 1 + 1 + 40 = 42, and an
                // empty one still adds 2.
                size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint)Msg.SerializedSize()) + Msg.SerializedSize() ;
                foreach (com.elvitix.mo.message.SDataStruct element in SDatasList) {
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
            // Each value is written with its own field-2 tag rather than as one length-prefixed
            // block.
            if (criId_.Count > 0) {
                foreach (int element in CriIdList) {
                    output.WriteInt32(2, element);
                }
            }
            // Emitted even if Msg was never set, so HasMsg on a decoded copy becomes true.
            output.WriteTag(3,WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)Msg.SerializedSize());
            Msg.WriteTo(output);
            foreach (com.elvitix.mo.message.SDataStruct element in SDatasList) {
                output.WriteTag(4,WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }
        
        public override PacketDistributed MergeFrom(CodedInputStream isteagmInput,PacketDistributed packetReceived) {
            com.elvitix.mo.message.SCUpdateStarMap ExistingPacket = (com.elvitix.mo.message.SCUpdateStarMap)packetReceived;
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
                    // Tag 16 is field 2 as a single varint, appended once per occurrence. A packed
                    // run would arrive as tag 18, which is not listed and falls through to the
                    // default skip.
                    case 16: {
                        ExistingPacket.AddCriId(isteagmInput.ReadInt32());
                        break;
                    }
                    // Tag 26 is field 3; a fresh RewardMsg replaces the current one rather than
                    // merging with it.
                    case 26: {
                        com.elvitix.mo.message.RewardMsg subBuilder_ = new com.elvitix.mo.message.RewardMsg();
                        isteagmInput.ReadMessage(subBuilder_);
                        ExistingPacket.Msg = subBuilder_;
                        break;
                    }
                    // Tag 34 is field 4; each record appends one SDataStruct.
                    case 34: {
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
            // The int list needs no check. Only the RewardMsg, when present, and each SDataStruct
            // are validated, and RetCode is optional.
            if (HasMsg) {
                if (!Msg.IsInitialized()) {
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
