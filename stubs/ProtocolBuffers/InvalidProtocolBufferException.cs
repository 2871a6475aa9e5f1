// Stand-in for the Google.ProtocolBuffers runtime (protobuf's older C# port): the error of malformed input.
using System.IO;

namespace Google.ProtocolBuffers
{
    /// <summary>Thrown when bytes can't be read as a message, or a message can't be written.</summary>
    public partial class InvalidProtocolBufferException : IOException
    {
        internal InvalidProtocolBufferException(string message) : base(message) { }

        public static InvalidProtocolBufferException ErrorMsg(string message)
        {
            return new InvalidProtocolBufferException(message);
        }

        internal static InvalidProtocolBufferException TruncatedMessage()
        {
            return new InvalidProtocolBufferException("The input ended in the middle of a field, or a length is larger than what is left.");
        }
    }
}
