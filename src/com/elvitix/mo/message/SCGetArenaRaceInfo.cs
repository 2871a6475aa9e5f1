/*
 * Holds an integer result code (field 1) and one ArenaRaceInfo sub-message (field 2), encoding
 * both to the protobuf wire format and decoding them back. raceInfo_ starts as a fresh
 * ArenaRaceInfo and is sized and written whether or not it was ever set. The code is included only
 * once it has been set, and IsInitialized requires it.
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
    public class SCGetArenaRaceInfo: PacketDistributed {
        public SCGetArenaRaceInfo()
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
        public const int RACEINFO_FIELD_NUMBER = 2;
        /// <summary>
        /// Set only by SetRaceInfo. Because field 2 is always encoded, this flag only decides
        /// whether IsInitialized checks RaceInfo.
        /// </summary>
        private bool hasRaceInfo;
        private ArenaRaceInfo raceInfo_ = new ArenaRaceInfo();
        public bool HasRaceInfo {
            get { return hasRaceInfo; }
        }
        /// <summary>
        /// This and arenaRaceParam on the next line are both aliases of RaceInfo, and their setters
        /// go through SetRaceInfo.
        /// </summary>
        public ArenaRaceInfo raceInfo { get { return RaceInfo; } set { RaceInfo = value; } }
        public ArenaRaceInfo arenaRaceParam { get { return RaceInfo; } set { RaceInfo = value; } }
        public ArenaRaceInfo RaceInfo {
            get { return raceInfo_; }
            set { SetRaceInfo (value); }
        }
        public void SetRaceInfo(ArenaRaceInfo value) {
            hasRaceInfo = true;
            memoizedSerializedSize = -1;
            raceInfo_ = value;
        }

        /// <summary>
        /// -1 marks the size as not yet computed; otherwise the cached value is returned, until a
        /// setter resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Example: with the code unset and a 20-byte RaceInfo, the size is 1 tag byte + 1 length
        /// byte + 20 = 22. Even a 0-byte RaceInfo costs 2 bytes, one for the tag and one for the
        /// zero length.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return  memoizedSerializedSize;
            
            size = 0;
            if (HasCode) {
                size += pb::CodedOutputStream.ComputeInt32Size(1, Code);
            }
            int subsize = RaceInfo.SerializedSize();
            size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            memoizedSerializedSize = size;
            return size;
        }
        
        /// <summary>
        /// The code comes first when present, then tag 2, RaceInfo's length as a varint, and its
        /// bytes. The length and the body both come from RaceInfo, so they must agree.
        /// </summary>
        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasCode) {
                output.WriteInt32(1, Code);
            }
            output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)RaceInfo.SerializedSize());
            RaceInfo.WriteTo(output);
        }

        /// <summary>
        /// The second argument is cast to SCGetArenaRaceInfo and filled. Tag 8 is field 1 as a
        /// varint, 18 is field 2 length-delimited, 0 ends the input and other tags are skipped. A
        /// second field-2 entry replaces RaceInfo rather than merging into it.
        /// </summary>
        public override PacketDistributed MergeFrom (pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCGetArenaRaceInfo builder = (SCGetArenaRaceInfo) extensionRegistry;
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
                    ArenaRaceInfo subMessage = new ArenaRaceInfo ();
                    input.ReadMessage(subMessage);
                    builder.RaceInfo = subMessage;
                    break;
                }
                }
            }
        }
        
        /// <summary>
        /// Fails without a code; RaceInfo is checked only when HasRaceInfo is set.
        /// </summary>
        public override bool IsInitialized() {
            if (!hasCode) return false;
            if (HasRaceInfo) {
                if (!RaceInfo.IsInitialized()) return false;
            }
            return true;
        }
    }
}
#endregion
