/*
 * Carries three optional integers: SpriteId (field 1), Slot (field 2) and Skill (field 3). Each
 * setter sets a presence flag and clears the cached size. SerializedSize adds only flagged fields
 * and caches the sum, and WriteTo writes the same fields in order 1, 2, 3. MergeFrom reads a coded
 * stream into the instance passed as extensionRegistry and returns it at end of input.
 */
namespace com.elvitix.mo.message {
    [global::System.SerializableAttribute()]
    public class CSSpriteSkill : PacketDistributed {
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

        public const int SlotFieldNumber = 2;
        private bool hasSlot;
        private int slot_;
        public bool HasSlot {
            get { return hasSlot; }
        }
        public int Slot {
            get { return slot_; }
            set { SetSlot(value); }
        }
        public void SetSlot(int value) {
            hasSlot = true;
            memoizedSerializedSize = -1;
            slot_ = value;
        }

        public const int SkillFieldNumber = 3;
        private bool hasSkill;
        private int skill_;
        public bool HasSkill {
            get { return hasSkill; }
        }
        public int Skill {
            get { return skill_; }
            set { SetSkill(value); }
        }
        public void SetSkill(int value) {
            hasSkill = true;
            memoizedSerializedSize = -1;
            skill_ = value;
        }

        /// <summary>
        /// -1 until computed; each of the three setters sets it back to -1.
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

            // Example: SpriteId 101 (1 + 1), Slot 2 (1 + 1) and Skill 1000 (1 + 2) give 7 bytes.
            // Leaving Slot unset gives 5.
            size = 0;
            if (HasSpriteId) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, SpriteId);
            }
            if (HasSlot) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(2, Slot);
            }
            if (HasSkill) {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(3, Skill);
            }
            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output) {
            int size = this.SerializedSize();
            if (HasSpriteId) {
                output.WriteInt32(1, SpriteId);
            }
            if (HasSlot) {
                output.WriteInt32(2, Slot);
            }
            if (HasSkill) {
                output.WriteInt32(3, Skill);
            }
        }

        /// <summary>
        /// The parsed values go into extensionRegistry cast to CSSpriteSkill, which is also the
        /// return value; this instance is not modified.
        /// </summary>
        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input, PacketDistributed extensionRegistry) {
            CSSpriteSkill packet = (CSSpriteSkill)extensionRegistry;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0: {
                        return packet;
                    }

                    // Tag 8 is field 1 as a varint.
                    case 8: {
                        packet.SpriteId = input.ReadInt32();
                        break;
                    }

                    // Tag 16 is field 2 as a varint.
                    case 16: {
                        packet.Slot = input.ReadInt32();
                        break;
                    }

                    // Tag 24 is field 3 as a varint. Any other nonzero tag is skipped, so fields
                    // not known here do not stop parsing.
                    case 24: {
                        packet.Skill = input.ReadInt32();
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
