/*
 * Holds an integer result code (field 1), one RewardMsg (field 2) and a repeated list of
 * SDataStruct (field 3), converting them to and from the protobuf wire format. reward_ starts as a
 * fresh RewardMsg and is always sized and written, while the code appears only once set. Each
 * SDataStruct is length-prefixed. MergeFrom fills the instance passed as its second argument, and
 * IsInitialized does not require the code.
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
    public class SCGetReward: PacketDistributed {
        public SCGetReward()
        {
        }

        public const int CODE_FIELD_NUMBER = 1;
        /// <summary>
        /// Set only by SetRetCode; controls whether field 1 is counted and written.
        /// </summary>
        private bool hasCode;
        private int code_;
        public bool HasCode {
            get { return hasCode; }
        }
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
        /// Set only by SetReward. Field 2 is encoded regardless, so this only decides whether
        /// IsInitialized checks Reward.
        /// </summary>
        private bool hasReward;
        private RewardMsg reward_ = new RewardMsg();
        public bool HasReward {
            get { return hasReward; }
        }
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
        /// Only AddSDatas adds to it, which keeps the size cache in step; SDatasList returns a
        /// read-only wrapper.
        /// </summary>
        private pb::Collections.PopsicleList<SDataStruct> sDatas_ = new pb::Collections.PopsicleList<SDataStruct>();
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
        
        /// <summary>
        /// -1 marks the size as uncomputed; the computed result is cached and returned until a
        /// setter resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Fields are summed in write order. Example: no code, a 10-byte Reward and two 5-byte
        /// SDataStructs give (1 + 1 + 10) + 2 × (1 + 1 + 5) = 26 bytes.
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
            memoizedSerializedSize = size;
            return size;
        }
        
        /// <summary>
        /// The order is the code if present, then Reward under tag 2, then each SDataStruct under
        /// tag 3. Each sub-message goes out as tag, varint length and bytes.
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
        }

        /// <summary>
        /// A tag is (field &lt;&lt; 3) | wire type, so 8 is field 1 as a varint, and 18 and 26 are
        /// fields 2 and 3, both length-delimited. A later field-2 entry replaces Reward, while
        /// field-3 entries append. Tag 0 ends the input, and unknown tags are skipped.
        /// </summary>
        public override PacketDistributed MergeFrom (pb::CodedInputStream input, PacketDistributed extensionRegistry) {
            SCGetReward builder = (SCGetReward) extensionRegistry;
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
                }
            }
        }
        
        /// <summary>
        /// Checks Reward only when HasReward is set, and checks every SDataStruct; the code is not
        /// required.
        /// </summary>
        public override bool IsInitialized() {
            if (HasReward) {
                if (!Reward.IsInitialized()) return false;
            }
            foreach (SDataStruct element in SDatasList) {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    }
}
#endregion
