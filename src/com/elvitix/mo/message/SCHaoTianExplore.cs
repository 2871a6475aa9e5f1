/*
 * Encodes an explore reply as a protocol buffer message: optional integers in fields 1 to 5, 7 and
 * 9 to 13, a nested reward in field 6 and a repeated list of nested records in field 8. Each
 * setter, and each set of the properties for fields 10 to 13, marks its field present and clears
 * the cached byte count. SerializedSize counts and caches the bytes. WriteTo writes fields in
 * ascending number, skipping absent scalars but always writing field 6. MergeFrom reads tags into
 * the builder it is given until the input ends, and IsInitialized checks only nested messages.
 */
using System;
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;

namespace com.elvitix.mo.message {
    [Serializable()]
    public class SCHaoTianExplore : PacketDistributed {
        public void SetRetCode(int value) {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }
        public void SetFreeChance(int value) {
            hasFreeChance = true;
            memoizedSerializedSize = -1;
            freeChance_ = value;
        }
        public void SetExploreTokens(int value) {
            hasExploreTokens = true;
            memoizedSerializedSize = -1;
            exploreTokens_ = value;
        }
        public void SetExploreProcess(int value) {
            hasExploreProcess = true;
            memoizedSerializedSize = -1;
            exploreProcess_ = value;
        }
        public void SetBookPages(int value) {
            hasBookPages = true;
            memoizedSerializedSize = -1;
            bookPages_ = value;
        }
        public void SetRewards(RewardMsg value) {
            hasRewards = true;
            memoizedSerializedSize = -1;
            rewards_ = value;
        }
        public void SetResult(int value) {
            hasResult = true;
            memoizedSerializedSize = -1;
            result_ = value;
        }
        public void SetCriticalBooks(int value) {
            hasCriticalBooks = true;
            memoizedSerializedSize = -1;
            criticalBooks_ = value;
        }
        /// <summary>
        /// ret is another name for RetCode, field 1.
        /// </summary>
        public int ret { get { return RetCode; } set { RetCode = value; } }
        public int RetCode {
            get { return retCode_; }
            set { SetRetCode (value); }
        }
        /// <summary>
        /// leftTimes and freeCnt both read and write FreeChance, so setting either one marks field
        /// 2 present.
        /// </summary>
        public int leftTimes { get { return FreeChance; } set { FreeChance = value; } }
        public int freeCnt { get { return FreeChance; } set { FreeChance = value; } }
        public int FreeChance {
            get { return freeChance_; }
            set { SetFreeChance (value); }
        }
        public int ExploreTokens {
            get { return exploreTokens_; }
            set { SetExploreTokens (value); }
        }
        public int ExploreProcess {
            get { return exploreProcess_; }
            set { SetExploreProcess (value); }
        }
        public int BookPages {
            get { return bookPages_; }
            set { SetBookPages (value); }
        }
        /// <summary>
        /// rewardList is the same field 6 as Rewards.
        /// </summary>
        public RewardMsg rewardList { get { return Rewards; } set { Rewards = value; } }
        public RewardMsg Rewards {
            get { return rewards_; }
            set { SetRewards (value); }
        }
        /// <summary>
        /// haotianRewardId reads and writes Result, field 7.
        /// </summary>
        public int haotianRewardId { get { return Result; } set { Result = value; } }
        public int Result {
            get { return result_; }
            set { SetResult (value); }
        }
        public int CriticalBooks {
            get { return criticalBooks_; }
            set { SetCriticalBooks (value); }
        }
    #region Message field and accessors
        public const int RETCODE_FIELD_NUMBER = 1;
        private bool hasRetCode;
        private int retCode_;
        public bool HasRetCode {
            get { return hasRetCode; }
        }
        
        public const int FREECHANCE_FIELD_NUMBER = 2;
        private bool hasFreeChance;
        private int freeChance_;
        /// <summary>
        /// hasLeftTimes and isChgFreeCnt both report the field 2 flag that the FreeChance setters
        /// raise.
        /// </summary>
        public bool hasLeftTimes { get { return HasFreeChance; } }
        public bool isChgFreeCnt { get { return HasFreeChance; } }
        public bool HasFreeChance {
            get { return hasFreeChance; }
        }
        
        public const int EXPLORETOKENS_FIELD_NUMBER = 3;
        private bool hasExploreTokens;
        private int exploreTokens_;
        public bool HasExploreTokens {
            get { return hasExploreTokens; }
        }
        
        public const int EXPLOREPROCESS_FIELD_NUMBER = 4;
        private bool hasExploreProcess;
        private int exploreProcess_;
        public bool HasExploreProcess {
            get { return hasExploreProcess; }
        }
        
        public const int BOOKPAGES_FIELD_NUMBER = 5;
        private bool hasBookPages;
        private int bookPages_;
        public bool HasBookPages {
            get { return hasBookPages; }
        }
        
