// Stand-in for the game's server: the guild battle. Its settings (the rows GuildBattleManager reads)
// hold a battle each day at 20:00 on the server's clock: the guilds sign up, are matched, and the
// rounds follow, each a broadcast, a fight, a vote and a destruction.
namespace GameServer
{
    using System.Collections.Generic;
    using com.elvitix.mo.message;

    public partial class Server
    {
        /// <summary>
        /// The battle's settings as GuildBattleManager.onGetTable reads them, a row a show type,
        /// its value and its second value: type 3 a battle day (its start in ms after midnight, its
        /// weekday), then the minutes of sign-up (7), broadcast (8), fight (9), vote (10), match and
        /// destruction (11, and 26 for the battle's end), the votes a guild may cast (12), the fights
        /// a member has a round (13) and the rounds (15).
        /// </summary>
        private static readonly int[,] BattleSettings =
        {
            { 3, 72000000, 0 }, { 3, 72000000, 1 }, { 3, 72000000, 2 }, { 3, 72000000, 3 }, { 3, 72000000, 4 }, { 3, 72000000, 5 }, { 3, 72000000, 6 },
            { 7, 30, 0 }, { 8, 10, 0 }, { 9, 8, 0 }, { 10, 5, 0 }, { 11, 12, 0 }, { 12, 3, 0 }, { 13, 4, 0 }, { 15, 3, 0 }, { 26, 12, 0 },
        };

        private static int BattleSetting(int type)
        {
            for (int i = 0; i < BattleSettings.GetLength(0); i++)
            {
                if (BattleSettings[i, 0] == type)
                {
                    return BattleSettings[i, 1];
                }
            }
            return 0;
        }

        [Handles(MessageID.CSGangBattleTable)]
        private void GangBattleTable(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGangBattleTable ret = Request.New<SCGangBattleTable>(MessageID.SCGangBattleTable);
            for (int i = 0; i < BattleSettings.GetLength(0); i++)
            {
                GangBattleFightType row = Request.New<GangBattleFightType>(MessageID.GangBattleFightType);
                row.Id = i + 1;
                row.Type = BattleSettings[i, 0];
                row.Value1 = BattleSettings[i, 1];
                row.Value2 = BattleSettings[i, 2];
                row.Value3 = string.Empty;
                ret.AddFighttypes(row);
            }
            request.Reply(ret);
        }
    }
}
