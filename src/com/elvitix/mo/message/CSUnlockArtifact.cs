/*
 * Carries one integer, Id, as field 1, and it is the one field this message treats as required.
 * SetId flags it and clears the cached size, and SerializedSize and WriteTo include it only once
 * flagged. MergeFrom fills the extensionRegistry argument. IsInitialized reports false until Id
 * has been set, either directly or by parsing.
 */
namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class CSUnlockArtifact : PacketDistributed {
        public const int IdFieldNumber = 1;
        private bool hasId;
        private int id_;

        public bool HasId {
            get { return hasId; }
        }

        public int Id {
            get { return id_; }
            set { SetId(value); }
        }

        public void SetId(int value) {
            hasId = true;
            memoizedSerializedSize = -1;
            id_ = value;
        }

        /// <summary>
        /// -1 marks the size as not computed; SetId resets it.
        /// </summary>
        private int memoizedSerializedSize = -1;

        /// <summary>
        /// The cached size is kept until Id is set, which resets it.
        /// </summary>
        public override int SerializedSize() {
            int size = memoizedSerializedSize;
            if (size != -1) {
                return size;
            }

            // Example: Id 9 gives 2 bytes. An unset Id gives 0, although such a message fails
            // IsInitialized.
            size = 0;
            if (HasId) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, Id);
            }

            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
            int size = this.SerializedSize();
            if (HasId) {
                output.WriteInt32(1, Id);
            }
        }

        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            CSUnlockArtifact packet = (CSUnlockArtifact)extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return packet;
                    }

                    // Tag 8 is field 1 as a varint; reading it goes through SetId, so it also
                    // satisfies IsInitialized.
                    case 8: {
                        packet.Id = input.ReadInt32();
                        break;
                    }
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// Only the presence flag is checked; an Id of 0 that was set counts as present.
        /// </summary>
        public override bool IsInitialized() {
            if (!hasId) {
                return false;
            }
            return true;
        }
    }
}
