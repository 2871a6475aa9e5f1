/*
 * Encodes a reply as a protocol buffer message with three optional integers (fields 1 to 3), a
 * nested reward (field 4) and a repeated list of nested records (field 5). Setters and AddSDatas
 * mark data present and clear the cached byte count, which SerializedSize recomputes on demand.
 * WriteTo streams fields in field-number order and puts a length before each nested message.
 * MergeFrom fills the builder it is given until the input ends, and IsInitialized requires field 1
 * and checks nested messages.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
    [Serializable()]
    public class SCBuyPromotion : PacketDistributed {
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }
        public void SetGoodId(int value) {
            hasGoodId = true;
            memoizedSerializedSize = -1;
            goodId_ = value;
        }
        public void SetBoughtCount(int value) {
            hasBoughtCount = true;
            memoizedSerializedSize = -1;
            boughtCount_ = value;
        }
        public void SetReward(RewardMsg value) {
            hasReward = true;
            memoizedSerializedSize = -1;
            reward_ = value;
        }
        public int ret { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode (value); }
        }
        public int GoodId {
            get { return goodId_; }
            set { SetGoodId (value); }
        }
        public int BoughtCount {
            get { return boughtCount_; }
            set { SetBoughtCount (value); }
        }
        /// <summary>
        /// rewardList is another name for Reward, so setting it also marks field 4 present.
        /// </summary>
        public RewardMsg rewardList { get { return Reward; } set { Reward = value; } }
        public RewardMsg Reward {
            get { return reward_; }
            set { SetReward (value); }
        }
    #region Message field and accessors
        public const int RETCODE_FIELD_NUMBER = 1;
        private bool hasRetCode;
        private int retCode_;
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        
        public const int GOODID_FIELD_NUMBER = 2;
        private bool hasGoodId;
        private int goodId_;
        public bool HasGoodId {
            get { return hasGoodId; }
        }
        
        public const int BOUGHTCOUNT_FIELD_NUMBER = 3;
        private bool hasBoughtCount;
        private int boughtCount_;
        public bool HasBoughtCount {
            get { return hasBoughtCount; }
        }
        
        public const int REWARD_FIELD_NUMBER = 4;
        public bool hasReward;
        /// <summary>
        /// Starts as an empty RewardMsg rather than null, so SerializedSize and WriteTo can always
        /// measure and write field 4.
        /// </summary>
        private RewardMsg reward_ = new RewardMsg();
        public bool HasReward {
            get { return hasReward; }
        }
        
        public const int SDATAS_FIELD_NUMBER = 5;
        private PopsicleList<SDataStruct> sDatas_ = new PopsicleList<SDataStruct>();
        public IList<SDataStruct> SDatasList {
            // Returns a read-only view, so entries go in only through AddSDatas, which also clears
            // the cached size.
            get { return Lists.AsReadOnly(sDatas_); }
        }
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
        /// A value of -1 means the size is not yet computed. The computed total is cached and
        /// returned until a setter resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        // The goods and its bought count under the names the client reads.
        public int actId { get { return GoodId; } set { SetGoodId(value); } }
        public bool hasShopAttrReply { get { return HasGoodId; } }
        public int actInstId { get { return BoughtCount; } set { SetBoughtCount(value); } }
        public bool hasShopAttrRet { get { return HasBoughtCount; } }
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            
            size = 0;
            if (HasRetCode) {
                // An int32 is a tag byte plus a varint: RetCode 0 counts 2 bytes, 300 counts 3,
                // and any negative value counts 11 because it is sign-extended to ten bytes.
                size += CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            if (HasGoodId) {
                size += CodedOutputStream.ComputeInt32Size(2, GoodId);
            }
            if (HasBoughtCount) {
                size += CodedOutputStream.ComputeInt32Size(3, BoughtCount);
            }
            {
                // Field 4 is counted whether or not HasReward is true: with an empty reward,
                // msgSize is 0 and the field adds 1 tag byte plus 1 length byte.
                int msgSize = Reward.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(4) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            // Each list entry is counted as its own tag, length and body, so two entries of 5
            // bytes add 2 × (1 + 1 + 5) = 14.
            foreach (SDataStruct element in SDatasList) {
                int msgSize = element.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(5) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            // Changing a nested message in place doesn't clear this cached total; only the setters
            // and AddSDatas do.
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            if (HasGoodId) {
                output.WriteInt32(2, GoodId);
            }
            if (HasBoughtCount) {
                output.WriteInt32(3, BoughtCount);
            }
            // The reward is always written with its length first, so a reader can step over it as
            // one length-delimited field.
            output.WriteTag(4, WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32 ((uint) Reward.SerializedSize());
            Reward.WriteTo (output);
            foreach (SDataStruct element in SDatasList) {
                output.WriteTag(5, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
        }
        
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builder) {
            SCBuyPromotion thisBuilder = (SCBuyPromotion) builder;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                // ReadTag returns 0 at the end of the input, or at the end of the enclosing length
                // when read as a nested message, which ends the loop and returns the builder
                // argument.
                case 0: 
                    return thisBuilder;
                // Tags are the field number shifted left three bits plus the wire type: 8, 16 and
                // 24 are fields 1 to 3 as varints, and 34 and 42 are fields 4 and 5 as
                // length-delimited.
                case 8: {
                    thisBuilder.RetCode = input.ReadInt32();
                    break;
                }
                case 16: {
                    thisBuilder.GoodId = input.ReadInt32();
                    break;
                }
                case 24: {
                    thisBuilder.BoughtCount = input.ReadInt32();
                    break;
                }
                case 34: {
                    // A later field 4 replaces the reward read earlier instead of merging into it.
                    RewardMsg subBuilder = new RewardMsg();
                    input.ReadMessage(subBuilder);
                    thisBuilder.Reward = subBuilder;
                    break;
                }
                case 42: {
                    SDataStruct subBuilder = new SDataStruct();
                    input.ReadMessage(subBuilder);
                    // Each field 5 occurrence appends, so merging into a builder that already has
                    // entries keeps them.
                    thisBuilder.AddSDatas(subBuilder);
                    break;
                }
                // Unknown tags are skipped and not kept, so they are lost if this message is
                // written out again.
                default: { input.SkipField(tag); break; }
                }
            }
        }
        
        public override bool IsInitialized() {
            // Field 1 is the one field this message requires; the reward is checked only when it
            // is marked present.
            if (!HasRetCode) return false;
            if (HasReward) {
                if (!Reward.IsInitialized()) return false;
            }
            foreach (SDataStruct element in SDatasList) {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    #endregion
        
    }
}