        public const int REWARDS_FIELD_NUMBER = 6;
        private bool hasRewards;
        /// <summary>
        /// Begins as an empty RewardMsg, so field 6 can be measured and written before any set.
        /// </summary>
        private RewardMsg rewards_ = new RewardMsg();
        public bool HasRewards {
            get { return hasRewards; }
        }
        
        public const int RESULT_FIELD_NUMBER = 7;
        private bool hasResult;
        private int result_;
        public bool HasResult {
            get { return hasResult; }
        }
        
        public const int SDATAS_FIELD_NUMBER = 8;
        private PopsicleList<SDataStruct> sDatas_ = new PopsicleList<SDataStruct>();
        /// <summary>
        /// Read-only view; entries are appended through AddSDatas, which clears the cached size.
        /// </summary>
        public IList<SDataStruct> SDatasList {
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
        
        public const int CRITICALBOOKS_FIELD_NUMBER = 9;
        private bool hasCriticalBooks;
        private int criticalBooks_;
        public bool HasCriticalBooks {
            get { return hasCriticalBooks; }
        }
        
    #endregion
        
    #region Standard Message Methods
        
        /// <summary>
        /// A value of -1 means not computed. The total is cached and later calls return it until a
        /// setter resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Fields 10 to 13 keep their presence flags and values here, outside the accessor region,
        /// and SerializedSize, WriteTo and MergeFrom handle them after field 9.
        /// </summary>
        private bool hasPoolOrder_;
        private int poolOrder_;
        /// <summary>Field 10, which the client reads and no other field of this message holds.</summary>
        public int poolOrder { get { return poolOrder_; } set { hasPoolOrder_ = true; poolOrder_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// True once poolOrder has been set or field 10 decoded.
        /// </summary>
        public bool isChgPool { get { return hasPoolOrder_; } }
        private bool hasFirstCnt_;
        private int firstCnt_;
        /// <summary>Field 11, which the client reads and no other field of this message holds.</summary>
        public int firstCnt { get { return firstCnt_; } set { hasFirstCnt_ = true; firstCnt_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// True once firstCnt has been set or field 11 decoded.
        /// </summary>
        public bool isChgFirst { get { return hasFirstCnt_; } }
        private bool hasAddition_;
        private int addition_;
        /// <summary>Field 12, which the client reads and no other field of this message holds.</summary>
        public int addition { get { return addition_; } set { hasAddition_ = true; addition_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// True once addition has been set or field 12 decoded.
        /// </summary>
        public bool isChgAdd { get { return hasAddition_; } }
        private bool hasExploredTimes_;
        private int exploredTimes_;
        /// <summary>Field 13: the HTTower_main row of the next explore, which the window sends as its cost.</summary>
        public int exploredTimes { get { return exploredTimes_; } set { hasExploredTimes_ = true; exploredTimes_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// True once exploredTimes has been set, either directly or by MergeFrom, which goes
        /// through the property.
        /// </summary>
        public bool HasExploredTimes { get { return hasExploredTimes_; } }
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            
            size = 0;
            if (HasRetCode) {
                size += CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            if (HasFreeChance) {
                // For example, FreeChance 3 adds 1 tag byte + 1 value byte = 2, while a negative
                // value adds 1 + 10 = 11 because int32 negatives are sign-extended.
                size += CodedOutputStream.ComputeInt32Size(2, FreeChance);
            }
            if (HasExploreTokens) {
                size += CodedOutputStream.ComputeInt32Size(3, ExploreTokens);
            }
            if (HasExploreProcess) {
                size += CodedOutputStream.ComputeInt32Size(4, ExploreProcess);
            }
            if (HasBookPages) {
                size += CodedOutputStream.ComputeInt32Size(5, BookPages);
            }
            {
                // Field 6 is counted even when HasRewards is false: an empty reward adds a tag
                // byte and a zero length, 2 bytes.
                int msgSize = Rewards.SerializedSize();
                size += CodedOutputStream.ComputeTagSize(6) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            if (HasResult) {
                size += CodedOutputStream.ComputeInt32Size(7, Result);
            }
            foreach (SDataStruct element in SDatasList) {
                int msgSize = element.SerializedSize();
                // Each entry adds tag, length prefix and body; two entries of 10 bytes add 2 × (1
                // + 1 + 10) = 24.
                size += CodedOutputStream.ComputeTagSize(8) + CodedOutputStream.ComputeRawVarint32Size((uint) msgSize) + msgSize;
            }
            if (HasCriticalBooks) {
                size += CodedOutputStream.ComputeInt32Size(9, CriticalBooks);
            }
            // Field numbers 10 to 13 are below 16, so each tag is still one byte: poolOrder 5 adds
            // 1 + 1 = 2.
            if (hasPoolOrder_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(10, poolOrder_);
            if (hasFirstCnt_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(11, firstCnt_);
            if (hasAddition_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(12, addition_);
            if (hasExploredTimes_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(13, exploredTimes_);
            // Changes made inside Rewards or a list entry after this point don't clear the cache;
            // only the setters, AddSDatas and MergeFrom do.
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output) {
            int size = SerializedSize();
            if (HasRetCode) {
                output.WriteInt32(1, RetCode);
            }
            if (HasFreeChance) {
                output.WriteInt32(2, FreeChance);
            }
            if (HasExploreTokens) {
                output.WriteInt32(3, ExploreTokens);
            }
            if (HasExploreProcess) {
                output.WriteInt32(4, ExploreProcess);
            }
            if (HasBookPages) {
                output.WriteInt32(5, BookPages);
            }
            // Field 6 is always written with its length first, between fields 5 and 7, which keeps
            // the output in field-number order and matching SerializedSize.
            output.WriteTag(6, WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32 ((uint) Rewards.SerializedSize());
            Rewards.WriteTo (output);
            if (HasResult) {
                output.WriteInt32(7, Result);
            }
            foreach (SDataStruct element in SDatasList) {
                output.WriteTag(8, WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint) element.SerializedSize());
                element.WriteTo(output);
            }
            if (HasCriticalBooks) {
                output.WriteInt32(9, CriticalBooks);
            }
            // Each of fields 10 to 13 is written only if its flag is set, so an unset field is
            // absent rather than sent as 0.
            if (hasPoolOrder_) output.WriteInt32(10, poolOrder_);
            if (hasFirstCnt_) output.WriteInt32(11, firstCnt_);
            if (hasAddition_) output.WriteInt32(12, addition_);
            if (hasExploredTimes_) output.WriteInt32(13, exploredTimes_);
        }
        
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed builder) {
            // Decodes into the builder argument, not this instance, and returns it.
            SCHaoTianExplore thisBuilder = (SCHaoTianExplore) builder;
            // Cleared first because cases 80, 88 and 96 assign backing fields directly, bypassing
            // the setters that would otherwise drop the cached size.
            thisBuilder.memoizedSerializedSize = -1;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                case 0: 
                    return thisBuilder;
                // Each case tag is the field number shifted left three bits plus the wire type: 8
                // to 40, 56 and 72 are varints for fields 1 to 5, 7 and 9, while 50 and 66 are the
                // length-delimited fields 6 and 8.
                case 8: {
                    thisBuilder.RetCode = input.ReadInt32();
                    break;
                }
                case 16: {
                    thisBuilder.FreeChance = input.ReadInt32();
                    break;
                }
                case 24: {
                    thisBuilder.ExploreTokens = input.ReadInt32();
                    break;
                }
                case 32: {
                    thisBuilder.ExploreProcess = input.ReadInt32();
                    break;
                }
                case 40: {
                    thisBuilder.BookPages = input.ReadInt32();
                    break;
                }
                case 50: {
                    RewardMsg subBuilder = new RewardMsg();
                    input.ReadMessage(subBuilder);
                    // A second field 6 replaces the earlier reward rather than merging into it.
                    thisBuilder.Rewards = subBuilder;
                    break;
                }
                case 56: {
                    thisBuilder.Result = input.ReadInt32();
                    break;
                }
                case 66: {
                    SDataStruct subBuilder = new SDataStruct();
                    input.ReadMessage(subBuilder);
                    // Each field 8 appends; entries already in the builder stay ahead of the
                    // decoded ones.
                    thisBuilder.AddSDatas(subBuilder);
                    break;
                }
                case 72: {
                    thisBuilder.CriticalBooks = input.ReadInt32();
                    break;
                }
                // 80, 88 and 96 are fields 10, 11 and 12 as varints; each case sets its flag and
                // value without the property setter.
                case 80: { thisBuilder.hasPoolOrder_ = true; thisBuilder.poolOrder_ = input.ReadInt32(); break; }
                case 88: { thisBuilder.hasFirstCnt_ = true; thisBuilder.firstCnt_ = input.ReadInt32(); break; }
                case 96: { thisBuilder.hasAddition_ = true; thisBuilder.addition_ = input.ReadInt32(); break; }
                // 104 is field 13; it goes through the exploredTimes setter, which raises the flag
                // and clears the cache.
                case 104: { thisBuilder.exploredTimes = input.ReadInt32(); break; }
                // Tags of any other field are skipped, and their data is not kept.
                default: { input.SkipField(tag); break; }
                }
            }
        }
        
        public override bool IsInitialized() {
            // No top-level field is required; the reward is checked only when HasRewards is true,
            // and every list entry must be initialized.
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
