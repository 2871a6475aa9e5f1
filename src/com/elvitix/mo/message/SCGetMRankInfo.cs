/*
 * Holds an integer result code (field 1) and one RankNode (field 2), converting them to and from
 * the protobuf wire format. mInfo_ starts as a fresh RankNode and is always sized and written,
 * while the code appears only once set. IsInitialized requires the code.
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
    public class SCGetMRankInfo: PacketDistributed {
        public SCGetMRankInfo()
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
        public const int MINFO_FIELD_NUMBER = 2;
        /// <summary>
        /// Set only by SetMInfo. Because field 2 is always encoded, it only decides whether
        /// IsInitialized checks MInfo.
        /// </summary>
        private bool hasMInfo;
        private RankNode mInfo_ = new RankNode();
        public bool HasMInfo {
            get { return hasMInfo; }
        }
        /// <summary>
        /// Alias of MInfo; assignments go through SetMInfo and so also clear the size cache.
        /// </summary>
        public RankNode rankNode { get { return MInfo; } set { MInfo = value; } }
        public RankNode MInfo {
            get { return mInfo_; }
            set { SetMInfo (value); }
        }
        public void SetMInfo(RankNode value) {
            hasMInfo = true;
            memoizedSerializedSize = -1;
            mInfo_ = value;
        }

        /// <summary>
        /// -1 means the size has not been computed. SerializedSize stores its result here, and
        /// SetRetCode and SetMInfo reset it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Example: code 1 and a 15-byte RankNode give 2 + (1 tag + 1 length + 15) = 19 bytes.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return  memoizedSerializedSize;
            
            size = 0;
            if (HasCode) {
                size += pb::CodedOutputStream.ComputeInt32Size(1, Code);
            }
            int subsize = MInfo.SerializedSize();
            size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            memoizedSerializedSize = size;
            return size;
        }
        
        /// <summary>
        /// The code goes first when present, then tag 2, MInfo's length as a varint, and its bytes.
        /// </summary>
        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasCode) {
                output.WriteInt32(1, Code);
            }
            output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)MInfo.SerializedSize());
            MInfo.WriteTo(output);
        }

        /// <summary>
        /// The second argument is cast to SCGetMRankInfo and filled. Tag 8 sets the code, and 18
        /// reads a RankNode that replaces MInfo rather than merging into it. Tag 0 ends the input,
        /// and other tags are skipped.
        /// </summary>
        public override PacketDistributed MergeFrom (pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCGetMRankInfo builder = (SCGetMRankInfo) extensionRegistry;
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
                    RankNode subMessage = new RankNode ();
                    input.ReadMessage(subMessage);
                    builder.MInfo = subMessage;
                    break;
                }
                }
            }
        }
        
        /// <summary>
        /// Fails without a code; MInfo is checked only when HasMInfo is set.
        /// </summary>
        public override bool IsInitialized() {
            if (!hasCode) return false;
            if (HasMInfo) {
                if (!MInfo.IsInitialized()) return false;
            }
            return true;
        }
    }
}
#endregion
