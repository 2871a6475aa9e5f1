/*
 * Describes a message with no fields. SerializedSize caches 0 and WriteTo emits nothing. MergeFrom
 * consumes and skips every field it meets until end of input, so the instance is unchanged
 * whatever it reads.
 */
using Google.ProtocolBuffers;
using System;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class CSSyncPromotionAttr : PacketDistributed
    {

        int memoizedSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1)
            {
                return size;
            }
            size = 0;
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            int size = SerializedSize();
        }
        /// <summary>
        /// The target cast throws if a different PacketDistributed subtype is passed in.
        /// </summary>
        public override PacketDistributed MergeFrom(Google.ProtocolBuffers.CodedInputStream input, PacketDistributed target)
        {
            CSSyncPromotionAttr result = (CSSyncPromotionAttr) target;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                    {
                        return result;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// There is nothing to check, so this always reports the message as complete.
        /// </summary>
        public override bool IsInitialized()
        {
            return true;
        }
    }
}
