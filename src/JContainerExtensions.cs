using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// GetItem(i) as the table readers call it on a JSON list (Newtonsoft keeps its own GetItem
/// internal): the i-th child token.
/// </summary>
public static class JContainerExtensions
{
    public static JToken GetItem(this JContainer container, int index)
    {
        return ((IList<JToken>)container)[index];
    }
}
