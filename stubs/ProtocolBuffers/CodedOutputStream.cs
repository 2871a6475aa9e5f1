// Stand-in for the Google.ProtocolBuffers runtime (protobuf's older C# port): writes the protobuf wire format
// into a byte array of a size computed beforehand, and computes those sizes.
using System.Text;

namespace Google.ProtocolBuffers
{
    public sealed partial class CodedOutputStream
    {
        private readonly byte[] buffer;
        private int position;

        private CodedOutputStream(byte[] buffer)
        {
            this.buffer = buffer;
        }

        /// <summary>Writes into data from its start; writing past its end throws.</summary>
        public static CodedOutputStream CreateInstance(byte[] data)
        {
            return new CodedOutputStream(data);
        }

        /// <summary>Throws unless the array was filled exactly.</summary>
        public void CheckNoSpaceLeft()
        {
            // Throws InvalidProtocolBufferException in this stub, where the protobuf port's
            // CheckNoSpaceLeft throws InvalidOperationException.
            if (position != buffer.Length)
                throw InvalidProtocolBufferException.ErrorMsg("Wrote " + position + " bytes into an array of " + buffer.Length + ".");
        }

        #region Fields (tag and value)
        public void WriteTag(int fieldNumber, WireFormat.WireType type)
        {
            WriteRawVarint32(WireFormat.MakeTag(fieldNumber, type));
        }

        public void WriteInt32(int fieldNumber, int value)
        {
            WriteTag(fieldNumber, WireFormat.WireType.Varint);
            // A negative int32 is sign-extended to 64 bits, so it always takes ten bytes.
            WriteRawVarint64((ulong)(long)value);
        }

        public void WriteInt64(int fieldNumber, long value)
        {
            WriteTag(fieldNumber, WireFormat.WireType.Varint);
            WriteRawVarint64((ulong)value);
        }

        public void WriteString(int fieldNumber, string value)
        {
            WriteTag(fieldNumber, WireFormat.WireType.LengthDelimited);
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            WriteRawVarint32((uint)bytes.Length);
            WriteRawBytes(bytes);
        }

        public void WriteBytes(int fieldNumber, ByteString value)
        {
            WriteTag(fieldNumber, WireFormat.WireType.LengthDelimited);
            WriteRawVarint32((uint)value.Length);
            Reserve(value.Length);
            value.CopyTo(buffer, position);
            position += value.Length;
        }
        #endregion

        #region Raw values
        /// <summary>Seven bits a byte, lowest first; the high bit says another byte follows.</summary>
        public void WriteRawVarint32(uint value)
        {
            WriteRawVarint64(value);
        }

        private void WriteRawVarint64(ulong value)
        {
            while (value > 0x7F)
            {
                WriteRawByte((byte)((value & 0x7F) | 0x80));
                value >>= 7;
            }
            WriteRawByte((byte)value);
        }

        private void WriteRawByte(byte value)
        {
            Reserve(1);
            buffer[position++] = value;
        }

        private void WriteRawBytes(byte[] bytes)
        {
            Reserve(bytes.Length);
            bytes.CopyTo(buffer, position);
            position += bytes.Length;
        }

        private void Reserve(int count)
        {
            // Running out of room throws InvalidProtocolBufferException in this stub; the protobuf
            // port throws its own OutOfSpaceException, an IOException, so a catch for one type
            // won't catch the other.
            if (buffer.Length - position < count)
                throw InvalidProtocolBufferException.ErrorMsg("The array of " + buffer.Length + " bytes is too small for what is written.");
        }
        #endregion

        #region Sizes
        public static int ComputeTagSize(int fieldNumber)
        {
            return ComputeRawVarint32Size(WireFormat.MakeTag(fieldNumber, 0));
        }

        public static int ComputeInt32Size(int fieldNumber, int value)
        {
            return ComputeTagSize(fieldNumber) + ComputeInt32SizeNoTag(value);
        }

        public static int ComputeInt32SizeNoTag(int value)
        {
            return value >= 0 ? ComputeRawVarint32Size((uint)value) : 10;
        }

        public static int ComputeInt64Size(int fieldNumber, long value)
        {
            return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((ulong)value);
        }

        public static int ComputeStringSize(int fieldNumber, string value)
        {
            return ComputeTagSize(fieldNumber) + ComputeStringSize(value);
        }

        /// <summary>The length prefix and the text, without a tag.</summary>
        public static int ComputeStringSize(string value)
        {
            int length = Encoding.UTF8.GetByteCount(value);
            return ComputeRawVarint32Size((uint)length) + length;
        }

        public static int ComputeBytesSize(int fieldNumber, ByteString value)
        {
            return ComputeTagSize(fieldNumber) + ComputeRawVarint32Size((uint)value.Length) + value.Length;
        }

        public static int ComputeRawVarint32Size(uint value)
        {
            return ComputeRawVarint64Size(value);
        }

        private static int ComputeRawVarint64Size(ulong value)
        {
            int size = 1;
            while (value > 0x7F)
            {
                value >>= 7;
                size++;
            }
            return size;
        }
        #endregion
    }
}
