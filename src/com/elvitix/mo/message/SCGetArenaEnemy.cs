/*
 * Holds an integer result code (protobuf field 1) and a repeated list of ArenaPlayoffEnemy
 * sub-messages (field 2), and converts them to and from the protobuf wire format by hand. Each
 * change clears a cached size, which SerializedSize then rebuilds. WriteTo length-prefixes each
 * enemy, and MergeFrom fills the instance passed as its second argument.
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
    public class SCGetArenaEnemy: PacketDistributed {
        public SCGetArenaEnemy()
        {
        }

        public const int CODE_FIELD_NUMBER = 1;
        /// <summary>
        /// Presence flag set only by SetRetCode; it decides whether the code is counted and
        /// written, and whether IsInitialized accepts the message.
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
        /// Code, retCode and MergeFrom all end here. The cache is cleared because a new value can
        /// change the varint length: 5 takes one byte and 300 takes two.
        /// </summary>
        public void SetRetCode(int value) {
            hasCode = true;
            memoizedSerializedSize = -1;
            code_ = value;
        }
        public const int ENEMYS_FIELD_NUMBER = 2;
        /// <summary>
        /// Changed only through AddEnemys, which keeps the size cache in step; EnemysList and
        /// enemiesList return a read-only wrapper over it.
        /// </summary>
        private pb::Collections.PopsicleList<ArenaPlayoffEnemy> enemys_ = new pb::Collections.PopsicleList<ArenaPlayoffEnemy>();
        public scg::IList<ArenaPlayoffEnemy> enemiesList { get { return EnemysList; } }
        public scg::IList<ArenaPlayoffEnemy> EnemysList {
            get { return pbc::Lists.AsReadOnly(this.enemys_); }
        }
        public int EnemysCount {
            get { return enemys_.Count; }
        }
        /// <summary>
        /// index must lie between 0 and EnemysCount - 1.
        /// </summary>
        public ArenaPlayoffEnemy GetEnemys(int index) {
            return enemys_ [index];
        }
        public void AddEnemys (ArenaPlayoffEnemy value) {
            enemys_.Add (value);
            memoizedSerializedSize = -1;
        }
        
        /// <summary>
        /// -1 means not yet computed; the computed result is cached and returned until a setter
        /// resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Example: Code = 5 plus one 130-byte enemy gives 2 bytes for the code, and 1 tag byte + 2
        /// length bytes + 130 for the enemy, 135 in total. A negative code costs 11 bytes, because
        /// a negative int32 is written as a 10-byte varint.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return  memoizedSerializedSize;
            
            size = 0;
            if (HasCode) {
                size += pb::CodedOutputStream.ComputeInt32Size(1, Code);
            }
            foreach (ArenaPlayoffEnemy element in EnemysList) {
                int subsize = element.SerializedSize();
                size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            }
            memoizedSerializedSize = size;
            return size;
        }
        
        /// <summary>
        /// Each enemy is written as tag 2, then its size as a varint, then its bytes, so the
        /// element's SerializedSize must match what its WriteTo emits.
        /// </summary>
        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasCode) {
                output.WriteInt32(1, Code);
            }
            foreach (ArenaPlayoffEnemy element in EnemysList) {
                output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }

        /// <summary>
        /// The second argument is cast to SCGetArenaEnemy and receives the data. A tag is (field
        /// &lt;&lt; 3) | wire type, so 8 is field 1 as a varint and 18 is field 2 length-delimited.
        /// Unknown tags are skipped and 0 ends the input. A repeated code overwrites the earlier
        /// one, while enemies are appended, so merging twice into one object accumulates them.
        /// </summary>
        public override PacketDistributed MergeFrom (pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCGetArenaEnemy builder = (SCGetArenaEnemy) extensionRegistry;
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
                    ArenaPlayoffEnemy subMessage = new ArenaPlayoffEnemy ();
                    input.ReadMessage(subMessage);
                    builder.AddEnemys (subMessage);
                    break;
                }
                }
            }
        }
        
        /// <summary>
        /// Needs a code and checks every enemy recursively; an empty list passes.
        /// </summary>
        public override bool IsInitialized() {
            if (!hasCode) return false;
            foreach (ArenaPlayoffEnemy element in EnemysList) {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    }
}
#endregion
