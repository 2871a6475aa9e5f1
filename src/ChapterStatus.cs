/// <summary>
/// A copy's status as FightFBWindow compares it: unlocked, or cleared with at least one star
/// (the values of FBData.FBState).
/// </summary>
public enum ChapterStatus
{
    ChapterLock = 0,
    ChapterUnlock = 1,
    ChapterClear = 3,
}
