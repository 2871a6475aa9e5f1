/*
 * Carries three optional fields: SpriteId (1), Attribute (a string, 2) and Value (3). Setters flag
 * each field present and drop the cached size. SerializedSize sums only the flagged fields and
 * caches the total, which WriteTo uses before writing those fields in order 1, 2, 3. MergeFrom
 * parses a stream into the object passed as extensionRegistry and returns it at end of input.
 */
namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class CSSetSprite : PacketDistributed {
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

        public const int AttributeFieldNumber = 2;
        private bool hasAttribute;
        /// <summary>
        /// The default empty string is not serialized unless SetAttribute has been called. After
        /// that call even "" is written, as a tag byte and a zero length byte.
        /// </summary>
        private string attribute_ = string.Empty;
        public bool HasAttribute {
            get { return hasAttribute; }
        }
        public string Attribute {
            get { return attribute_; }
            set { SetAttribute(value); }
        }
        public void SetAttribute(string value) {
            hasAttribute = true;
            memoizedSerializedSize = -1;
            attribute_ = value;
        }

        public const int ValueFieldNumber = 3;
        private bool hasValue;
        private int value_;
        public bool HasValue {
            get { return hasValue; }
        }
        public int Value {
            get { return value_; }
            set { SetValue(value); }
        }
        public void SetValue(int value) {
            hasValue = true;
            memoizedSerializedSize = -1;
            value_ = value;
        }

        /// <summary>
        /// Holds -1 until SerializedSize runs, and is set back to -1 by every setter.
        /// </summary>
        private int memoizedSerializedSize = -1;

        /// <summary>
        /// The cached size is computed on first call; setting a field resets it.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            // Example: SpriteId 1 (2 bytes), Attribute "atk" (1 + 1 + 3 = 5) and Value 500 (1 tag
            // + 2 varint = 3) total 10 bytes.
            size = 0;
            if (HasSpriteId) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, SpriteId);
            }
            if (HasAttribute) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeStringSize(2, Attribute);
            }
            if (HasValue) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, Value);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
            int size = this.SerializedSize();
            if (HasSpriteId) {
                output.WriteInt32(1, SpriteId);
            }
            if (HasAttribute) {
                output.WriteString(2, Attribute);
            }
            if (HasValue) {
                output.WriteInt32(3, Value);
            }
        }

        /// <summary>
        /// The cast requires extensionRegistry to be a CSSetSprite. Values go into it, not into
        /// this, and it is returned when ReadTag yields 0.
        /// </summary>
        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            CSSetSprite packet = (CSSetSprite)extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return packet;
                    }

                    // Tag 8 is field 1 as a varint, stored through the SpriteId setter so the
                    // presence flag is set.
                    case 8: {
                        packet.SpriteId = input.ReadInt32();
                        break;
                    }

                    // Tag 18 is field 2, length-delimited; a repeated occurrence replaces the
                    // earlier string.
                    case 18: {
                        packet.Attribute = input.ReadString();
                        break;
                    }

                    // Tag 24 is field 3 as a varint. Tags not listed here are skipped, not
                    // rejected.
                    case 24: {
                        packet.Value = input.ReadInt32();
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
