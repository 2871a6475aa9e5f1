// Stand-in for the Google.ProtocolBuffers runtime (protobuf's older C# port): the wire types and tag layout.
namespace Google.ProtocolBuffers
{
    /// <summary>A tag is (field number &lt;&lt; 3) | wire type; the wire type says how the value is laid out.</summary>
    public static partial class WireFormat
    {
        public enum WireType : uint
        {
            Varint = 0,
            Fixed64 = 1,
            LengthDelimited = 2,
            StartGroup = 3,
            EndGroup = 4,
            Fixed32 = 5,
        }

        internal const int TagTypeBits = 3;

        internal static uint MakeTag(int fieldNumber, WireType type)
        {
            return (uint)(fieldNumber << TagTypeBits) | (uint)type;
        }

        internal static WireType GetTagWireType(uint tag)
        {
            return (WireType)(tag & 7);
        }

        internal static int GetTagFieldNumber(uint tag)
        {
            return (int)(tag >> TagTypeBits);
        }
    }
}
