/*
 * Holds up to three optional numbers for a boss (an ID, a 64-bit blood value and a state) and
 * converts them to and from the protocol buffer wire format. Each value has a presence flag that
 * its setter raises. SerializedSize and WriteTo include a field only when its flag is set, and
 * MergeFrom fills the instance it is given by routing each decoded value through the same setters.
 * Every setter also clears the cached size, so a size computed before a change is worked out again
 * on the next call.
 */
namespace com.elvitix.mo.message
{
    using Google.ProtocolBuffers;
    using System;

    [Serializable]
    public class GWBossInfo : PacketDistributed
    {
        public const int kBossIDFieldNumber = 1;
        public const int kBossBloodFieldNumber = 2;
        public const int kBossStateFieldNumber = 3;
        /// <summary>
        /// Presence flags start false and only the setters raise them. Nothing here lowers them
        /// again, so a field that was set to 0 is still written.
        /// </summary>
        private bool _hasBossID;
        private int _bossID;
        private bool _hasBossBlood;
        private long _bossBlood;
        private bool _hasBossState;
        private int _bossState;
        /// <summary>
        /// -1 means the size has not been computed yet. Once computed, it is cached until a setter
        /// resets it.
        /// </summary>
        private int _memoizedSerializedSize = -1;

        public override bool IsInitialized() => 
            true;

        public override int SerializedSize()
        {
            // This returns the cached size, which each setter resets.
            int memoizedSerializedSize = _memoizedSerializedSize;
            if (memoizedSerializedSize != -1)
            {
                return memoizedSerializedSize;
            }
            int num = 0;
            if (hasBossID)
            {
                // Worked size: bossID 300 is one tag byte plus a two-byte varint, 3 bytes in all.
                // A negative int32 is sign-extended and costs 10 value bytes.
                num += CodedOutputStream.ComputeInt32Size(1, bossID);
            }
            if (hasBossBlood)
            {
                // A bossBlood of 1,000,000 needs a three-byte varint, so with the tag byte this
                // adds 4.
                num += CodedOutputStream.ComputeInt64Size(2, bossBlood);
            }
            if (hasBossState)
            {
                num += CodedOutputStream.ComputeInt32Size(3, bossState);
            }
            _memoizedSerializedSize = num;
            return num;
        }

        public void SetBossID(int value)
        {
            _hasBossID = true;
            _memoizedSerializedSize = -1;
            _bossID = value;
        }

        public void SetBossState(int value)
        {
            _hasBossState = true;
            _memoizedSerializedSize = -1;
            _bossState = value;
        }

        public void SetCurBlood(long value)
        {
            _hasBossBlood = true;
            _memoizedSerializedSize = -1;
            _bossBlood = value;
        }

        public override PacketDistributed MergeFrom(CodedInputStream input, PacketDistributed _result)
        {
            GWBossInfo info = (GWBossInfo) _result;
            while (true)
            {
                uint num = input.ReadTag();
                // Each tag is the field number shifted left three bits, with the wire type in the
                // low bits, so 8, 0x10 and 0x18 are fields 1, 2 and 3 as varints. A tag of 0 marks
                // the end of input and ends the loop.
                switch (num)
                {
                    case 0:
                        return info;

                    case 8:
                        // Assigning through the property calls the setter, which raises the
                        // presence flag and clears the cached size. A field repeated in the input
                        // keeps its last value.
                        info.bossID = input.ReadInt32();
                        break;

                    case 0x10:
                        info.bossBlood = input.ReadInt64();
                        break;

                    case 0x18:
                        info.bossState = input.ReadInt32();
                        break;
                    // Other field numbers or wire types are consumed and dropped, so WriteTo never
                    // writes them back out.
                    default: { input.SkipField(num); break; }
                }
            }
        }

        public override void WriteTo(CodedOutputStream output)
        {
            int num = this.SerializedSize();
            // Fields go out in ascending field number, the same fields and order that
            // SerializedSize counts.
            if (hasBossID)
            {
                output.WriteInt32(1, bossID);
            }
            if (hasBossBlood)
            {
                output.WriteInt64(2, bossBlood);
            }
            if (hasBossState)
            {
                output.WriteInt32(3, bossState);
            }
        }

        public bool hasBossID
        {
            get => 
                _hasBossID;
        }

        public int bossID
        {
            get => 
                _bossID;
            set
            {
                this.SetBossID(value);
            }
        }

        public bool hasBossBlood
        {
            get => 
                _hasBossBlood;
        }

        public long bossBlood
        {
            get => 
                _bossBlood;
            set
            {
                this.SetCurBlood(value);
            }
        }

        public bool hasBossState
        {
            get => 
                _hasBossState;
        }

        public int bossState
        {
            get => 
                _bossState;
            set
            {
                this.SetBossState(value);
            }
        }
    }
}
