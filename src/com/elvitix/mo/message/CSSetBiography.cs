/*
 * Holds three optional fields: BiogId (field 1), Attribute (string, field 2) and Value (field 3).
 * Each has a presence flag that its setter turns on. Every setter also resets the cached size, so
 * SerializedSize recomputes after any change. WriteTo then writes only the present fields in
 * field-number order, and MergeFrom reads them back into the instance passed as extensionRegistry.
 */
namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class CSSetBiography : PacketDistributed {
        public const int BiogIdFieldNumber = 1;
        private bool hasBiogId;
        private int biogId_;

        public bool HasBiogId {
            get { return hasBiogId; }
        }

        public int BiogId {
            get { return biogId_; }
            set { SetBiogId(value); }
        }

        public void SetBiogId(int value) {
            hasBiogId = true;
            memoizedSerializedSize = -1;
            biogId_ = value;
        }

        public const int AttributeFieldNumber = 2;
        private bool hasAttribute;
        /// <summary>
        /// Starts empty but is not written until SetAttribute marks it present. An unset Attribute
        /// therefore costs nothing, while an explicitly set empty string costs 2 bytes (tag plus
        /// zero length).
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

        private int memoizedSerializedSize = -1;


        /// <summary>
        /// The result is cached on first call; setting a field resets it.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            // Example: BiogId 7, Attribute "hp" and Value 10 give 2 + (1 tag + 1 length + 2 bytes)
            // + 2 = 8 bytes; unset fields add nothing.
            size = 0;
            if (HasBiogId) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, BiogId);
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
            if (HasBiogId) {
                output.WriteInt32(1, BiogId);
            }

            if (HasAttribute) {
                output.WriteString(2, Attribute);
            }

            if (HasValue) {
                output.WriteInt32(3, Value);
            }
        }

        /// <summary>
        /// Fields are read into the extensionRegistry argument cast to CSSetBiography, so that
        /// argument must be of this type. The instance the method is called on is left as is.
        /// </summary>
        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            CSSetBiography packet = (CSSetBiography)extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return packet;
                    }

                    // Tag 8 is field 1 as a varint; if it appears twice the later value wins.
                    case 8: {
                        packet.BiogId = input.ReadInt32();
                        break;
                    }

                    // Tag 18 is field 2 with length-delimited wire type, read as a UTF-8 string.
                    case 18: {
                        packet.Attribute = input.ReadString();
                        break;
                    }

                    // Tag 24 is field 3 as a varint. Any other nonzero tag falls to SkipField, so
                    // unknown fields are dropped.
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
