/// <summary>
/// Fight types that the task counters tell apart; memory-plot fights count no kills.
/// </summary>
public enum FightType
{
    PlotType_Momery = 0x12001,
}
