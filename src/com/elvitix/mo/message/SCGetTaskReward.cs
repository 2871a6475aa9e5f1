/*
 * Carries a task-completion response in the protocol buffer wire format. It holds an optional
 * return code (field 1), a nested RewardMsg (field 2), two repeated int32 lists (fields 3 and 4)
 * and a repeated SDataStruct list (field 5). Lists grow only through their Add methods, and scalar
 * and reward changes go through setters; all of these clear the cached size. The reward is sized
 * and written whether or not it was set. MergeFrom replaces the reward with each decoded one and
 * appends to the lists.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using System;
using System.Collections;
using System.Collections.Generic;
using pb = global::Google.ProtocolBuffers;

namespace com.elvitix.mo.message
{
    /// <summary>
    /// 完成任务返回消息
    /// </summary>
    [global::System.Serializable]
    public class SCGetTaskReward : PacketDistributed
    {
        #region Field numbers

        public const int RetCodeFieldNumber = 1;
        public const int RewardFieldNumber = 2;
        public const int FailListFieldNumber = 3;
        public const int SuccListFieldNumber = 4;
        public const int SDatasFieldNumber = 5;
        #endregion
        private bool hasRetCode;
        private int retCode_;
        private bool hasReward;
        /// <summary>
        /// The reward starts as a fresh RewardMsg rather than null, so sizing and writing can call
        /// into it before any SetReward. hasReward stays false until a setter runs.
        /// </summary>
        private global::com.elvitix.mo.message.RewardMsg reward_ = new global::com.elvitix.mo.message.RewardMsg();
        private PopsicleList<int> failList_ = new PopsicleList<int>();
        private PopsicleList<int> succList_ = new PopsicleList<int>();
        private PopsicleList<global::com.elvitix.mo.message.SDataStruct> sDatas_ = new PopsicleList<global::com.elvitix.mo.message.SDataStruct>();
        private int memoizedSerializedSize = -1;
        public SCGetTaskReward()
        {
        }
        /// <summary>
        /// 返回码
        /// </summary>
        public bool HasRetCode
        {
            get { return hasRetCode; }
        }
        public int RetCode
        {
            get { return retCode_; }
            set { SetRetCode(value); }
        }
        public void SetRetCode(int value)
        {
            hasRetCode = true;
            memoizedSerializedSize = -1;
            retCode_ = value;
        }
        /// <summary>
        /// 任务奖励
        /// </summary>
        public bool HasReward
        {
            get { return hasReward; }
        }
        public global::com.elvitix.mo.message.RewardMsg Reward
        {
            get { return reward_; }
            set { SetReward(value); }
        }
        public void SetReward(global::com.elvitix.mo.message.RewardMsg value)
        {
            hasReward = true;
            memoizedSerializedSize = -1;
            reward_ = value;
        }
        /// <summary>
        /// 失败任务列表
        /// </summary>
        public IList<int> FailListList
        {
            get { return Lists.AsReadOnly(failList_); }
        }
        public int FailListCount
        {
            get { return failList_.Count; }
        }
        public int GetFailList(int index)
        {
            return failList_[index];
        }
        public void AddFailList(int value)
        {
            failList_.Add(value);
            memoizedSerializedSize = -1;
        }
        /// <summary>
        /// 完成任务列表
        /// </summary>
        public IList<int> SuccListList
        {
            get { return Lists.AsReadOnly(succList_); }
        }
        /// <summary>
        /// This returns how many entries the field-4 list holds, not a sum of their values.
        /// </summary>
        public int taskCoin { get { return SuccListCount; } }
        public int SuccListCount
        {
            get { return succList_.Count; }
        }
        public int GetSuccList(int index)
        {
            return succList_[index];
        }
        public void AddSuccList(int value)
        {
            succList_.Add(value);
            memoizedSerializedSize = -1;
        }
        /// <summary>
        /// 完成返回的数据域
        /// </summary>
        public IList<global::com.elvitix.mo.message.SDataStruct> SDatasList
        {
            get { return Lists.AsReadOnly(sDatas_); }
        }
        public int SDatasCount
        {
            get { return sDatas_.Count; }
        }
        public global::com.elvitix.mo.message.SDataStruct GetSDatas(int index)
        {
            return sDatas_[index];
        }
        public void AddSDatas(global::com.elvitix.mo.message.SDataStruct value)
        {
            sDatas_.Add(value);
            memoizedSerializedSize = -1;
        }

        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            if (HasRetCode)
            {
                size += pb::CodedOutputStream.ComputeInt32Size(1, RetCode);
            }
            {
                // The reward is counted with no HasReward check. An unset reward whose own size is
                // 0 still adds 2 bytes, a tag and a zero length.
                int messageSize = Reward.SerializedSize();
                size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSize) + messageSize;
            }
            {
                int dataSize = 0;
                foreach (int element in FailListList)
                {
                    dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
                }
                size += dataSize;
                // Each element adds one tag byte, since fields 3 and 4 fit in a one-byte tag.
                // Example: [1, 2] costs 1 + 1 + 2 = 4.
                size += 1 * failList_.Count;
            }
            {
                int dataSize = 0;
                foreach (int element in SuccListList)
                {
                    dataSize += pb::CodedOutputStream.ComputeInt32SizeNoTag(element);
                }
                size += dataSize;
                size += 1 * succList_.Count;
            }
            // Each SDataStruct costs a tag, a length varint and its body. A 50-byte body adds 52.
            foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList)
            {
                int messageSize = element.SerializedSize();
                size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeRawVarint32Size((uint)messageSize) + messageSize;
            }

            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(pb::CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasRetCode)
            {
                output.WriteInt32(1, RetCode);
            }
            // Field 2 is written unconditionally, mirroring the size count. Its length prefix is
            // taken from the same Reward.SerializedSize call the count used.
            output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint)Reward.SerializedSize());
            Reward.WriteTo(output);
            // Elements of fields 3 and 4 are written in list order, each with its own tag. An
            // empty list emits nothing.
            if (failList_.Count > 0)
            {
                foreach (int element in FailListList)
                {
                    output.WriteInt32(3, element);
                }
            }
            if (succList_.Count > 0)
            {
                foreach (int element in SuccListList)
                {
                    output.WriteInt32(4, element);
                }
            }
            // Every SDataStruct entry is framed like the reward: a tag, a length prefix and then
            // its body.
            foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList)
            {
                output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited);
                output.WriteRawVarint32((uint)element.SerializedSize());
                element.WriteTo(output);
            }
        }

        public override global::PacketDistributed MergeFrom(pb::CodedInputStream input, global::PacketDistributed p)
        {
            global::com.elvitix.mo.message.SCGetTaskReward result = (global::com.elvitix.mo.message.SCGetTaskReward)p;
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
                    case 8:
                        {
                            result.RetCode = input.ReadInt32();
                            break;
                        }
                    // 18 is field 2. It is decoded into a new RewardMsg that then replaces the
                    // current reward rather than merging into it, so a repeated field 2 keeps only
                    // the last one.
                    case 18:
                        {
                            global::com.elvitix.mo.message.RewardMsg subMessage = new global::com.elvitix.mo.message.RewardMsg();
                            input.ReadMessage(subMessage);
                            result.Reward = subMessage;
                            break;
                        }
                    // 24 and 32 are varint fields 3 and 4. Each occurrence appends a single
                    // element to its list.
                    case 24:
                        {
                            result.AddFailList(input.ReadInt32());
                            break;
                        }
                    case 32:
                        {
                            result.AddSuccList(input.ReadInt32());
                            break;
                        }
                    // 42 is field 5, length-delimited. Each occurrence becomes a new entry
                    // appended after any existing ones.
                    case 42:
                        {
                            global::com.elvitix.mo.message.SDataStruct subMessage = new global::com.elvitix.mo.message.SDataStruct();
                            input.ReadMessage(subMessage);
                            result.AddSDatas(subMessage);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// The reward is checked only after a setter or a decoded field 2 has marked it present.
        /// Entries are then checked in order, and the first incomplete one returns false.
        /// </summary>
        public override bool IsInitialized()
        {
            if (HasReward)
            {
                if (!Reward.IsInitialized()) return false;
            }
            foreach (global::com.elvitix.mo.message.SDataStruct element in SDatasList)
            {
                if (!element.IsInitialized()) return false;
            }
            return true;
        }
    }

}
