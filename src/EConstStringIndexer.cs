/// <summary>
/// Ids of const table rows read as text through MainToolkit.ConstString.
/// </summary>
public static class EConstStringIndexer
{
    public const int EConstStringIndexer_HTTOWER_REWARD_POOL = 9301;
    public const int EConstStringIndexer_FundationActData = 9302;
}
