/*
 * Models a request with no fields. It serializes to zero bytes, and its decoder discards whatever
 * fields arrive, so an instance carries no data of its own.
 */
using Google.ProtocolBuffers;
using System;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;

namespace com.elvitix.mo.message
{
    [Serializable]
    public class CSGetOperateActivity : PacketDistributed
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
            // With no fields the size is always 0, and caching it skips this path on later calls.
            memoizedSerializedSize = size;
            return size;
        }
        public override void WriteTo(CodedOutputStream output)
        {
            int size = SerializedSize();
        }
        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed target)
        {
            CSGetOperateActivity result = (CSGetOperateActivity) target;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                    {
                        return result;
                    }
                    // Every nonzero tag is skipped, so input containing any fields decodes to the
                    // same empty message.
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
