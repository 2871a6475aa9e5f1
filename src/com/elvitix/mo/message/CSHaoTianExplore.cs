/*
 * Wraps one optional int32, protobuf field 1, which callers can reach as ExploreType, exploreType,
 * cost or isExplore. All four share exploreType_ and route writes through SetExploreType. That
 * setter records presence and clears the cached size. As a result the encoder writes the field
 * only once it has been assigned, even when it is assigned 0.
 */
using Google.ProtocolBuffers;
using System;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class CSHaoTianExplore : PacketDistributed
    {
        public const int ExploreTypeFieldNumber = 1;

      #region ExploreType
      private bool hasExploreType;
      private int exploreType_;
      public bool HasExploreType
      {
          get { return hasExploreType; }
      }
      public int exploreType { get { return ExploreType; } set { ExploreType = value; } }
      /// <summary>
      /// cost and isExplore are further views of the same stored value, so assigning one changes
      /// what the others return.
      /// </summary>
      public int cost { get { return ExploreType; } set { ExploreType = value; } }
      public int isExplore { get { return ExploreType; } set { ExploreType = value; } }
      public int ExploreType
      {
          get { return exploreType_; }
          set { SetExploreType(value); }
      }
      public void SetExploreType(int value)
      {
          hasExploreType = true;
          memoizedSerializedSize = -1;
          exploreType_ = value;
      }
      #endregion

        int memoizedSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1)
            {
                return size;
            }
            size = 0;
            if (HasExploreType)
            {
                // The field costs one tag byte plus its varint: a value of 1 gives 2 bytes, and
                // 200 gives 3.
                size += CodedOutputStream.ComputeInt32Size(1, ExploreType);
            }

            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasExploreType)
            {
                output.WriteInt32(1, ExploreType);
            }
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed target)
        {
            CSHaoTianExplore result = (CSHaoTianExplore) target;
            while (true)
            {
                // ReadTag returns 0 at end of input, which ends the loop through case 0.
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                    {
                        return result;
                    }
                    case 8:
                    {
                        // The value goes through the property, so presence is recorded and the
                        // cached size cleared, just as with a local assignment.
                        result.ExploreType = input.ReadInt32();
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
