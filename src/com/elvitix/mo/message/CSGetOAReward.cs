/*
 * Encodes a request with one optional int32, protobuf field 1, exposed under three names (actId,
 * id, ActId) that share one backing value. The flag set in SetActId decides whether the field is
 * counted and written. Clearing memoizedSerializedSize there forces SerializedSize to recompute
 * before the next write.
 */
using Google.ProtocolBuffers;
using System;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class CSGetOAReward : PacketDistributed
    {
        public const int ActIdFieldNumber = 1;

      #region ActId
      private bool hasActId;
      private int actId_;
      public bool HasActId
      {
          get { return hasActId; }
      }
      /// <summary>
      /// 活动id
      /// </summary>
      public int actId { get { return ActId; } set { ActId = value; } }
      /// <summary>
      /// id, like actId, routes through SetActId, so writing any of the three names marks the field
      /// present.
      /// </summary>
      public int id { get { return ActId; } set { ActId = value; } }
      public int ActId
      {
          get { return actId_; }
          set { SetActId(value); }
      }
      /// <summary>
      /// 活动id
      /// </summary>
      public void SetActId(int value)
      {
          hasActId = true;
          memoizedSerializedSize = -1;
          actId_ = value;
      }
      #endregion

        /// <summary>
        /// Holds the last computed byte count, or -1 when the count must be recomputed.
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
            if (HasActId)
            {
                size += CodedOutputStream.ComputeInt32Size(1, ActId);
            }

            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasActId)
            {
                output.WriteInt32(1, ActId);
            }
        }
        /// <summary>
        /// Reads tags until ReadTag returns 0 at the end of input. Fields it does not know are
        /// skipped rather than rejected, so input carrying extra fields still decodes.
        /// </summary>
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed target)
        {
            CSGetOAReward result = (CSGetOAReward) target;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                    {
                        return result;
                    }
                    case 8:
                    {
                        result.ActId = input.ReadInt32();
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// No field is required, so an empty message counts as complete.
        /// </summary>
        public override bool IsInitialized()
        {
            return true;
        }
    }
}
