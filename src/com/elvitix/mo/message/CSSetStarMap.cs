/*
 * Carries two optional integers, HeroId (field 1) and StarId (field 2). Each has a presence flag
 * set by its setter, which also clears the cached size. SerializedSize and WriteTo consider only
 * flagged fields, and WriteTo emits HeroId before StarId. MergeFrom fills the extensionRegistry
 * argument from a coded stream until end of input.
 */
namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class CSSetStarMap : PacketDistributed {
        public const int HeroIdFieldNumber = 1;
        private bool hasHeroId;
        private int heroId_;

        public bool HasHeroId {
            get { return hasHeroId; }
        }

        public int HeroId {
            get { return heroId_; }
            set { SetHeroId(value); }
        }

        public void SetHeroId(int value) {
            hasHeroId = true;
            memoizedSerializedSize = -1;
            heroId_ = value;
        }

        public const int StarIdFieldNumber = 2;
        private bool hasStarId;
        private int starId_;

        public bool HasStarId {
            get { return hasStarId; }
        }

        public int StarId {
            get { return starId_; }
            set { SetStarId(value); }
        }

        public void SetStarId(int value) {
            hasStarId = true;
            memoizedSerializedSize = -1;
            starId_ = value;
        }

        /// <summary>
        /// -1 means "compute on next call"; the two setters restore it after any change.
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

            // Example: HeroId 12 and StarId 3 each take a tag byte and a one-byte varint, so the
            // total is 4. With only HeroId set it is 2, and with neither set it is 0.
            size = 0;
            if (HasHeroId) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, HeroId);
            }

            if (HasStarId) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, StarId);
            }

            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
            int size = this.SerializedSize();
            if (HasHeroId) {
                output.WriteInt32(1, HeroId);
            }

            if (HasStarId) {
                output.WriteInt32(2, StarId);
            }
        }

        /// <summary>
        /// The instance returned is extensionRegistry cast to CSSetStarMap; this object's own
        /// fields are not changed.
        /// </summary>
        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            CSSetStarMap packet = (CSSetStarMap)extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return packet;
                    }

                    // Tag 8 is field 1 with varint wire type.
                    case 8: {
                        packet.HeroId = input.ReadInt32();
                        break;
                    }

                    // Tag 16 is field 2 with varint wire type. Unlike the string fields elsewhere,
                    // this field uses a varint, hence 16 rather than 18.
                    case 16: {
                        packet.StarId = input.ReadInt32();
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
