/// <summary>
/// Settings of the game's state machine: the states GGameLogic.gameState takes, under the names
/// the ladder (SkyPath) sets and checks them.
/// </summary>
public static class FsmConfig
{
    public static class GameState
    {
        // A ladder fight is being prepared or fought; heroes that die stay dead for the ladder.
        public const GGameLogic.GameState LADDER_GAME_ONGOING = GGameLogic.GameState.LadderGameOngoing;
    }
}
