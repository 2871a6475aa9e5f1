// Stand-in for the Google.ProtocolBuffers runtime (protobuf's older C# port): list helpers.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Google.ProtocolBuffers.Collections
{
    public static partial class Lists
    {
        /// <summary>A view of list that can't change it; it follows later changes to list.</summary>
        public static IList<T> AsReadOnly<T>(IList<T> list)
        {
            return new ReadOnlyCollection<T>(list);
        }
    }
}
