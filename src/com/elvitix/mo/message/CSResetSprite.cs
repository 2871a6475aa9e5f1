/*
 * Describes a message that has no fields. Its serialized size is always zero and WriteTo emits no
 * bytes. MergeFrom reads tags until end of input, skips each one and returns the object it was
 * passed.
 */
namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class CSResetSprite : PacketDistributed {
        private int memoizedSerializedSize = -1;

        public override int SerializedSize() {
            // -1 means the size has not been computed yet; with no fields the computed value is 0
            // and stays cached.
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            size = 0;
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
            int size = this.SerializedSize();
        }

        /// <summary>
        /// Input is read into the extensionRegistry argument cast to CSResetSprite, not into this
        /// instance. Every nonzero tag is skipped, so extra fields in the stream are ignored.
        /// </summary>
        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            CSResetSprite packet = (CSResetSprite)extensionRegistry;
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
