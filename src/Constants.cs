/// <summary>
/// Shared numeric kinds. PainkillNotify is both the nest state a server packet carries
/// (SCNestStateChanged.nestState, negative for a lost nest) and the kind PainkillManager hands its
/// listeners.
/// </summary>
public class Constants
{
    public enum PainkillNotify
    {
        NestNegativeReward = -1,
        None = 0,
        NestReward = 1,
        FeteState = 2,
        ResetValue = 3,
    }
}
