/// <summary>
/// Ids of const table rows read as integers through MainToolkit.ConstInteger.
/// </summary>
public static class EConstIntegerIndexer
{
    public const int EConstIntegerIndexer_ANSWER_TIP = 9201;
}
