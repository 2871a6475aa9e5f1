/*
 * Holds one optional int32 as protobuf field 1 and converts it to and from the wire format through
 * the PacketDistributed overrides. Every write path ends in SetFoundationID, which marks the field
 * present and clears the cached size. That keeps SerializedSize, WriteTo and MergeFrom in
 * agreement on whether the field is sent. An instance that was never assigned encodes to zero
 * bytes.
 */
using Google.ProtocolBuffers;
using System;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class CSBuyFoundation : PacketDistributed
    {
        public const int FoundationIDFieldNumber = 1;

      #region FoundationID
      private bool hasFoundationID;
      private int foundationID_;
      public bool HasFoundationID
      {
          get { return hasFoundationID; }
      }
      /// <summary>
      /// 基金id
      /// </summary>
      public int mFoundationType { get { return FoundationID; } set { FoundationID = value; } }
      /// <summary>
      /// mFoundationType above reads and writes through this property, so assigning either name
      /// marks the field present.
      /// </summary>
      public int FoundationID
      {
          get { return foundationID_; }
          set { SetFoundationID(value); }
      }
      /// <summary>
      /// 基金id
      /// </summary>
      public void SetFoundationID(int value)
      {
          hasFoundationID = true;
          // -1 means "not computed". Clearing it here keeps SerializedSize from returning a length
          // measured before this value changed.
          memoizedSerializedSize = -1;
          foundationID_ = value;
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
            if (HasFoundationID)
            {
                // This is the tag byte plus the varint, so a value of 5 takes 1 + 1 = 2 bytes. A
                // negative value is sign-extended to ten varint bytes, giving 11.
                size += CodedOutputStream.ComputeInt32Size(1, FoundationID);
            }

            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            int size = SerializedSize();
            if (HasFoundationID)
            {
                output.WriteInt32(1, FoundationID);
            }
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed target)
        {
            CSBuyFoundation result = (CSBuyFoundation) target;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                    {
                        return result;
                    }
                    // Tag 8 is field 1 with the varint wire type ((1 << 3) | 0). A later
                    // occurrence overwrites an earlier one.
                    case 8:
                    {
                        result.FoundationID = input.ReadInt32();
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
