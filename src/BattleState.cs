/// <summary>
/// State of a battle scene (BattleSceneManager). Hits and hurt effects are dealt only from
/// InitBattleActor up to, not including, FightFeverTimer; the states past it end the battle.
/// </summary>
public enum BattleState
{
    Waiting,
    Spawn,
    FirstMove,
    FirstShow,
    WaitRuinsBegin,
    InitBattleActor,
    Moving,
    PreFight,
    Fighting,
    PostFight,
    Slash,
    FightFeverTimer,
    WinnerShow,
    Lose,
}
