/*
 * Encodes and decodes a dispatch record of optional int32 values in the protocol buffer wire
 * format. The values are player id, level, experience and completion (fields 1 to 4), plus field 6
 * read through curCurrency. Fields 1 to 4 change only through SetX methods, which every alias
 * property calls and which raise a presence flag and clear the cached size. Field 6 has its own
 * flag and setter. SerializedSize and WriteTo cover the present fields in ascending field order,
 * and MergeFrom fills a given instance from a stream, skipping tags it does not know.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using System;
using pb = global::Google.ProtocolBuffers;
namespace com.elvitix.mo.message
{
    /// <summary>
    /// 派遣信息
    /// </summary>
    [global::System.Serializable]
    public class DispatchInfo : PacketDistributed
    {
        #region Field numbers

        /// <summary>
        /// Only fields 1 to 4 have constants here. Field 6 is written and read by number in the
        /// methods below.
        /// </summary>
        public const int PlayerIdFieldNumber = 1;
        public const int LevelFieldNumber = 2;
        public const int ExpFieldNumber = 3;
        public const int CompleteFieldNumber = 4;
        #endregion

        private bool hasPlayerId;
        private int playerId_;
        private bool hasLevel;
        private int level_;
        private bool hasExp;
        private int exp_;
        private bool hasComplete;
        private int complete_;
        private int memoizedSerializedSize = -1;

        public DispatchInfo() { }

        /// <summary>
        /// 玩家id
        /// </summary>
        public bool HasPlayerId
        {
            get { return hasPlayerId; }
        }
        public int PlayerId
        {
            get { return playerId_; }
            set { SetPlayerId(value); }
        }
        public void SetPlayerId(int value)
        {
            hasPlayerId = true;
            memoizedSerializedSize = -1;
            playerId_ = value;
        }
        /// <summary>
        /// 等级
        /// </summary>
        public bool HasLevel
        {
            get { return hasLevel; }
        }
        /// <summary>
        /// All four properties are the single Level field, so setting any of them marks field 2
        /// present and changes what the other three return.
        /// </summary>
        public int curLevel { get { return Level; } set { Level = value; } }
        public int Lvl { get { return Level; } set { Level = value; } }
        public int dispatchLevel { get { return Level; } set { Level = value; } }
        public int footWork { get { return Level; } set { Level = value; } }
        public int Level
        {
            get { return level_; }
            set { SetLevel(value); }
        }
        public void SetLevel(int value)
        {
            hasLevel = true;
            memoizedSerializedSize = -1;
            level_ = value;
        }
        /// <summary>
        /// 经验
        /// </summary>
        public bool HasExp
        {
            get { return hasExp; }
        }
        /// <summary>
        /// The two properties here share Exp (field 3), and the three before Complete below share
        /// field 4.
        /// </summary>
        public int curExp { get { return Exp; } set { Exp = value; } }
        public int Energy { get { return Exp; } set { Exp = value; } }
        public int Exp
        {
            get { return exp_; }
            set { SetExp(value); }
        }
        public void SetExp(int value)
        {
            hasExp = true;
            memoizedSerializedSize = -1;
            exp_ = value;
        }
        /// <summary>
        /// 完成状态
        /// </summary>
        public bool HasComplete
        {
            get { return hasComplete; }
        }
        public int expeditionNum { get { return Complete; } set { Complete = value; } }
        public int num { get { return Complete; } set { Complete = value; } }
        public int MissionExecutedCounter { get { return Complete; } set { Complete = value; } }
        public int Complete
        {
            get { return complete_; }
            set { SetComplete(value); }
        }
        public void SetComplete(int value)
        {
            hasComplete = true;
            memoizedSerializedSize = -1;
            complete_ = value;
        }
        private bool hasCurCurrency_;
        private int curCurrency_;
        /// <summary>Field 6, which the client reads and no other field of this message holds.</summary>
        public int curCurrency { get { return curCurrency_; } set { hasCurCurrency_ = true; curCurrency_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// Example: with PlayerId 1, Level 10, Exp 150 and Complete 0 all set, the fields cost 2,
        /// 2, 3 and 2 bytes, 9 in total. 150 needs two varint bytes, and a set 0 still takes a tag
        /// and one byte.
        /// </summary>
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;
            size = 0;
            if (HasPlayerId)
            {
                size += pb::CodedOutputStream.ComputeInt32Size(1, PlayerId);
            }
            if (HasLevel)
            {
                size += pb::CodedOutputStream.ComputeInt32Size(2, Level);
            }
            if (HasExp)
            {
                size += pb::CodedOutputStream.ComputeInt32Size(3, Exp);
            }
            if (HasComplete)
            {
                size += pb::CodedOutputStream.ComputeInt32Size(4, Complete);
            }
            // Field 6 is counted only through its own flag, raised by the curCurrency setter or by
            // MergeFrom.
            if (hasCurCurrency_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, curCurrency_);
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(pb::CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasPlayerId)
            {
                output.WriteInt32(1, PlayerId);
            }
            if (HasLevel)
            {
                output.WriteInt32(2, Level);
            }
            if (HasExp)
            {
                output.WriteInt32(3, Exp);
            }
            if (HasComplete)
            {
                output.WriteInt32(4, Complete);
            }
            if (hasCurCurrency_) output.WriteInt32(6, curCurrency_);
        }
        public override global::PacketDistributed MergeFrom(pb::CodedInputStream input, global::PacketDistributed p)
        {
            com.elvitix.mo.message.DispatchInfo result = (com.elvitix.mo.message.DispatchInfo)p;
            // Case 48 writes the backing fields directly without passing through a setter, so the
            // cache is cleared up front to keep a size computed before the merge from surviving
            // it.
            result.memoizedSerializedSize = -1;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                        {
                            return result;
                        }
                    default:
                        {
                            input.SkipField(tag);
                            break;
                        }
                    // 8, 16, 24 and 32 are varint fields 1 to 4. Each goes through a property
                    // setter, and a repeated field keeps its last value.
                    case 8:
                        {
                            result.PlayerId = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            result.Level = input.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            result.Exp = input.ReadInt32();
                            break;
                        }
                    case 32:
                        {
                            result.Complete = input.ReadInt32();
                            break;
                        }
                    // 48 is field 6 with wire type 0. Any tag without a case here, field 5
                    // included, goes to the default branch and is skipped.
                    case 48: { result.hasCurCurrency_ = true; result.curCurrency_ = input.ReadInt32(); break; }
                }
            }
        }

        /// <summary>
        /// No field is required, so any record, even an empty one, reports true.
        /// </summary>
        public override bool IsInitialized()
        {
            return true;
        }
    }

}
