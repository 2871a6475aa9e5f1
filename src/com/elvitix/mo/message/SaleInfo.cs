/*
 * Describes one sale entry with six optional fields. Index, Price and Status are strings (fields 1
 * to 3), RefreshCount is an int32 (field 4), nextRefreshTime is an int64 (field 5) and AcitivityId
 * is an int32 (field 6). Fields 1 to 4 pair a presence flag with a setter that clears the shared
 * size cache. Fields 5 and 6 keep their flags in private fields with no Has property, and
 * MergeFrom writes those directly. Every field is encoded in number order, and only when its flag
 * is set.
 */
using Google.ProtocolBuffers;
using System;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class SaleInfo : PacketDistributed
    {
        public const int IndexFieldNumber = 1;
        public const int PriceFieldNumber = 2;
        public const int StatusFieldNumber = 3;
        public const int RefreshCountFieldNumber = 4;

      #region Index
      private bool hasIndex;
      /// <summary>
      /// Starts as "" and stays unwritten until SetIndex runs, since HasIndex governs output.
      /// </summary>
      private string index_ = string.Empty;
      public bool HasIndex
      {
          get { return hasIndex; }
      }
      /// <summary>
      /// itemIndexs and ItemIndex both read and write Index.
      /// </summary>
      public string itemIndexs { get { return Index; } set { Index = value; } }
      public string ItemIndex { get { return Index; } set { Index = value; } }
      public string Index
      {
          get { return index_; }
          set { SetIndex(value); }
      }
      public void SetIndex(string value)
      {
          hasIndex = true;
          memoizedSerializedSize = -1;
          index_ = value;
      }
      #endregion

      #region Price
      private bool hasPrice;
      private string price_ = string.Empty;
      public bool HasPrice
      {
          get { return hasPrice; }
      }
      /// <summary>
      /// 售价钻石， 货币类型_价格
      /// </summary>
      public string curPrices { get { return Price; } set { Price = value; } }
      /// <summary>
      /// CurPrice and curPrices share Price.
      /// </summary>
      public string CurPrice { get { return Price; } set { Price = value; } }
      public string Price
      {
          get { return price_; }
          set { SetPrice(value); }
      }
      /// <summary>
      /// 售价钻石， 货币类型_价格
      /// </summary>
      public void SetPrice(string value)
      {
          hasPrice = true;
          memoizedSerializedSize = -1;
          price_ = value;
      }
      #endregion

      #region Status
      private bool hasStatus;
      /// <summary>
      /// Status is kept as a string, so the states listed in the comment below travel as text,
      /// encoded as length-delimited field 3.
      /// </summary>
      private string status_ = string.Empty;
      public bool HasStatus
      {
          get { return hasStatus; }
      }
      /// <summary>
      /// 状态，-1 未解锁 0 可购买 1 已购买
      /// </summary>
      public string isBuys { get { return Status; } set { Status = value; } }
      /// <summary>
      /// isBuys and GoodIsBuy share Status.
      /// </summary>
      public string GoodIsBuy { get { return Status; } set { Status = value; } }
      public string Status
      {
          get { return status_; }
          set { SetStatus(value); }
      }
      /// <summary>
      /// 状态，-1 未解锁 0 可购买 1 已购买
      /// </summary>
      public void SetStatus(string value)
      {
          hasStatus = true;
          memoizedSerializedSize = -1;
          status_ = value;
      }
      #endregion

      #region RefreshCount
      private bool hasRefreshCount;
      private int refreshCount_;
      public bool HasRefreshCount
      {
          get { return hasRefreshCount; }
      }
      /// <summary>
      /// 刷新次数
      /// </summary>
      public int RefreshCount
      {
          get { return refreshCount_; }
          set { SetRefreshCount(value); }
      }
      /// <summary>
      /// 刷新次数
      /// </summary>
      public void SetRefreshCount(int value)
      {
          hasRefreshCount = true;
          memoizedSerializedSize = -1;
          refreshCount_ = value;
      }
      #endregion

        /// <summary>
        /// Cached on the first call; setting a field resets it.
        /// </summary>
        int memoizedSerializedSize = -1;
        /// <summary>
        /// Flag for field 5. It is set by the nextRefreshTime setter and by MergeFrom, and nothing
        /// here clears it.
        /// </summary>
        private bool hasNextRefreshTime_;
        private long nextRefreshTime_;
        /// <summary>Field 5, which the client reads and no other field of this message holds.</summary>
        public long nextRefreshTime { get { return nextRefreshTime_; } set { hasNextRefreshTime_ = true; nextRefreshTime_ = value; memoizedSerializedSize = -1; } }
        /// <summary>
        /// Flag for field 6, paired with AcitivityId_ in the same way.
        /// </summary>
        private bool hasAcitivityId_;
        private int AcitivityId_;
        /// <summary>Field 6, which the client reads and no other field of this message holds.</summary>
        public int AcitivityId { get { return AcitivityId_; } set { hasAcitivityId_ = true; AcitivityId_ = value; memoizedSerializedSize = -1; } }
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1)
            {
                return size;
            }
            size = 0;
            if (HasIndex)
            {
                size += CodedOutputStream.ComputeStringSize(1, Index);
            }

            if (HasPrice)
            {
                size += CodedOutputStream.ComputeStringSize(2, Price);
            }

            if (HasStatus)
            {
                size += CodedOutputStream.ComputeStringSize(3, Status);
            }

            if (HasRefreshCount)
            {
                // A RefreshCount of 3 costs 2 bytes, while a negative count costs 11.
                size += CodedOutputStream.ComputeInt32Size(4, RefreshCount);
            }

            // Fields 5 and 6 are checked through their private flags. A value of 0 is still
            // counted once its flag is set.
            if (hasNextRefreshTime_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt64Size(5, nextRefreshTime_);
            if (hasAcitivityId_) size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(6, AcitivityId_);
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasIndex)
            {
                output.WriteString(1, Index);
            }

            if (HasPrice)
            {
                output.WriteString(2, Price);
            }

            if (HasStatus)
            {
                output.WriteString(3, Status);
            }

            if (HasRefreshCount)
            {
                output.WriteInt32(4, RefreshCount);
            }
            // Written after field 4, so the output stays in field-number order, matching the size
            // sum.
            if (hasNextRefreshTime_) output.WriteInt64(5, nextRefreshTime_);
            if (hasAcitivityId_) output.WriteInt32(6, AcitivityId_);
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed target)
        {
            SaleInfo result = (SaleInfo) target;
            // Cases 40 and 48 store into the backing fields without going through the setters, so
            // the cache is cleared once here. Without this, a size computed before the merge would
            // be returned after it.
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
                    // Tags 10, 18 and 26 are fields 1 to 3, length-delimited. Tags 32, 40 and 48
                    // are fields 4 to 6 as varints.
                    case 10:
                    {
                        result.Index = input.ReadString();
                        break;
                    }
                    case 18:
                    {
                        result.Price = input.ReadString();
                        break;
                    }
                    case 26:
                    {
                        result.Status = input.ReadString();
                        break;
                    }
                    case 32:
                    {
                        result.RefreshCount = input.ReadInt32();
                        break;
                    }
                    // Sets the flag together with the value, so SerializedSize and WriteTo include
                    // field 5 when the message is encoded again.
                    case 40: { result.hasNextRefreshTime_ = true; result.nextRefreshTime_ = input.ReadInt64(); break; }
                    // The same applies to field 6: without the flag, the decoded AcitivityId would
                    // be readable but never re-encoded.
                    case 48: { result.hasAcitivityId_ = true; result.AcitivityId_ = input.ReadInt32(); break; }
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// All six fields are optional, so every SaleInfo reports itself as complete.
        /// </summary>
        public override bool IsInitialized()
        {
            return true;
        }
    }
}
