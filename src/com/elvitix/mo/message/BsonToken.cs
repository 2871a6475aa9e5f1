namespace Newtonsoft.Json.Bson
{
    /// <summary>
    /// One token of a BSON document; Type is the BSON type tag it is written with.
    /// </summary>
    internal abstract class BsonToken
    {
        public abstract BsonType Type { get; }
    }
}
