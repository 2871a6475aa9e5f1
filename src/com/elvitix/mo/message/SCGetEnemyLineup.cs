/*
 * Holds an integer result code (field 1) and a repeated list of ArenaPlayoffLineup sub-messages
 * (field 2), converting them to and from the protobuf wire format. AddLineups and the code setters
 * clear a cached size that SerializedSize rebuilds. WriteTo length-prefixes each lineup, and
 * MergeFrom appends to the instance passed as its second argument.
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
    public class SCGetEnemyLineup: PacketDistributed {
        public SCGetEnemyLineup()
        {
        }

        public const int CODE_FIELD_NUMBER = 1;
        /// <summary>
        /// Set only by SetRetCode. It decides whether the code is counted and written, and
        /// IsInitialized fails while it is false.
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
        /// Code, retCode and MergeFrom all pass through here. The cache is cleared because the
        /// value's varint length may differ: 1 byte for 100 and 2 for 200.
        /// </summary>
        public void SetRetCode(int value) {
            hasCode = true;
            memoizedSerializedSize = -1;
            code_ = value;
        }
        public const int LINEUPS_FIELD_NUMBER = 2;
        /// <summary>
        /// Only AddLineups adds to it, which keeps the cache in step; LineupsList and lineupsList
        /// expose a read-only wrapper.
        /// </summary>
        private pb::Collections.PopsicleList<ArenaPlayoffLineup> lineups_ = new pb::Collections.PopsicleList<ArenaPlayoffLineup>();
        public scg::IList<ArenaPlayoffLineup> lineupsList { get { return LineupsList; } }
        public scg::IList<ArenaPlayoffLineup> LineupsList {
            get { return pbc::Lists.AsReadOnly(this.lineups_); }
        }
        public int lineupsCount { get { return LineupsCount; } }
        public int LineupsCount {
            get { return lineups_.Count; }
        }
        /// <summary>
        /// index must lie between 0 and LineupsCount - 1.
        /// </summary>
        public ArenaPlayoffLineup GetLineups(int index) {
            return lineups_ [index];
        }
        public void AddLineups (ArenaPlayoffLineup value) {
            lineups_.Add (value);
            memoizedSerializedSize = -1;
        }
        
        /// <summary>
        /// -1 means the size is uncomputed; the computed result is cached and returned until a
        /// setter resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Example: no code and two lineups of 50 and 200 bytes give (1 + 1 + 50) + (1 + 2 + 200) =
        /// 255, since 200 needs a 2-byte varint length.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return  memoizedSerializedSize;
            
            size = 0;
            if (HasCode) {
                size += pb::CodedOutputStream.ComputeInt32Size(1, Code);
            }
            foreach (ArenaPlayoffLineup element in LineupsList) {
                int subsize = element.SerializedSize();
                size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            }
            memoizedSerializedSize = size;
            return size;
        }
        
        /// <summary>
        /// Each lineup is written in list order as tag 2, its varint length, then its bytes. The
        /// length comes from the element's own SerializedSize.
        /// </summary>
        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasCode) {
                output.WriteInt32(1, Code);
            }
            foreach (ArenaPlayoffLineup element in LineupsList) {
                output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }

        /// <summary>
        /// The second argument is cast to SCGetEnemyLineup and filled. Tag 8 is field 1 as a
        /// varint, 18 is field 2 length-delimited, 0 ends the input and other tags are skipped. A
        /// repeated code overwrites the earlier one, while lineups accumulate.
        /// </summary>
        public override PacketDistributed MergeFrom (pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCGetEnemyLineup builder = (SCGetEnemyLineup) extensionRegistry;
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
                    ArenaPlayoffLineup subMessage = new ArenaPlayoffLineup ();
                    input.ReadMessage(subMessage);
                    builder.AddLineups (subMessage);
                    break;
                }
                }
            }
        }
        
        /// <summary>
        /// Needs a code and checks every lineup; an empty list passes.
        /// </summary>
        public override bool IsInitialized() {
            if (!hasCode) return false;
            foreach (ArenaPlayoffLineup element in LineupsList) {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    }
}
#endregion
