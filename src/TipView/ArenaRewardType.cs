/// <summary>
/// The arena rewards whose records CSGetRewardRecord asks for.
/// </summary>
public enum ArenaRewardType
{
    Arena_Reward_None,
    Arena_Reward_Weekly,
    Arena_Reward_Winning_Streak,
    Arena_Reward_Personal_Task,
}
