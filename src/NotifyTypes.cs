/// <summary>
/// Notification ids that data modules pass to IData.notify under a shared name.
/// </summary>
public static class NotifyTypes
{
    /// <summary>The slash evaluation score changed (ComboData).</summary>
    public const int EvaluatScoreChange = ComboData.SLASH_UPDATED;
}
