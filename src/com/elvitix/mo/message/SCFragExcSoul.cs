/*
 * Holds a reply message made of an optional result code (field 1) and one RewardMsg (field 2), and
 * converts it to and from protocol-buffer bytes. The setters mark presence and clear the cached
 * size. MergeFrom decodes into a passed packet through those setters. WriteTo writes the fields in
 * the same order that SerializedSize counts them.
 */
namespace com.elvitix.mo.message
{

    [global::System.Serializable]
    public class SCFragExcSoul : PacketDistributed
    {
        public const int scfesRetcode = 1;
        public const int scfesChanges = 2;

        /// <summary>
        /// Set only by SetRetCode; controls whether field 1 is sized and written.
        /// </summary>
        private bool hasRetcode;

        private int retcode_;

        private bool hasChanges;

        /// <summary>
        /// Starts as an empty RewardMsg so sizing and writing never see null; hasChanges stays
        /// false until SetChanges runs.
        /// </summary>
        private RewardMsg changes_ = new RewardMsg();
        public bool Retcode
        {
            get { return hasRetcode; }
        }

        /// <summary>
        /// Alias of RetcodeCode; 0 if no code was set.
        /// </summary>
        public int Error { get { return RetcodeCode; } }
        public int RetcodeCode
        {
            get { return retcode_; }
            set { SetRetCode(value); }
        }

        public void SetRetCode(int value)
        {
            this.hasRetcode = true;
            memoizedSerializedSize = -1;
            this.retcode_ = value;
        }

        public bool Changes
        {
            get { return hasChanges; }
        }

        /// <summary>
        /// Read-only alias of Changes_.
        /// </summary>
        public RewardMsg data { get { return Changes_; } }
        public RewardMsg Changes_
        {
            get { return changes_; }
            set { SetChanges(value); }
        }

        /// <summary>
        /// Marks field 2 present and drops the cached size before storing the new message.
        /// </summary>
        public void SetChanges(RewardMsg value)
        {
            this.hasChanges = true;
            memoizedSerializedSize = -1;
            changes_ = value;
        }
        /// <summary>
        /// -1 means not yet computed; otherwise the stored size is returned, until a setter resets
        /// it.
        /// </summary>
        private int memoizedSerializedSize = -1;
        public override int SerializedSize()
        {
            int size = memoizedSerializedSize;
            if (size != -1)
            {
                return size;
            }

            size = 0;
            if (Retcode)
            {
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeInt32Size(1, RetcodeCode);
            }

            {
                // Field 2 is counted, and WriteTo writes it, even if SetChanges was never called.
                // Example: a 4-byte body adds 1 tag + 1 length + 4 = 6 bytes.
                int messageSize = Changes_.SerializedSize();
                size += global::Google.ProtocolBuffers.CodedOutputStream.ComputeTagSize(2) 
                    + global::Google.ProtocolBuffers.CodedOutputStream.ComputeRawVarint32Size((uint) messageSize) + messageSize;
            }

            memoizedSerializedSize = size;
            return size;
        }

        public override void WriteTo(global::Google.ProtocolBuffers.CodedOutputStream output)
        {
            // Fills the size cache first; the write order matches SerializedSize.
            int dummy = SerializedSize();
            if (Retcode)
            {
                output.WriteInt32(1, RetcodeCode);
            }

            output.WriteTag(2, global::Google.ProtocolBuffers.WireFormat.WireType.LengthDelimited);
            output.WriteRawVarint32((uint) Changes_.SerializedSize());
            Changes_.WriteTo(output);
        }

        public override PacketDistributed MergeFrom(global::Google.ProtocolBuffers.CodedInputStream input
		  , PacketDistributed packet)
        {
            // packet must be an SCFragExcSoul or the cast throws; it is filled and returned when
            // ReadTag reaches 0 at the end of input.
            SCFragExcSoul builder = (SCFragExcSoul) packet;
            while (true)
            {
                uint tag = input.ReadTag();
                switch (tag)
                {
                    case 0:
                        {
                            return builder;
                        }
                    case 8:
                        {
                            builder.RetcodeCode = input.ReadInt32();
                            break;
                        }
                    // Tag 18 (field 2, length-delimited) replaces Changes_ with a newly read
                    // message on each occurrence.
                    case 18:
                        {
                            RewardMsg subBuilder = new RewardMsg();
                            input.ReadMessage(subBuilder);
                            builder.Changes_ = subBuilder;
                            break;
                        }
                    // Other tags are skipped without error.
                    default: { input.SkipField(tag); break; }
                }
            }
        }

        /// <summary>
        /// The reward message is checked only when its flag is set.
        /// </summary>
        public override bool IsInitialized()
        {
            if (Changes && !Changes_.IsInitialized()) return false;
            return true;
        }
    }
}
