// Stand-in for the Google.ProtocolBuffers runtime (protobuf's older C# port): reads the protobuf wire format
// from a byte array, one tag and its value at a time.
using System.Text;

namespace Google.ProtocolBuffers
{
    /// <summary>
    /// The message classes read a tag, then read its value only when they know the field. A tag
    /// whose value was not read when the next tag is asked for belongs to a field the reader doesn't
    /// know: ReadTag skips that value first, so unknown fields are passed over whole.
    /// </summary>
    public sealed partial class CodedInputStream
    {
        private readonly byte[] buffer;
        private int position;
        /// <summary>End of the message being read: the array's end, or the end of a nested message.</summary>
        private int limit;
        private uint lastTag;
        private bool valueRead = true;

        private CodedInputStream(byte[] buffer)
        {
            this.buffer = buffer;
            limit = buffer.Length;
        }

        public static CodedInputStream CreateInstance(byte[] data)
        {
            return new CodedInputStream(data);
        }

        /// <summary>Returns the next field's tag, or 0 at the end of the current message.</summary>
        public uint ReadTag()
        {
            if (!valueRead)
                SkipField(lastTag);
            if (position == limit)
            {
                lastTag = 0;
                return 0;
            }
            lastTag = ReadRawVarint32();
            if (WireFormat.GetTagFieldNumber(lastTag) == 0)
                throw InvalidProtocolBufferException.ErrorMsg("Tag " + lastTag + " has field number 0.");
            valueRead = false;
            return lastTag;
        }

        /// <summary>Throws unless the last tag read was value (0: the message ended cleanly).</summary>
        public void CheckLastTagWas(uint value)
        {
            if (lastTag != value)
                throw InvalidProtocolBufferException.ErrorMsg("The message ended on tag " + lastTag + ".");
        }

        public int ReadInt32()
        {
            return (int)ReadValueVarint();
        }

        public long ReadInt64()
        {
            return (long)ReadValueVarint();
        }

        public string ReadString()
        {
            int length = ReadLength();
            string value = Encoding.UTF8.GetString(buffer, position, length);
            position += length;
            return value;
        }

        public ByteString ReadBytes()
        {
            int length = ReadLength();
            byte[] value = new byte[length];
            System.Array.Copy(buffer, position, value, 0, length);
            position += length;
            return ByteString.Attach(value);
        }

        /// <summary>Reads a length-delimited nested message into message, in place.</summary>
        public void ReadMessage<TMessage>(IMessage<TMessage> message)
        {
            int length = ReadLength();
            int outerLimit = limit;
            limit = position + length;
            message.MergeFrom(this, (TMessage)message);
            CheckLastTagWas(0);
            limit = outerLimit;
            valueRead = true;
        }

        #region Raw values
        private ulong ReadValueVarint()
        {
            valueRead = true;
            return ReadRawVarint64();
        }

        /// <summary>Reads a length prefix and checks that many bytes are left in the message.</summary>
        private int ReadLength()
        {
            valueRead = true;
            uint length = ReadRawVarint32();
            if (length > (uint)(limit - position))
                throw InvalidProtocolBufferException.TruncatedMessage();
            return (int)length;
        }

        /// <summary>A varint of up to ten bytes, of which the low 32 bits are kept.</summary>
        private uint ReadRawVarint32()
        {
            return (uint)ReadRawVarint64();
        }

        private ulong ReadRawVarint64()
        {
            ulong result = 0;
            for (int shift = 0; shift < 64; shift += 7)
            {
                byte b = ReadRawByte();
                result |= (ulong)(b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                    return result;
            }
            throw InvalidProtocolBufferException.ErrorMsg("A varint is longer than ten bytes.");
        }

        private byte ReadRawByte()
        {
            if (position == limit)
                throw InvalidProtocolBufferException.TruncatedMessage();
            return buffer[position++];
        }

        private void SkipRawBytes(int count)
        {
            if (count < 0 || count > limit - position)
                throw InvalidProtocolBufferException.TruncatedMessage();
            position += count;
        }

        /// <summary>Passes over the value of a field whose tag was read; false for an end-group tag, which has none.</summary>
        public bool SkipField(uint tag)
        {
            valueRead = true;
            switch (WireFormat.GetTagWireType(tag))
            {
                case WireFormat.WireType.Varint:
                    ReadRawVarint64();
                    break;
                case WireFormat.WireType.Fixed64:
                    SkipRawBytes(8);
                    break;
                case WireFormat.WireType.Fixed32:
                    SkipRawBytes(4);
                    break;
                case WireFormat.WireType.LengthDelimited:
                    SkipRawBytes((int)ReadRawVarint32());
                    break;
                case WireFormat.WireType.StartGroup:
                    // Fields up to the end-group tag of the same field number.
                    uint endTag = WireFormat.MakeTag(WireFormat.GetTagFieldNumber(tag), WireFormat.WireType.EndGroup);
                    while (true)
                    {
                        if (position == limit)
                            throw InvalidProtocolBufferException.TruncatedMessage();
                        uint inner = ReadRawVarint32();
                        if (inner == endTag)
                            break;
                        SkipField(inner);
                    }
                    break;
                case WireFormat.WireType.EndGroup:
                    return false;
                default:
                    throw InvalidProtocolBufferException.ErrorMsg("Tag " + tag + " has an unexpected wire type.");
            }
            return true;
        }
        #endregion
    }
}
