/*
 * Holds an integer result code (field 1) and a repeated list of BRInfo records (field 2),
 * converting them to and from the protobuf wire format. Additions clear a cached size, WriteTo
 * length-prefixes each record, and MergeFrom appends records to the instance given as its second
 * argument. IsInitialized checks the records but not the code.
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
using System.Collections;
using System.Collections.Generic;
using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using scg = global::System.Collections.Generic;

namespace com.elvitix.mo.message
{
    [System.Serializable]
    public class SCGetBR: PacketDistributed {
        public SCGetBR()
        {
        }

        public const int CODE_FIELD_NUMBER = 1;
        /// <summary>
        /// Set only by SetRetCode; the code is counted and written only while this is true.
        /// </summary>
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
        /// <summary>
        /// Code, retCode and MergeFrom all end here, so the size cache is cleared on every
        /// assignment.
        /// </summary>
        public void SetRetCode(int value) {
            hasCode = true;
            memoizedSerializedSize = -1;
            code_ = value;
        }
        public const int BRINFO_FIELD_NUMBER = 2;
        /// <summary>
        /// Modified only by AddBrInfos; BRInfoList and records give a read-only wrapper over it.
        /// </summary>
        private pb::Collections.PopsicleList<BRInfo> brInfo_ = new pb::Collections.PopsicleList<BRInfo>();
        public scg::IList<BRInfo> records { get { return BRInfoList; } }
        public scg::IList<BRInfo> BRInfoList {
            get { return pbc::Lists.AsReadOnly(this.brInfo_); }
        }
        /// <summary>
        /// recordCount and dwTimes on the next line both return the same element count as
        /// BRInfoCount.
        /// </summary>
        public int recordCount { get { return BRInfoCount; } }
        public int dwTimes { get { return BRInfoCount; } }
        public int BRInfoCount {
            get { return brInfo_.Count; }
        }
        /// <summary>
        /// index must be between 0 and BRInfoCount - 1.
        /// </summary>
        public BRInfo GetBrInfos(int index) {
            return brInfo_ [index];
        }
        public void AddBrInfos (BRInfo value) {
            brInfo_.Add (value);
            memoizedSerializedSize = -1;
        }
        
        /// <summary>
        /// -1 marks the size as uncomputed; the computed result is cached and returned until a
        /// setter resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Example: code 2 and three 20-byte records give 2 bytes for the code plus 3 × (1 tag + 1
        /// length + 20) = 66, so 68 in total. A record over 127 bytes needs a 2-byte length.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return  memoizedSerializedSize;
            
            size = 0;
            if (HasCode) {
                size += pb::CodedOutputStream.ComputeInt32Size(1, Code);
            }
            foreach (BRInfo element in BRInfoList) {
                int subsize = element.SerializedSize();
                size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            }
            memoizedSerializedSize = size;
            return size;
        }
        
        /// <summary>
        /// Records are written in list order, each as tag 2, its varint length, then its bytes.
        /// </summary>
        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasCode) {
                output.WriteInt32(1, Code);
            }
            foreach (BRInfo element in BRInfoList) {
                output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }

        /// <summary>
        /// The second argument is cast to SCGetBR and filled. Tag 8 sets the code, tag 18 reads a
        /// BRInfo and appends it, tag 0 ends the input and other tags are skipped. Records from
        /// repeated merges therefore accumulate.
        /// </summary>
        public override PacketDistributed MergeFrom (pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCGetBR builder = (SCGetBR) extensionRegistry;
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
                    BRInfo subMessage = new BRInfo ();
                    input.ReadMessage(subMessage);
                    builder.AddBrInfos (subMessage);
                    break;
                }
                }
            }
        }
        
        /// <summary>
        /// A missing code does not make this fail; each record is checked recursively, and an empty
        /// list passes.
        /// </summary>
        public override bool IsInitialized() {
            foreach (BRInfo element in BRInfoList) {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    }
}
#endregion
