namespace Newtonsoft.Json.Bson
{
    /// <summary>
    /// The stored state of the scalar tokens declared in StubChecker.cs.
    /// </summary>
    internal partial class BsonValue
    {
        private readonly object _value;
        private readonly BsonType _type;
    }

    internal partial class BsonString
    {
        private int _byteCount;
        private bool _includeLength;
    }
}
