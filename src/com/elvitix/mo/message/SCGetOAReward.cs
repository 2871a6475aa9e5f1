/*
 * Encodes a reply carrying a result code and an id (optional integers, fields 1 and 2), a nested
 * reward (field 3) and a repeated list of nested records (field 4). Setters and AddSDatas mark a
 * field present and clear the cached byte count that SerializedSize fills. WriteTo emits fields in
 * number order. MergeFrom decodes tags into the builder it is given until the input ends.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
    [Serializable()]
    public class SCGetOAReward : PacketDistributed {
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }
        public void SetActId(int value) {
            hasActId = true;
            memoizedSerializedSize = -1;
            actId_ = value;
        }
        public void SetRewards(RewardMsg value) {
            hasRewards = true;
            memoizedSerializedSize = -1;
            rewards_ = value;
        }
        public int ret { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode (value); }
        }
        /// <summary>
        /// activity reads and writes the same field as ActId, field 2.
        /// </summary>
        public int activity { get { return ActId; } set { ActId = value; } }
        public int ActId {
            get { return actId_; }
            set { SetActId (value); }
        }
        public RewardMsg rewardList { get { return Rewards; } set { Rewards = value; } }
        public RewardMsg Rewards {
            get { return rewards_; }
            set { SetRewards (value); }
        }
    #region Message field and accessors
        public const int RETCODE_FIELD_NUMBER = 1;
        private bool hasRetCode;
        private int retCode_;
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        
        public const int ACTID_FIELD_NUMBER = 2;
        private bool hasActId;
        private int actId_;
        public bool HasActId {
            get { return hasActId; }
        }
        
        public const int REWARDS_FIELD_NUMBER = 3;
        private bool hasRewards;
        /// <summary>
        /// The default empty RewardMsg lets SerializedSize and WriteTo handle field 3 without a
        /// null check, even when HasRewards is false.
        /// </summary>
        private RewardMsg rewards_ = new RewardMsg();
        public bool HasRewards {
            get { return hasRewards; }
        }
        
        public const int SDATAS_FIELD_NUMBER = 4;
        private PopsicleList<SDataStruct> sDatas_ = new PopsicleList<SDataStruct>();
        /// <summary>
        /// updTask and updTaskCount are other names for SDatasList and SDatasCount; the list is a
        /// read-only view, so new entries go through AddSDatas.
        /// </summary>
        public IList<SDataStruct> updTask { get { return SDatasList; } }
        public IList<SDataStruct> SDatasList {
            get { return Lists.AsReadOnly(sDatas_); }
        }
        public int updTaskCount { get { return SDatasCount; } }
        public int SDatasCount {
            get { return sDatas_.Count; }
        }
        public SDataStruct GetSDatas(int index) {
            return sDatas_[index];
        }
        public void AddSDatas(SDataStruct value) {
            sDatas_.Add(value);
            memoizedSerializedSize = -1;
        }
        
    #endregion
        
    #region Standard Message Methods
        
        /// <summary>
        /// A value of -1 means not yet computed. Otherwise the cached total is returned, until a
        /// setter resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            
            size = 0;
            if (HasRetCode) {
                size += CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            if (HasActId) {
                // For example, ActId 1001 needs a two-byte varint, so field 2 adds 1 tag byte + 2
                // = 3 bytes.
                size += CodedOutputStream.ComputeInt32Size(2, ActId);
            }
            {
                // Field 3 is always counted: an unset reward still adds a tag byte and a zero
                // length byte, 2 bytes in all, which WriteTo matches.
                int msgSize = Rewards.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(3) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            foreach (SDataStruct element in SDatasList) {
                int msgSize = element.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(4) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            // The cache isn't cleared when a nested reward or list entry changes in place, only by
            // this class's setters and AddSDatas.
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            if (HasActId) {
                output.WriteInt32(2, ActId);
            }
            // Field 3 is written unconditionally with its length prefix, so the byte count agrees
            // with SerializedSize.
            output.WriteTag(3, WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32 ((uint) Rewards.SerializedSize());
            Rewards.WriteTo (output);
            foreach (SDataStruct element in SDatasList) {
                output.WriteTag(4, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }
        
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builder) {
            // Decodes into the builder argument, not into this instance, and returns it.
            SCGetOAReward thisBuilder = (SCGetOAReward) builder;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                case 0: 
                    return thisBuilder;
                // 8 and 16 are fields 1 and 2 as varints; 26 and 34 are fields 3 and 4 with wire
                // type 2, for example (3 << 3) | 2 = 26.
                case 8: {
                    thisBuilder.RetCode = input.ReadInt32();
                    break;
                }
                case 16: {
                    thisBuilder.ActId = input.ReadInt32();
                    break;
                }
                case 26: {
                    RewardMsg subBuilder = new RewardMsg();
                    input.ReadMessage(subBuilder);
                    // A second field 3 in the input replaces the first reward rather than
                    // combining the two.
                    thisBuilder.Rewards = subBuilder;
                    break;
                }
                case 34: {
                    SDataStruct subBuilder = new SDataStruct();
                    input.ReadMessage(subBuilder);
                    thisBuilder.AddSDatas(subBuilder);
                    // Each occurrence of field 4 appends one entry, in input order.
                    break;
                }
                // Tags of other fields are skipped and discarded.
                default: { input.SkipField(tag); break; }
                }
            }
        }
        
        public override bool IsInitialized() {
            // No field of this message is required; only nested messages are checked, and the
            // reward only when HasRewards is true.
            if (HasRewards) {
                if (!Rewards.IsInitialized()) return false;
            }
            foreach (SDataStruct element in SDatasList) {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    #endregion
        
    }
}
