// Stand-in for the game's server: the guild battle. Its settings (the rows GuildBattleManager reads)
// hold a battle each day at 20:00 on the server's clock: the guilds sign up as their members open its
// map, vote for a city to attack, are matched two by two each round (a guild with no rival takes its
// city at once), and the rounds follow, each a broadcast, a fight, a vote and a destruction; the cities
// taken give their guilds battle points (the guilds' charts) and, at the battle's end, a reward by mail;
// the city of each place by points has its shop, which sells to its owner's members only.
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

        /// <summary>A buy refused in a guild battle city's shop to a player not of its owner (MsgConfig 5863).</summary>
        public const int NotTheCitysOwner = 5863;

        /// <summary>
        /// The battle's settings as GuildBattleManager.onGetTable reads them, a row a show type,
        /// its value and its second value: type 3 a battle day (its start in ms after midnight, its
        /// weekday), then the minutes of sign-up (7), broadcast (8), fight (9), vote (10), match and
        /// destruction (11, and 26 for the battle's end), the votes a guild may cast (12), the fights
        /// a member has a round (13), the rounds (15) and a squad's columns by force (23: thresholds;columns).
        /// </summary>
        private static readonly int[,] BattleSettings =
        {
            { 3, 72000000, 0 }, { 3, 72000000, 1 }, { 3, 72000000, 2 }, { 3, 72000000, 3 }, { 3, 72000000, 4 }, { 3, 72000000, 5 }, { 3, 72000000, 6 },
            { 2, 0, 0 }, { 7, 30, 0 }, { 8, 1, 0 }, { 9, 3, 0 }, { 10, 2, 0 }, { 11, 1, 0 }, { 12, 3, 0 }, { 13, 4, 0 }, { 15, 2, 0 }, { 23, 0, 0 }, { 26, 1, 0 },
        };

        /// <summary>The texts of the battle's phases that the map shows (its `Round` the round's number).</summary>
        private static readonly Dictionary<int, string> BattleTips = new Dictionary<int, string>
        {
            { 2, "Round `Round`: cities fall" }, { 7, "Round `Round`: fight" }, { 8, "Round `Round`: the rivals are told" },
            { 9, "Sign-up: vote for a city" }, { 10, "Round `Round`: vote for the next city" }, { 11, "Matching the guilds" },
            { 23, "0;1" },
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

        /// <summary>The battle points each guild won (its cities' scores), over all battles.</summary>
        private Dictionary<int, int> battlePoints = new Dictionary<int, int>();
        private bool battleRewarded;

        /// <summary>
        /// Today's battle's guilds: a new day starts a new battle; a round whose fight is over on the
        /// server's clock is settled (matched first if no member asked), whether or not a member
        /// asks; once the battle is over, each member of a guild holding cities is sent its reward
        /// by mail, once (1000 coins a city). The server's clock asks each second once a guild signs up.
        /// </summary>
        private List<BattleGuild> TodaysBattle()
        {
            if (this.battleDay != Now.UtcDateTime.Date)
            {
                this.battleDay = Now.UtcDateTime.Date;
                this.battleGuilds.Clear();
                this.battleRewarded = false;
            }
            int round;
            GangBattleStatus status = BattlePhase(Now.UtcDateTime, out round);
            if (status == GangBattleStatus.vote || status == GangBattleStatus.destroy || status == GangBattleStatus.stop)
            {
                this.MatchRound(status == GangBattleStatus.stop ? BattleSetting(15) - 1 : round);
                foreach (BattleGuild guild in this.battleGuilds.FindAll(g => g.Rival != null))
                {
                    this.SettleFight(guild);
                }
            }
            if (!this.battleRewarded && status == GangBattleStatus.stop)
            {
                this.battleRewarded = true;
                foreach (BattleGuild guild in this.battleGuilds.FindAll(g => g.Held.Count > 0))
                {
                    foreach (Account member in this.BattleMembers(guild))
                    {
                        this.SendMail(member, "The guild battle is over: your guild holds " + guild.Held.Count + " cities", new Dictionary<int, int> { { 1002, 1000 * guild.Held.Count } });
                    }
                }
            }
            return this.battleGuilds;
        }

        /// <summary>A guild takes the city it fought for (or that no rival contested) and the city's points (GwRandomGroup score).</summary>
        private void TakeCity(BattleGuild guild)
        {
            guild.Held.Add(guild.City);
            GwCityList city = Tables.Get<GwCityList>(guild.City);
            GwRandomGroup kind = city == null ? null : Tables.Get<GwRandomGroup>(city.mapId);
            int points = kind == null ? 0 : kind.score;
            guild.Points += points;
            this.battlePoints[guild.GangId] = (this.battlePoints.ContainsKey(guild.GangId) ? this.battlePoints[guild.GangId] : 0) + points;
        }

        /// <summary>The account's guild in today's battle (null if it did not sign up).</summary>
        private BattleGuild BattleGuildOf(Account account)
        {
            return this.TodaysBattle().Find(g => g.GangId == account.GangId && account.GangId != 0);
        }

        /// <summary>The account's guild signs up for today's battle (once); null for a player in no guild.</summary>
        public BattleGuild JoinBattle(Account account)
        {
            BattleGuild guild = this.BattleGuildOf(account);
            if (guild == null && account.GangId != 0)
            {
                guild = new BattleGuild { GangId = account.GangId };
                this.battleGuilds.Add(guild);
                this.StartClock();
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
        /// held, its votes for the coming round and the city its president voted for (none while a
        /// round is fought: the match tells the city fought for).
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
            // pushed on its own to the members: its message id is what their clients read it by
            GangBattleVoteInfo info = Request.New<GangBattleVoteInfo>(MessageID.GangBattleVoteInfo);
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
            request.Reply(this.BattleVote(request.Account, request.Message<CSGangBattleVote>().CityId));
        }

        /// <summary>The account's vote (a client's, or one of the server's own players'), answered as CSGangBattleVote is.</summary>
        public SCGangBattleVote BattleVote(Account account, int city)
        {
            int round;
            GangBattleStatus status = BattlePhase(Now.UtcDateTime, out round);
            BattleGuild guild = this.BattleGuildOf(account);
            SCGangBattleVote ret = Request.New<SCGangBattleVote>(MessageID.SCGangBattleVote);
            int voteRound = VoteRound(status, round);
            if (guild == null || voteRound < 0 || voteRound >= BattleSetting(15) || Tables.Get<GwCityList>(city) == null || guild.Held.Contains(city))
            {
                ret.Success = 1009;
                return ret;
            }
            if (guild.VoteRound != voteRound)
            {
                guild.VoteRound = voteRound;
                guild.Votes.Clear();
                guild.Voters.Clear();
                guild.Attack = 0;
            }
            if (guild.Voters.Contains(account.Player.Pid) || guild.Attack != 0)
            {
                ret.Success = 1007;
                return ret;
            }
            guild.Voters.Add(account.Player.Pid);
            guild.Votes[city] = (guild.Votes.ContainsKey(city) ? guild.Votes[city] : 0) + 1;
            if (account.Currency((int)PlayerAttType.player_gang_title) == (int)GangTitle.PRESIDENT)
            {
                guild.Attack = city;
            }
            ret.Success = 0;
            ret.City = guild.Attack;
            ret.Voteinfo = VoteInfo(city, guild.Votes[city], guild.Attack);
            foreach (Account mate in this.BattleMembers(guild))
            {
                if (mate != account)
                {
                    this.Push(mate, BattleLink, VoteInfo(city, guild.Votes[city], guild.Attack));
                }
            }
            return ret;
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
                guild.Winner = null;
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
                this.TakeCity(waiting);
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
            int round;
            BattlePhase(Now.UtcDateTime, out round);
            BattleFighter me = guild == null ? new BattleFighter() : guild.Fighter(request.Account.Player.Pid, round);
            ret.Fight = (int)Force(request.Account);
            ret.Canhit = BattleSetting(13) - me.Fights;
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

        /// <summary>The guild's fight this round: its rival and both sides' hit points now (the fight window opens on it).</summary>
        [Handles(MessageID.CSGangBattleStartFight)]
        private void GangBattleStartFight(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            int round;
            BattlePhase(Now.UtcDateTime, out round);
            BattleGuild guild = this.BattleGuildOf(request.Account);
            SCGangBattleStartFight ret = Request.New<SCGangBattleStartFight>(MessageID.SCGangBattleStartFight);
            this.MatchRound(round);
            ret.Myhp = guild == null ? 0 : (int)guild.Hp;
            ret.Enemyhp = guild == null || guild.Rival == null ? 0 : (int)guild.Rival.Hp;
            ret.Countdown = 0;
            ret.Damage = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// A member's fight: the rival's members still standing, weakest first, as many as the
        /// fight window lines up (one); refused when the member's fights of the round are spent or
        /// the round's fight is over.
        /// </summary>
        [Handles(MessageID.CSGangBattleFight)]
        private void GangBattleFight(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            int round;
            GangBattleStatus status = BattlePhase(Now.UtcDateTime, out round);
            BattleGuild guild = this.BattleGuildOf(request.Account);
            SCGangBattleFight ret = Request.New<SCGangBattleFight>(MessageID.SCGangBattleFight);
            BattleFighter me = guild == null ? null : guild.Fighter(request.Account.Player.Pid, round);
            if (guild == null || guild.Rival == null || status != GangBattleStatus.fight || guild.Winner != null || me.Fights >= BattleSetting(13))
            {
                ret.RETCODE = guild == null || guild.Rival == null ? (int)ERROR.NOT_JOIN : status != GangBattleStatus.fight || guild.Winner != null ? (int)ERROR.FIGHT_END : (int)ERROR.FIGHT_UPD;
                request.Reply(ret);
                return;
            }
            List<Account> enemies = this.BattleMembers(guild.Rival);
            enemies.Sort((x, y) => Force(x).CompareTo(Force(y)));
            me.Facing.Clear();
            foreach (Account enemy in enemies)
            {
                if (me.Facing.Count < 1)
                {
                    me.Facing.Add(enemy);
                    ret.AddEnemy(enemy.Player.Pid);
                }
            }
            ret.RETCODE = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// A member's fight played out by force, as the client plays it: each rival's member in
        /// turn falls to a greater force, which loses the fallen one's; the fallen ones' forces are
        /// the damage to the rival's hit points and the member's contribution. A rival brought to 0
        /// loses the round at once. The member's part is told before the reply.
        /// </summary>
        [Handles(MessageID.CSGangBattleFightEnd)]
        private void GangBattleFightEnd(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            int round;
            BattlePhase(Now.UtcDateTime, out round);
            BattleGuild guild = this.BattleGuildOf(request.Account);
            SCGangBattleFightEnd ret = Request.New<SCGangBattleFightEnd>(MessageID.SCGangBattleFightEnd);
            BattleFighter me = guild == null ? null : guild.Fighter(request.Account.Player.Pid, round);
            if (me == null || me.Facing.Count == 0 || guild.Rival == null)
            {
                ret.Success = (int)ERROR.NOT_JOIN;
                ret.Contribution = 0;
                ret.Hittotal = 0;
                ret.Hp = 0;
                ret.GangContri = 0;
                ret.MyHp = 0;
                request.Reply(ret);
                return;
            }
            long force = Force(request.Account), damage = 0;
            int kills = 0;
            foreach (Account enemy in me.Facing)
            {
                if (force <= Force(enemy))
                {
                    break;
                }
                force -= Force(enemy);
                damage += Force(enemy);
                kills++;
                guild.Rival.Fighter(enemy.Player.Pid, round).Fallen++;
            }
            me.Facing.Clear();
            me.Fights++;
            me.Kills += kills;
            me.Contribution += (int)damage;
            guild.Rival.Hp = System.Math.Max(0, guild.Rival.Hp - damage);
            if (guild.Rival.Hp == 0)
            {
                this.EndFight(guild, guild.Rival);
            }
            this.GangBattleInfo(request);
            ret.Success = 0;
            ret.Contribution = me.Contribution;
            ret.Hittotal = me.Kills;
            ret.Hp = guild.Rival.Hp;
            ret.MyHp = guild.Hp;
            ret.GangContri = 0;
            foreach (BattleFighter fighter in guild.AllFighters.Values)
            {
                ret.GangContri += fighter.Contribution;
            }
            ret.iWinTimes = kills;
            ret.iTopContribute = me.Contribution;
            request.Reply(ret);
        }

        /// <summary>
        /// The round's fight ends (its time is up, the client asks, unless the server's clock
        /// settled it first). The answer is 1 won, 2 lost.
        /// </summary>
        [Handles(MessageID.CSGangBattleFightOver)]
        private void GangBattleFightOver(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            BattleGuild guild = this.BattleGuildOf(request.Account);
            SCGangBattleFightOver ret = Request.New<SCGangBattleFightOver>(MessageID.SCGangBattleFightOver);
            if (guild == null || guild.Rival == null)
            {
                ret.Result = 0;
                request.Reply(ret);
                return;
            }
            this.SettleFight(guild);
            ret.Result = guild.Winner == guild ? 1 : 2;
            ret.GangScore = guild.Points;
            request.Reply(ret);
        }

        /// <summary>A round's fight not yet won ends: the side with more hit points left wins, the rival keeping the city when they are even.</summary>
        private void SettleFight(BattleGuild guild)
        {
            if (guild.Winner == null)
            {
                if (guild.Hp > guild.Rival.Hp)
                {
                    this.EndFight(guild, guild.Rival);
                }
                else
                {
                    this.EndFight(guild.Rival, guild);
                }
            }
        }

        /// <summary>The round's fight is won: the winner takes the city it fought for; both sides' members online are told.</summary>
        private void EndFight(BattleGuild winner, BattleGuild loser)
        {
            winner.Winner = loser.Winner = winner;
            this.TakeCity(winner);
            foreach (BattleGuild side in new BattleGuild[] { winner, loser })
            {
                foreach (Account member in this.BattleMembers(side))
                {
                    SCGangBattleFightOver over = Request.New<SCGangBattleFightOver>(MessageID.SCGangBattleFightOver);
                    over.Result = side == winner ? 1 : 2;
                    over.GangScore = side.Points;
                    this.Push(member, BattleLink, over);
                }
            }
        }

        /// <summary>
        /// The kill charts of the fight window: the guild's own members (0) or the rival's (1) by
        /// kills this battle, each with its name, level and kills.
        /// </summary>
        [Handles(MessageID.CSGetkillNum)]
        private void GetKillNum(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            int type = request.Message<CSGetkillNum>().Type;
            BattleGuild guild = this.BattleGuildOf(request.Account);
            BattleGuild side = guild == null ? null : type == (int)BattleType.otherGang ? guild.Rival : guild;
            SCGetkillNum ret = Request.New<SCGetkillNum>(MessageID.SCGetkillNum);
            ret.SetRetCode(0);
            ret.SetType(type);
            List<Account> members = side == null ? new List<Account>() : this.BattleMembers(side);
            members.Sort((x, y) => side.Fighter(y.Player.Pid).Kills.CompareTo(side.Fighter(x.Player.Pid).Kills));
            foreach (Account member in members)
            {
                killInfo info = new killInfo();
                info.Name = member.Player.NickName;
                info.KillNum = side.Fighter(member.Player.Pid).Kills;
                info.type = ret.InfoCount + 1;
                info.lv = member.Player.Level;
                info.description = member.Player.NickName;
                info.wealth = info.KillNum;
                ret.AddInfo(info);
            }
            request.Reply(ret);
        }

        /// <summary>
        /// The battle's charts (CSNGetRank): the guilds by the battle points they won
        /// (gang_rank_point), the players by their contribution in today's battle
        /// (person_rank_contribution); the asker's own place as myself.
        /// </summary>
        private List<RankNode> BattleRankNodes(int rankType, Account asker, out RankNode myself)
        {
            myself = null;
            List<RankNode> nodes = new List<RankNode>();
            List<BattleGuild> guilds = this.TodaysBattle();
            if (rankType == (int)RankMethod.gang_rank_point)
            {
                foreach (int id in this.BattleRanking())
                {
                    Gang gang = this.Accounts.Gangs[id];
                    BattleGuild today = guilds.Find(g => g.GangId == id);
                    Account leader = this.Accounts.ByPid(gang.Members[0]);
                    RankNode node = BattleRankNode(nodes.Count + 1, gang.Id, gang.Name, this.battlePoints[id]);
                    Newtonsoft.Json.Linq.JObject shown = new Newtonsoft.Json.Linq.JObject();
                    shown["sociatyID"] = gang.Id;
                    shown["gangName"] = gang.Name;
                    shown["level"] = gang.Level;
                    shown["joinGuildNum"] = gang.Members.Count;
                    shown["guildMasterName"] = leader == null ? string.Empty : leader.Player.NickName;
                    shown["winCount"] = today == null ? 0 : today.Held.Count;
                    node.customer = shown.ToString(Newtonsoft.Json.Formatting.None);
                    nodes.Add(node);
                    if (id == asker.GangId)
                    {
                        myself = node;
                    }
                }
            }
            else
            {
                List<KeyValuePair<Account, BattleFighter>> fighters = new List<KeyValuePair<Account, BattleFighter>>();
                foreach (BattleGuild guild in guilds)
                {
                    foreach (KeyValuePair<int, BattleFighter> fighter in guild.AllFighters)
                    {
                        if (fighter.Value.Contribution > 0)
                        {
                            fighters.Add(new KeyValuePair<Account, BattleFighter>(this.Accounts.ByPid(fighter.Key), fighter.Value));
                        }
                    }
                }
                fighters.Sort((a, b) => b.Value.Contribution.CompareTo(a.Value.Contribution));
                foreach (KeyValuePair<Account, BattleFighter> fighter in fighters)
                {
                    Gang gang = this.GangOf(fighter.Key);
                    RankNode node = BattleRankNode(nodes.Count + 1, fighter.Key.Player.Pid, fighter.Key.Player.NickName, fighter.Value.Contribution);
                    Newtonsoft.Json.Linq.JObject shown = new Newtonsoft.Json.Linq.JObject();
                    shown["level"] = fighter.Key.Player.Level;
                    shown["gangName"] = gang == null ? string.Empty : gang.Name;
                    shown["classLevelName"] = gang == null ? string.Empty : gang.Name;
                    shown["winCount"] = fighter.Value.Kills;
                    node.customer = shown.ToString(Newtonsoft.Json.Formatting.None);
                    nodes.Add(node);
                    if (fighter.Key == asker)
                    {
                        myself = node;
                    }
                }
            }
            return nodes;
        }

        /// <summary>The guilds (still standing) by the battle points they won, the most first.</summary>
        private List<int> BattleRanking()
        {
            List<int> ranked = new List<int>(this.battlePoints.Keys);
            ranked.RemoveAll(id => !this.Accounts.Gangs.ContainsKey(id));
            ranked.Sort((a, b) => this.battlePoints[b] != this.battlePoints[a] ? this.battlePoints[b].CompareTo(this.battlePoints[a]) : a.CompareTo(b));
            return ranked;
        }

        /// <summary>
        /// Whether the account may buy in a store: a city's shop (stores 21-27, the city of each
        /// place by battle points, GuideWarTownWindow's store 20 + its place) sells only to the
        /// members of the guild at that place; every other store, the common one (28) among them, to all.
        /// </summary>
        private bool BuysInStore(Account account, int store)
        {
            if (store < (int)StoreType.gw_sale_1 || store >= (int)StoreType.gw_sale_8)
            {
                return true;
            }
            List<int> ranked = this.BattleRanking();
            int place = store - (int)StoreType.gw_sale_1;
            return account.GangId != 0 && place < ranked.Count && ranked[place] == account.GangId;
        }

        private static RankNode BattleRankNode(int rank, int id, string name, int score)
        {
            RankNode node = Request.New<RankNode>(MessageID.RankNode);
            node.SetRank(rank);
            node.SetPid(id);
            node.SetPname(name ?? string.Empty);
            node.SetWinningNum(score);
            return node;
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

        /// <summary>The winner of the round's fight, once it is over.</summary>
        public BattleGuild Winner;

        /// <summary>A member's part, its fights counted in the given round (a new round gives them back).</summary>
        public BattleFighter Fighter(int pid, int round = -1)
        {
            if (!this.AllFighters.ContainsKey(pid))
            {
                this.AllFighters[pid] = new BattleFighter();
            }
            BattleFighter fighter = this.AllFighters[pid];
            if (round >= 0 && fighter.Round != round)
            {
                fighter.Round = round;
                fighter.Fights = 0;
                fighter.Facing.Clear();
            }
            return fighter;
        }
    }

    public class BattleFighter
    {
        public int Round = -1;
        public int Fights;
        /// <summary>The rival's members the member's fight lines up, and how often this one fell.</summary>
        public List<Account> Facing = new List<Account>();
        public int Fallen;
        public int Kills;
        public int Contribution;
    }
}
