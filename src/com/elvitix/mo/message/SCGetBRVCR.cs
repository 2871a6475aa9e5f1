/*
 * Holds an integer result code (field 1) and one SCBattleRecord (field 2), encoded to and decoded
 * from the protobuf wire format. vCR_ starts as a fresh SCBattleRecord and is always sized and
 * written, while the code appears only once set. IsInitialized does not require the code.
 */
#region Designer generated code
using com.elvitix.mo.message;
using com.elvitix.mo.distributor;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.DescriptorProtos;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;
using System;
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
    [System.Serializable]
    public class SCGetBRVCR: PacketDistributed {
        public SCGetBRVCR()
        {
        }

        public const int CODE_FIELD_NUMBER = 1;
        private bool hasCode;
        private int code_;
        public bool HasCode {
            get { return hasCode; }
        }
        public int retCode { get { return Code; } set { Code = value; } }
        public int Code {
            get { return this.code_; }
            set { SetRetCode (value); }
        }
        public void SetRetCode(int value) {
            hasCode = true;
            memoizedSerializedSize = -1;
            code_ = value;
        }
        public const int VCR_FIELD_NUMBER = 2;
        /// <summary>
        /// Set only by SetVCR. Because field 2 is always encoded, it only controls whether
        /// IsInitialized checks VCR.
        /// </summary>
        private bool hasVCR;
        private SCBattleRecord vCR_ = new SCBattleRecord();
        public bool HasVCR {
            get { return hasVCR; }
        }
        public SCBattleRecord VCR {
            get { return vCR_; }
            set { SetVCR (value); }
        }
        public void SetVCR(SCBattleRecord value) {
            hasVCR = true;
            memoizedSerializedSize = -1;
            vCR_ = value;
        }

        /// <summary>
        /// -1 means the size has not been computed. SerializedSize stores its result here, and
        /// SetRetCode and SetVCR reset it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Example: code 7 and a 40-byte record give 2 bytes for the code and 1 + 1 + 40 = 42 for
        /// field 2, 44 in total.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return  memoizedSerializedSize;
            
            size = 0;
            if (HasCode) {
                size += pb::CodedOutputStream.ComputeInt32Size(1, Code);
            }
            int subsize = VCR.SerializedSize();
            size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            memoizedSerializedSize = size;
            return size;
        }
        
        /// <summary>
        /// Writes the code when present, then tag 2, the record's length as a varint, and its
        /// bytes.
        /// </summary>
        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasCode) {
                output.WriteInt32(1, Code);
            }
            output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)VCR.SerializedSize());
            VCR.WriteTo(output);
        }

        /// <summary>
        /// Fills the instance passed as the second argument. Tag 8 is the code as a varint, and 18
        /// is a length-delimited SCBattleRecord that replaces VCR. Tag 0 ends the input, and
        /// anything else is skipped.
        /// </summary>
        public override PacketDistributed MergeFrom (pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCGetBRVCR builder = (SCGetBRVCR) extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                case 0: {
                    return builder;
                }
                default: {
                    input.SkipField(tag);
                    break;
                }
                case 8: {
                    builder.Code = input.ReadInt32 ();
                    break;
                }
                case 18: {
                    SCBattleRecord subMessage = new SCBattleRecord ();
                    input.ReadMessage(subMessage);
                    builder.VCR = subMessage;
                    break;
                }
                }
            }
        }
        
        /// <summary>
        /// Passes without a code; only VCR is checked, and only when HasVCR is set.
        /// </summary>
        public override bool IsInitialized() {
            if (HasVCR) {
                if (!VCR.IsInitialized()) return false;
            }
            return true;
        }
    }
}
#endregion
