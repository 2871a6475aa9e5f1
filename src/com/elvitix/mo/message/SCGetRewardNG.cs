/*
 * Holds an integer result code (field 1), one RewardMsg (field 2), a repeated list of SDataStruct
 * (field 3) and one RewardRecordInfo (field 4), converting them to and from the protobuf wire
 * format. Reward and Record start as fresh instances and are always sized and written, while the
 * code appears only once set. Setters and AddSDatas clear a cached size that SerializedSize
 * rebuilds. MergeFrom fills the instance passed as its second argument, and IsInitialized does not
 * require the code.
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
    public class SCGetRewardNG: PacketDistributed {
        public SCGetRewardNG()
        {
        }

        public const int CODE_FIELD_NUMBER = 1;
        private bool hasCode;
        private int code_;
        public bool HasCode {
            get { return hasCode; }
        }
        /// <summary>
        /// Alias of Code; assignments go through SetRetCode.
        /// </summary>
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
        public const int REWARD_FIELD_NUMBER = 2;
        /// <summary>
        /// Public, so it can be changed without calling SetReward. That leaves the size cache
        /// untouched and only alters what HasReward and IsInitialized report, because Reward is
        /// encoded either way.
        /// </summary>
        public bool hasReward;
        private RewardMsg reward_ = new RewardMsg();
        public bool HasReward {
            get { return hasReward; }
        }
        /// <summary>
        /// Alias of Reward; assignments go through SetReward.
        /// </summary>
        public RewardMsg rewards { get { return Reward; } set { Reward = value; } }
        public RewardMsg Reward {
            get { return reward_; }
            set { SetReward (value); }
        }
        public void SetReward(RewardMsg value) {
            hasReward = true;
            memoizedSerializedSize = -1;
            reward_ = value;
        }
        public const int SDATAS_FIELD_NUMBER = 3;
        /// <summary>
        /// Only AddSDatas adds to it, which keeps the cache in step; SDatasList and taskDatas
        /// return a read-only wrapper.
        /// </summary>
        private pb::Collections.PopsicleList<SDataStruct> sDatas_ = new pb::Collections.PopsicleList<SDataStruct>();
        public scg::IList<SDataStruct> taskDatas { get { return SDatasList; } }
        public scg::IList<SDataStruct> SDatasList {
            get { return pbc::Lists.AsReadOnly(this.sDatas_); }
        }
        public int SDatasCount {
            get { return sDatas_.Count; }
        }
        /// <summary>
        /// index must lie between 0 and SDatasCount - 1.
        /// </summary>
        public SDataStruct GetSDatas(int index) {
            return sDatas_ [index];
        }
        public void AddSDatas (SDataStruct value) {
            sDatas_.Add (value);
            memoizedSerializedSize = -1;
        }
        public const int RECORD_FIELD_NUMBER = 4;
        /// <summary>
        /// Set only by SetRecord. Because field 4 is always encoded, it only decides whether
        /// IsInitialized checks Record.
        /// </summary>
        private bool hasRecord;
        private RewardRecordInfo record_ = new RewardRecordInfo();
        public bool HasRecord {
            get { return hasRecord; }
        }
        public RewardRecordInfo Record {
            get { return record_; }
            set { SetRecord (value); }
        }
        public void SetRecord(RewardRecordInfo value) {
            hasRecord = true;
            memoizedSerializedSize = -1;
            record_ = value;
        }

        /// <summary>
        /// -1 marks the size as uncomputed; the computed result is cached and returned until a
        /// setter resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Example: code 1, a 10-byte Reward, one 5-byte SDataStruct and a 3-byte Record give 2 +
        /// (1 + 1 + 10) + (1 + 1 + 5) + (1 + 1 + 3) = 26 bytes.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return  memoizedSerializedSize;
            
            size = 0;
            if (HasCode) {
                size += pb::CodedOutputStream.ComputeInt32Size(1, Code);
            }
            int rewardSize = Reward.SerializedSize();
            size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)rewardSize) + rewardSize;
            foreach (SDataStruct element in SDatasList) {
                int subsize = element.SerializedSize();
                size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)subsize) + subsize;
            }
            int recordSize = Record.SerializedSize();
            size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)recordSize) + recordSize;
            memoizedSerializedSize = size;
            return size;
        }
        
        /// <summary>
        /// Writes the code if present, then Reward under tag 2, each SDataStruct under tag 3, and
        /// Record under tag 4. Each sub-message goes out as tag, varint length and bytes, in the
        /// same order SerializedSize counts them.
        /// </summary>
        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasCode) {
                output.WriteInt32(1, Code);
            }
            output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)Reward.SerializedSize());
            Reward.WriteTo(output);
            foreach (SDataStruct element in SDatasList) {
                output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
            output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)Record.SerializedSize());
            Record.WriteTo(output);
        }

        /// <summary>
        /// The second argument is cast to SCGetRewardNG and filled. Tag 8 is field 1 as a varint,
        /// and 18, 26 and 34 are fields 2, 3 and 4, length-delimited. Later Reward or Record
        /// entries replace earlier ones, while SDataStruct entries append. Tag 0 ends the input,
        /// and unknown tags are skipped.
        /// </summary>
        public override PacketDistributed MergeFrom (pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCGetRewardNG builder = (SCGetRewardNG) extensionRegistry;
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
                    RewardMsg subMessage = new RewardMsg ();
                    input.ReadMessage(subMessage);
                    builder.Reward = subMessage;
                    break;
                }
                case 26: {
                    SDataStruct subMessage = new SDataStruct ();
                    input.ReadMessage(subMessage);
                    builder.AddSDatas (subMessage);
                    break;
                }
                case 34: {
                    RewardRecordInfo subMessage = new RewardRecordInfo ();
                    input.ReadMessage(subMessage);
                    builder.Record = subMessage;
                    break;
                }
                }
            }
        }
        
        /// <summary>
        /// Checks Reward and Record only when their flags are set, and checks every SDataStruct;
        /// the code is not required.
        /// </summary>
        public override bool IsInitialized() {
            if (HasReward) {
                if (!Reward.IsInitialized()) return false;
            }
            foreach (SDataStruct element in SDatasList) {
                if (!element.IsInitialized()) return false;
            }
            if (HasRecord) {
                if (!Record.IsInitialized()) return false;
            }
            return true;
        }
    }
}
#endregion
