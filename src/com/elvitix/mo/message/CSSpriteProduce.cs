/*
 * Carries one optional integer, SpriteId, as field 1. SetSpriteId flags it and invalidates the
 * cached size. SerializedSize caches the byte count and WriteTo writes the field only if flagged.
 * MergeFrom fills the extensionRegistry argument from a stream and returns it when the input ends.
 */
namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class CSSpriteProduce : PacketDistributed {
        public const int SpriteIdFieldNumber = 1;
        private bool hasSpriteId;
        private int spriteId_;
        public bool HasSpriteId {
            get { return hasSpriteId; }
        }
        public int SpriteId {
            get { return spriteId_; }
            set { SetSpriteId(value); }
        }
        public void SetSpriteId(int value) {
            hasSpriteId = true;
            memoizedSerializedSize = -1;
            spriteId_ = value;
        }

        /// <summary>
        /// -1 is the "not computed" marker, and SetSpriteId writes it back.
        /// </summary>
        private int memoizedSerializedSize = -1;

        /// <summary>
        /// The cached size is kept until SpriteId is set, which resets it.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            // Example: SpriteId 42 gives 1 tag byte + 1 varint byte = 2; an unset SpriteId gives
            // 0.
            size = 0;
            if (HasSpriteId) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, SpriteId);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
            int size = this.SerializedSize();
            if (HasSpriteId) {
                output.WriteInt32(1, SpriteId);
            }
        }

        /// <summary>
        /// extensionRegistry must be a CSSpriteProduce; it, not this, receives the parsed value.
        /// </summary>
        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            CSSpriteProduce packet = (CSSpriteProduce)extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return packet;
                    }

                    // Tag 8 is field 1 as a varint; later duplicates overwrite earlier ones, and
                    // other tags are skipped.
                    case 8: {
                        packet.SpriteId = input.ReadInt32();
                        break;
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
