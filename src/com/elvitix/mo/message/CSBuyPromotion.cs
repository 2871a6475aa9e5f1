/*
 * Carries a single optional int32 as protobuf field 1, readable and writable as GoodId or
 * pLogicId. SetGoodId is the only path that stores the value, and it sets the presence flag that
 * SerializedSize and WriteTo check. A message whose field was never assigned writes nothing, while
 * one assigned 0 still writes a tag and a zero byte.
 */
using Google.ProtocolBuffers;
using System;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class CSBuyPromotion : PacketDistributed
    {
        public const int GoodIdFieldNumber = 1;

      #region GoodId
      private bool hasGoodId;
      private int goodId_;
      public bool HasGoodId
      {
          get { return hasGoodId; }
      }
      /// <summary>
      /// pLogicId is an accessor over the same field as GoodId, not a separate value.
      /// </summary>
      public int pLogicId { get { return GoodId; } set { GoodId = value; } }
      public int GoodId
      {
          get { return goodId_; }
          set { SetGoodId(value); }
      }
      public void SetGoodId(int value)
      {
          hasGoodId = true;
          memoizedSerializedSize = -1;
          goodId_ = value;
      }
      #endregion

        /// <summary>
        /// Cached after the first call; SetGoodId resets it.
        /// </summary>
        int memoizedSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1)
            {
                return size;
            }
            size = 0;
            if (HasGoodId)
            {
                // ComputeInt32Size counts the one tag byte plus the varint. A GoodId of 300 needs
                // two varint bytes, so the field takes 3 bytes in total.
                size += CodedOutputStream.ComputeInt32Size(1, GoodId);
            }

            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasGoodId)
            {
                output.WriteInt32(1, GoodId);
            }
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed target)
        {
            // The cast throws InvalidCastException if target is another packet type. The same
            // object is filled and returned.
            CSBuyPromotion result = (CSBuyPromotion) target;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                    {
                        return result;
                    }
                    // Tag 8 matches field 1 only as a varint. The field sent under any other wire
                    // type falls to the default branch and is skipped.
                    case 8:
                    {
                        result.GoodId = input.ReadInt32();
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        public override bool IsInitialized()
        {
            return true;
        }
    }
}
