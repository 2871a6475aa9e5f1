namespace Newtonsoft.Json.Bson
{
    /// <summary>
    /// BSON element type tags, as the byte that precedes each element.
    /// </summary>
    internal enum BsonType : sbyte
    {
        String = 2,
    }
}
