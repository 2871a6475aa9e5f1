// Stand-in for the game's server: the guild battle. Its settings (the rows GuildBattleManager reads)
// hold a battle each day at 20:00 on the server's clock: the guilds sign up as their members open its
// map, vote for a city to attack, are matched two by two each round (a guild with no rival takes its
// city at once), and the rounds follow, each a broadcast, a fight, a vote and a destruction.
namespace GameServer
{
    using System.Collections.Generic;
    using com.elvitix.mo.message;
    using ElviTix.Sociaty;
    using ElviTix.TableUtility;

    public partial class Server
    {
        /// <summary>The client's socket link that the battle comes on (NetworkManager.ServerType.GuildBattle's socket type).</summary>
        private const int BattleLink = 4;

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
            { 2, 0, 0 }, { 7, 30, 0 }, { 8, 1, 0 }, { 9, 3, 0 }, { 10, 2, 0 }, { 11, 1, 0 }, { 12, 3, 0 }, { 13, 4, 0 }, { 15, 2, 0 }, { 26, 1, 0 },
        };

        /// <summary>The texts of the battle's phases that the map shows (its `Round` the round's number).</summary>
        private static readonly Dictionary<int, string> BattleTips = new Dictionary<int, string>
        {
            { 2, "Round `Round`: cities fall" }, { 7, "Round `Round`: fight" }, { 8, "Round `Round`: the rivals are told" },
            { 9, "Sign-up: vote for a city" }, { 10, "Round `Round`: vote for the next city" }, { 11, "Matching the guilds" },
        };

