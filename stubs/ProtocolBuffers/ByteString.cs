// Stand-in for the Google.ProtocolBuffers runtime (protobuf's older C# port): an unchangeable run of bytes.
using System;
using System.Text;

namespace Google.ProtocolBuffers
{
    public sealed partial class ByteString
    {
        private static readonly ByteString empty = new ByteString(new byte[0]);
        private readonly byte[] bytes;

        private ByteString(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public static ByteString Empty { get { return empty; } }

        public int Length { get { return bytes.Length; } }

        public byte this[int index] { get { return bytes[index]; } }

        public static ByteString CopyFrom(byte[] data)
        {
            return new ByteString((byte[])data.Clone());
        }

        public static ByteString CopyFromUtf8(string text)
        {
            return new ByteString(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>Takes the array without copying; only the runtime calls it, on arrays no one else holds.</summary>
        internal static ByteString Attach(byte[] data)
        {
            return new ByteString(data);
        }

        public byte[] ToByteArray()
        {
            return (byte[])bytes.Clone();
        }

        public string ToStringUtf8()
        {
            return Encoding.UTF8.GetString(bytes);
        }

        internal void CopyTo(byte[] target, int offset)
        {
            Buffer.BlockCopy(bytes, 0, target, offset, bytes.Length);
        }
    }
}
