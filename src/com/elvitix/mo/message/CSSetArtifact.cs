/*
 * Carries one optional integer, ArtifactId, as protobuf field 1. Its setter marks it present and
 * clears the cached size. SerializedSize then computes and caches the byte count, and WriteTo
 * emits the field only when present. MergeFrom fills the instance passed as extensionRegistry from
 * a coded stream.
 */
namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class CSSetArtifact : PacketDistributed {
        public const int ArtifactIdFieldNumber = 1;
        private bool hasArtifactId;
        private int artifactId_;
        public bool HasArtifactId {
            get { return hasArtifactId; }
        }
        public int ArtifactId {
            get { return artifactId_; }
            set { SetArtifactId(value); }
        }
        public void SetArtifactId(int value) {
            hasArtifactId = true;
            memoizedSerializedSize = -1;
            artifactId_ = value;
        }

        /// <summary>
        /// -1 marks the size as not yet computed; any other value is the cached byte count.
        /// </summary>
        private int memoizedSerializedSize = -1;

        /// <summary>
        /// The cached size is kept until a field is set, which resets it.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            // Example: ArtifactId 5 costs one tag byte plus one varint byte, 2 in all. A value of
            // 300 costs 3, and a negative value takes a 10-byte varint, 11 in all.
            size = 0;
            if (HasArtifactId) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, ArtifactId);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
            int size = this.SerializedSize();
            if (HasArtifactId) {
                output.WriteInt32(1, ArtifactId);
            }
        }

        /// <summary>
        /// The object filled and returned is the extensionRegistry argument cast to CSSetArtifact;
        /// the receiver is not touched.
        /// </summary>
        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            CSSetArtifact packet = (CSSetArtifact)extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return packet;
                    }

                    // Tag 8 is field 1 with varint wire type. If it repeats, the later value
                    // overwrites the earlier one.
                    case 8: {
                        packet.ArtifactId = input.ReadInt32();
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
