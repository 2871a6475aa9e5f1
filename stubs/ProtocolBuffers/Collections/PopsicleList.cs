// Stand-in for the Google.ProtocolBuffers runtime (protobuf's older C# port): the list behind a repeated field.
using System.Collections.Generic;

namespace Google.ProtocolBuffers.Collections
{
    /// <summary>The entries of one repeated field, in the order they were added or read.</summary>
    public partial class PopsicleList<T> : List<T>
    {
    }
}
