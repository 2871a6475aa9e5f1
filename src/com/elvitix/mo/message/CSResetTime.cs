/*
 * Describes a field-less message. SerializedSize caches 0, WriteTo writes nothing, and MergeFrom
 * consumes and skips every tag until ReadTag returns 0.
 */
namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class CSResetTime : PacketDistributed {
        private int memoizedSerializedSize = -1;

        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            // There are no fields to add, so the first call stores 0 in the cache and later calls
            // return it.
            size = 0;
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
            int size = this.SerializedSize();
        }

        /// <summary>
        /// extensionRegistry must be a CSResetTime, because the cast fails otherwise. It is
        /// returned unchanged once the input ends, and any field found in the stream is skipped.
        /// </summary>
        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            CSResetTime packet = (CSResetTime)extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return packet;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        public override bool IsInitialized() {
            return true;
        }
    }
}