        /// <summary>The battle of the server's day: the guilds signed up, in order.</summary>
        private System.DateTime battleDay;
        private List<BattleGuild> battleGuilds = new List<BattleGuild>();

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
                row.Value3 = BattleTips.ContainsKey(row.Type) ? BattleTips[row.Type] : string.Empty;
                ret.AddFighttypes(row);
            }
            request.Reply(ret);
        }

        /// <summary>The battle's status at a moment and its round, as GuildBattleManager.OnProcess finds them.</summary>
        private static GangBattleStatus BattlePhase(System.DateTime now, out int round)
        {
            round = 0;
            System.DateTime start = now.Date.AddMilliseconds(BattleSettings[0, 1]);
            System.DateTime match = start.AddMinutes(BattleSetting(7)), first = match.AddMinutes(BattleSetting(11));
            int roundLength = BattleSetting(8) + BattleSetting(9) + BattleSetting(10) + BattleSetting(11);
            System.DateTime end = first.AddMinutes(roundLength * (BattleSetting(15) - 1) + BattleSetting(8) + BattleSetting(9));
            if (now < start)
            {
                return GangBattleStatus.wait;
            }
            if (now >= end)
            {
                return GangBattleStatus.stop;
            }
            if (now < match)
            {
                return GangBattleStatus.voteFirst;
            }
            if (now < first)
            {
                return GangBattleStatus.match;
            }
            round = (int)(now - first).TotalMinutes / roundLength;
            double minute = (now - first).TotalMinutes - round * roundLength;
            return minute < BattleSetting(8) ? GangBattleStatus.broadcast
                : minute < BattleSetting(8) + BattleSetting(9) ? GangBattleStatus.fight
                : minute < BattleSetting(8) + BattleSetting(9) + BattleSetting(10) ? GangBattleStatus.vote : GangBattleStatus.destroy;
        }

        /// <summary>The account's guild in today's battle (null if it did not sign up); a new day starts a new battle.</summary>
        private BattleGuild BattleGuildOf(Account account)
        {
            if (this.battleDay != Now.UtcDateTime.Date)
            {
                this.battleDay = Now.UtcDateTime.Date;
                this.battleGuilds.Clear();
            }
            return this.battleGuilds.Find(g => g.GangId == account.GangId && account.GangId != 0);
        }

        /// <summary>The account's guild signs up for today's battle (once); null for a player in no guild.</summary>
        public BattleGuild JoinBattle(Account account)
        {
            BattleGuild guild = this.BattleGuildOf(account);
            if (guild == null && account.GangId != 0)
            {
                guild = new BattleGuild { GangId = account.GangId };
                this.battleGuilds.Add(guild);
            }
            return guild;
        }

        /// <summary>The round that votes are now cast for: the first in the sign-up and the match, the next in a round's vote and destruction, none (-1) while a round is fought.</summary>
        private static int VoteRound(GangBattleStatus status, int round)
        {
            return status == GangBattleStatus.voteFirst || status == GangBattleStatus.match ? 0
                : status == GangBattleStatus.vote || status == GangBattleStatus.destroy ? round + 1 : -1;
        }

        /// <summary>
        /// A member opens the battle's map: in the sign-up the guild signs up; the reply tells the
        /// battle's state (12 none today yet, 17 over, 5862 the guild not in it), the guild's cities
        /// held, its votes for the coming round and the city its president voted for.
        /// </summary>
        [Handles(MessageID.CSGangBattleJoin)]
        private void GangBattleJoin(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            int round;
            GangBattleStatus status = BattlePhase(Now.UtcDateTime, out round);
            BattleGuild guild = status == GangBattleStatus.voteFirst ? this.JoinBattle(request.Account) : this.BattleGuildOf(request.Account);
            SCGangBattleJoin ret = Request.New<SCGangBattleJoin>(MessageID.SCGangBattleJoin);
            ret.Leadervoting = 0;
            ret.Status = status == GangBattleStatus.wait ? (int)GangBattleStatus.nobattle : status == GangBattleStatus.stop ? (int)GangBattleStatus.stop : guild == null ? 5862 : 0;
            if (guild != null)
            {
                foreach (int city in guild.Held)
                {
                    ret.AddHoldcity(city);
                }
                if (guild.VoteRound == VoteRound(status, round))
                {
                    foreach (KeyValuePair<int, int> vote in guild.Votes)
                    {
                        ret.AddVoteinfo(VoteInfo(vote.Key, vote.Value, guild.Attack));
                    }
                    ret.Isvote = guild.Voters.Contains(request.Account.Player.Pid) ? 1 : 0;
                    ret.Leadervoting = guild.Attack;
                }
            }
            request.Reply(ret);
        }

        private static GangBattleVoteInfo VoteInfo(int city, int count, int attack)
        {
            GangBattleVoteInfo info = new GangBattleVoteInfo();
            info.SetCityid(city);
            info.SetCount(count);
            info.iOurGangId = attack;
            return info;
        }

        /// <summary>
        /// A member's vote for a city to attack in the coming round, once a round: the president's
        /// vote makes it the guild's attack; the guild's other members online are told the count.
        /// </summary>
        [Handles(MessageID.CSGangBattleVote)]
        private void GangBattleVote(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            int city = request.Message<CSGangBattleVote>().CityId, round;
            GangBattleStatus status = BattlePhase(Now.UtcDateTime, out round);
            BattleGuild guild = this.BattleGuildOf(request.Account);
            SCGangBattleVote ret = Request.New<SCGangBattleVote>(MessageID.SCGangBattleVote);
            int voteRound = VoteRound(status, round);
            if (guild == null || voteRound < 0 || voteRound >= BattleSetting(15) || Tables.Get<GwCityList>(city) == null || guild.Held.Contains(city))
            {
                ret.Success = 1009;
                request.Reply(ret);
                return;
            }
            if (guild.VoteRound != voteRound)
            {
                guild.VoteRound = voteRound;
                guild.Votes.Clear();
                guild.Voters.Clear();
                guild.Attack = 0;
            }
            if (guild.Voters.Contains(request.Account.Player.Pid) || guild.Attack != 0)
            {
                ret.Success = 1007;
                request.Reply(ret);
                return;
            }
            guild.Voters.Add(request.Account.Player.Pid);
            guild.Votes[city] = (guild.Votes.ContainsKey(city) ? guild.Votes[city] : 0) + 1;
            if (request.Account.Currency((int)PlayerAttType.player_gang_title) == (int)GangTitle.PRESIDENT)
            {
                guild.Attack = city;
            }
            ret.Success = 0;
            ret.City = guild.Attack;
            ret.Voteinfo = VoteInfo(city, guild.Votes[city], guild.Attack);
            request.Reply(ret);
            foreach (Account mate in this.BattleMembers(guild))
            {
                if (mate != request.Account)
                {
                    this.Push(mate, BattleLink, VoteInfo(city, guild.Votes[city], guild.Attack));
                }
            }
        }

        private List<Account> BattleMembers(BattleGuild guild)
        {
            List<Account> members = new List<Account>();
            Gang gang;
            if (this.Accounts.Gangs.TryGetValue(guild.GangId, out gang))
            {
                foreach (int pid in gang.Members)
                {
                    members.Add(this.Accounts.ByPid(pid));
                }
            }
            return members;
        }

        /// <summary>
        /// The round's pairs, made once at its first asking: the guilds signed up, two by two in
        /// their order, each attacking the city its president voted for (else its most voted, else
        /// the first it does not hold); a guild left with no rival takes its city at once. A pair's
        /// hit points are their members' forces.
        /// </summary>
        private void MatchRound(int round)
        {
            if (this.battleGuilds.Exists(g => g.Round == round))
            {
                return;
            }
            BattleGuild waiting = null;
            foreach (BattleGuild guild in this.battleGuilds)
            {
                guild.Round = round;
                guild.Rival = null;
                guild.City = guild.VoteRound == round && guild.Attack != 0 ? guild.Attack : 0;
                if (guild.City == 0 && guild.VoteRound == round)
                {
                    foreach (KeyValuePair<int, int> vote in guild.Votes)
                    {
                        if (guild.City == 0 || vote.Value > guild.Votes[guild.City])
                        {
                            guild.City = vote.Key;
                        }
                    }
                }
                foreach (GwCityList row in Tables.All<GwCityList>().Values)
                {
                    if (guild.City == 0 && !guild.Held.Contains(row.cityid))
                    {
                        guild.City = row.cityid;
                    }
                }
                guild.Hp = 0;
                foreach (Account member in this.BattleMembers(guild))
                {
                    guild.Hp += Force(member);
                }
                guild.FullHp = guild.Hp;
                if (waiting == null)
                {
                    waiting = guild;
                }
                else
                {
                    waiting.Rival = guild;
                    guild.Rival = waiting;
                    waiting = null;
                }
            }
            if (waiting != null)
            {
                waiting.Held.Add(waiting.City);
            }
        }

        /// <summary>
        /// The round's rival as the map asks at its broadcast: 0 a rival (its name, its members and
        /// their forces, both sides' hit points), 1 none (the city taken at once), 2 the guild not in
        /// the battle.
        /// </summary>
        [Handles(MessageID.CSGangBattleMatch)]
        private void GangBattleMatch(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            int round;
            GangBattleStatus status = BattlePhase(Now.UtcDateTime, out round);
            BattleGuild guild = this.BattleGuildOf(request.Account);
            SCGangBattleMatch ret = Request.New<SCGangBattleMatch>(MessageID.SCGangBattleMatch);
            if (guild == null || status == GangBattleStatus.wait || status == GangBattleStatus.voteFirst || status == GangBattleStatus.match || status == GangBattleStatus.stop)
            {
                ret.Error = 2;
                ret.Nomatch = 0;
                ret.Countdown = 0;
                request.Reply(ret);
                return;
            }
            this.MatchRound(round);
            ret.Id = guild.City;
            ret.Error = guild.Rival == null ? 1 : 0;
            ret.Nomatch = guild.Rival == null ? 1 : 0;
            ret.Countdown = 0;
            if (guild.Rival != null)
            {
                Gang rival = this.Accounts.Gangs[guild.Rival.GangId];
                ret.Name = rival.Name;
                foreach (Account member in this.BattleMembers(guild.Rival))
                {
                    GangBattleMatchNumberInfo number = new GangBattleMatchNumberInfo();
                    number.ID = member.Player.Pid;
                    number.name = member.Player.NickName;
                    number.fight = (int)Force(member);
                    number.hit = guild.Rival.Fighter(member.Player.Pid).Kills;
                    number.AVATAR = (int)member.Currency((int)PlayerAttType.player_icon);
                    ret.AddNumber(number);
                }
                ret.Myhp = (int)guild.FullHp;
                ret.Enemyhp = (int)guild.Rival.FullHp;
            }
            request.Reply(ret);
        }

        /// <summary>A guild with no rival this round: the streaks of a fight not fought.</summary>
        [Handles(MessageID.CSGetNoMatchInfo)]
        private void GetNoMatchInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetNoMatchInfo ret = Request.New<SCGetNoMatchInfo>(MessageID.SCGetNoMatchInfo);
            ret.iLeftWinTimes = 0;
            ret.iRightWinTimes = 0;
            ret.iTopWinTimes = 0;
            request.Reply(ret);
        }

        /// <summary>The member's part in the battle: force, fights left this round, kills and contribution, its rank in the guild, the guild's contribution and points.</summary>
        [Handles(MessageID.CSGangBattleInfo)]
        private void GangBattleInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            BattleGuild guild = this.BattleGuildOf(request.Account);
            SCGangBattleInfo ret = Request.New<SCGangBattleInfo>(MessageID.SCGangBattleInfo);
            BattleFighter me = guild == null ? new BattleFighter() : guild.Fighter(request.Account.Player.Pid);
            ret.Fight = (int)Force(request.Account);
            int round;
            BattlePhase(Now.UtcDateTime, out round);
            ret.Canhit = BattleSetting(13) - (me.Round == round ? me.Fights : 0);
            ret.iBattleNum = ret.Canhit;
            ret.Hitted = me.Kills;
            ret.Contribution = me.Contribution;
            ret.Rank = 1;
            ret.GangContri = 0;
            if (guild != null)
            {
                foreach (BattleFighter fighter in guild.AllFighters.Values)
                {
                    ret.Rank += fighter.Contribution > me.Contribution ? 1 : 0;
                    ret.GangContri += fighter.Contribution;
                }
                ret.GangScore = guild.Points;
            }
            request.Reply(ret);
        }

        /// <summary>The verses the map shows before a round's destruction.</summary>
        [Handles(MessageID.CSGangBattleDestroyBefore)]
        private void GangBattleDestroyBefore(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGangBattleDestroyBefore ret = Request.New<SCGangBattleDestroyBefore>(MessageID.SCGangBattleDestroyBefore);
            ret.sPoem = "The banners rise over the walls。The cities wait for their lords。";
            ret.AREAID = 0;
            request.Reply(ret);
        }

        /// <summary>A round's destruction: no city is destroyed here.</summary>
        [Handles(MessageID.CSGangBattleDestroy)]
        private void GangBattleDestroy(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGangBattleDestroy ret = Request.New<SCGangBattleDestroy>(MessageID.SCGangBattleDestroy);
            ret.iDestroyGangId = 0;
            ret.AREAID = 0;
            request.Reply(ret);
        }
    }

    /// <summary>A guild's part in a day's battle.</summary>
    public class BattleGuild
    {
        public int GangId;
        /// <summary>The round its votes are for, the votes (city: count), who voted and the city its president chose.</summary>
        public int VoteRound;
        public Dictionary<int, int> Votes = new Dictionary<int, int>();
        public List<int> Voters = new List<int>();
        public int Attack;
        /// <summary>The cities taken.</summary>
        public List<int> Held = new List<int>();
        /// <summary>The round last matched, its rival (null none), the city fought for, the hit points at its start and now.</summary>
        public int Round = -1;
        public BattleGuild Rival;
        public int City;
        public long FullHp;
        public long Hp;
        public int Points;
        /// <summary>The members' fights (in the round of their last), kills and contribution.</summary>
        public Dictionary<int, BattleFighter> AllFighters = new Dictionary<int, BattleFighter>();

        public BattleFighter Fighter(int pid)
        {
            if (!this.AllFighters.ContainsKey(pid))
            {
                this.AllFighters[pid] = new BattleFighter();
            }
            return this.AllFighters[pid];
        }
    }

    public class BattleFighter
    {
        public int Round;
        public int Fights;
        public int Kills;
        public int Contribution;
    }
}
