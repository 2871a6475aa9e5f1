/*
 * Holds an integer result code (field 1) and one PArenaInfo (field 2), converting them to and from
 * the protobuf wire format. pInfo_ starts as a fresh PArenaInfo and is always sized and written,
 * while the code appears only once set. IsInitialized does not require the code.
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
    public class SCGetPArenaInfo: PacketDistributed {
        public SCGetPArenaInfo()
        {
        }

        public const int CODE_FIELD_NUMBER = 1;
        private bool hasCode;
        private int code_;
        public bool HasCode {
            get { return hasCode; }
        }
        /// <summary>
        /// Read-only alias of Code; it has no setter.
        /// </summary>
        public int Error { get { return Code; } }
        public int Code {
            get { return this.code_; }
            set { SetRetCode (value); }
        }
        public void SetRetCode(int value) {
            hasCode = true;
            memoizedSerializedSize = -1;
            code_ = value;
        }
        public const int PINFO_FIELD_NUMBER = 2;
        private bool hasPInfo;
        /// <summary>
        /// Starts as a new PArenaInfo, so PInfo can be read, sized and written before anything is
        /// assigned.
        /// </summary>
        private PArenaInfo pInfo_ = new PArenaInfo();
        public bool HasPInfo {
            get { return hasPInfo; }
        }
        /// <summary>
        /// Read-only alias of PInfo.
        /// </summary>
        public PArenaInfo info { get { return PInfo; } }
        public PArenaInfo PInfo {
            get { return pInfo_; }
            set { SetPInfo (value); }
        }
        /// <summary>
        /// Marks field 2 present and clears the size cache; HasPInfo only matters to IsInitialized.
        /// </summary>
        public void SetPInfo(PArenaInfo value) {
            hasPInfo = true;
            memoizedSerializedSize = -1;
            pInfo_ = value;
        }

        /// <summary>
        /// -1 means uncomputed; once computed, the size is cached until a setter resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Example: code 3 and a 130-byte PArenaInfo give 2 + (1 tag + 2 length + 130) = 135 bytes.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return  memoizedSerializedSize;
            
            size = 0;
            if (HasCode) {
                size += pb::CodedOutputStream.ComputeInt32Size(1, Code);
            }
            int subsize = PInfo.SerializedSize();
            size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            memoizedSerializedSize = size;
            return size;
        }
        
        /// <summary>
        /// Writes the code when present, then tag 2, PInfo's varint length, and its bytes.
        /// </summary>
        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasCode) {
                output.WriteInt32(1, Code);
            }
            output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)PInfo.SerializedSize());
            PInfo.WriteTo(output);
        }

        /// <summary>
        /// The second argument is cast to SCGetPArenaInfo and filled. Tag 8 sets the code, and 18
        /// reads a PArenaInfo that replaces PInfo. Tag 0 ends the input, and other tags are
        /// skipped.
        /// </summary>
        public override PacketDistributed MergeFrom (pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCGetPArenaInfo builder = (SCGetPArenaInfo) extensionRegistry;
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
                    PArenaInfo subMessage = new PArenaInfo ();
                    input.ReadMessage(subMessage);
                    builder.PInfo = subMessage;
                    break;
                }
                }
            }
        }
        
        /// <summary>
        /// Passes with no code; PInfo is checked only when HasPInfo is set.
        /// </summary>
        public override bool IsInitialized() {
            if (HasPInfo) {
                if (!PInfo.IsInitialized()) return false;
            }
            return true;
        }
    }
}
#endregion
