// Stand-in for the Google.ProtocolBuffers runtime (protobuf's older C# port): what a message offers the reader.
namespace Google.ProtocolBuffers
{
    /// <summary>
    /// A message whose fields can be read from a stream. MergeFrom reads tags until the stream gives
    /// tag 0 (its end, or the end of a nested message) and fills dummy in place.
    /// </summary>
    public partial interface IMessage<TMessage>
    {
        TMessage MergeFrom(CodedInputStream input, TMessage dummy);
    }
}
