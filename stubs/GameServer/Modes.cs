// Stand-in for the game's server: the game modes. Sweeping a copy won with three stars, the tower
// (its floors are TableTower rows: a floor with a copy is cleared by winning that copy, a treasure
// floor by taking its reward), the rank lists, the gods wars ranking (a challenge is won by
// the stronger lineup, and a win over a higher ranked player takes that player's place), the
// arena's race, rewards and records, the dispatch missions (one a DispatchTaskType row; heroes
// sent are away for the mission's time), the heroes' star maps (a star lit after the last
// one, for its TableStarMap gold), the guild's ruins (an hour's ruins opened by a bought ticket:
// its opener and who joined) and coop boxes (the guild mates' helps a box held has had; an
// invitation to a client's player comes by mail).
namespace GameServer
{
    using System.Collections.Generic;
    using com.elvitix.mo.message;
    using ElviTix.TableUtility;

    public partial class Server
    {
        /// <summary>
        /// Sweeping takes one ticket (item 512) and the copy's energy a run, as the sweep window
        /// checks, within the copy's runs a day; each run gives what a win of the copy gives.
        /// </summary>
        private const int SweepTicket = 512;
        private const int ThreeStars = OneStar + 2;

        [Handles(MessageID.CSSweep)]
        private void Sweep(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSSweep asked = request.Message<CSSweep>();
            SCSweep ret = Request.New<SCSweep>(MessageID.SCSweep);
            Account account = request.Account;
            DungeonSchedule table = Tables.Get<DungeonSchedule>(asked.CopyID);
            Copy copy;
            int times = asked.Times;
            if (table == null || times <= 0 || !account.Copies.TryGetValue(asked.CopyID, out copy) || copy.Star < ThreeStars
                || (table.timesPerDay > 0 && copy.TimesToday + times > table.timesPerDay))
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            if (account.Currency((int)PlayerAttType.player_energy) < (long)table.energy * times)
            {
                ret.RetCode = NotEnoughEnergy;
                request.Reply(ret);
                return;
            }
            if (!account.Give(SweepTicket, -times))
            {
                ret.RetCode = NotEnoughItems;
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            reward.Currency(PlayerAttType.player_energy, -(long)table.energy * times);
            for (int i = 0; i < times; i++)
            {
                this.WinReward(reward, table);
            }
            copy.TimesToday += times;
            ret.Times = times;
            ret.Reward = reward.Message;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// What a win of the copy gives: its player experience, its monsters' gold, its items.
        /// </summary>
        private void WinReward(Reward reward, DungeonSchedule table)
        {
            reward.Exp(table.GainPlayerExp);
            long gold = 0;
            foreach (int groupId in table.monsterGroups)
            {
                MonsterGroup group = Tables.Get<MonsterGroup>(groupId);
                gold += group == null ? 0 : group.Gold;
            }
            reward.Currency(PlayerAttType.player_coin, gold);
            for (int i = 0; i < table.rewardIds.Length && i < table.rewardNumbers.Length; i++)
            {
                reward.Item(table.rewardIds[i], table.rewardNumbers[i]);
            }
        }

        /// <summary>
        /// The account's current floor and, when it is a fight, the monster group it holds (the
        /// floor row's first).
        /// </summary>
        private static LadderFloorInfo Floor(Account account)
        {
            LadderFloorInfo floor = Request.New<LadderFloorInfo>(MessageID.LadderFloorInfo);
            floor.Floor = account.TowerFloor;
            TableTower row = Tables.Get<TableTower>(account.TowerFloor);
            if (row != null && row.dungeonId != 0 && row.mGroupIds.Length > 0)
            {
                floor.Param = row.mGroupIds[0];
            }
            return floor;
        }

        /// <summary>
        /// A won copy that is the account's current tower floor clears it: the next floor opens; a
        /// new best floor keeps the fight's time (ms). Returns the new floor, or 0 when the copy is
        /// no tower floor.
        /// </summary>
        private static int ClimbTower(Account account, int copyId, int time)
        {
            TableTower floor = Tables.Get<TableTower>(account.TowerFloor);
            if (floor == null || floor.dungeonId == 0 || floor.dungeonId != copyId)
            {
                return 0;
            }
            if (account.TowerFloor > account.TowerBest)
            {
                account.TowerTime = time;
            }
            account.TowerFloor++;
            account.TowerBest = System.Math.Max(account.TowerBest, account.TowerFloor - 1);
            return account.TowerFloor;
        }

        [Handles(MessageID.CSGetLadderInfo)]
        private void GetLadderInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetLadderInfo ret = Request.New<SCGetLadderInfo>(MessageID.SCGetLadderInfo);
            Account account = request.Account;
            ret.CurFloor = Floor(account);
            ret.TodayReset = account.TowerResets;
            ret.BestRecord_floor = account.TowerBest;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// Takes the reward of the current floor when it is a treasure floor (no copy): its fixed
        /// JsonRward rewards; the next floor opens.
        /// </summary>
        [Handles(MessageID.CSGetLadderReward)]
        private void GetLadderReward(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGetLadderReward asked = request.Message<CSGetLadderReward>();
            SCGetLadderReward ret = Request.New<SCGetLadderReward>(MessageID.SCGetLadderReward);
            Account account = request.Account;
            TableTower floor = Tables.Get<TableTower>(account.TowerFloor);
            if (floor == null || floor.dungeonId != 0 || asked.Floor != account.TowerFloor)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            JsonRward rewards = Tables.Get<JsonRward>(floor.fixedId);
            Give(reward, rewards == null ? null : rewards.Rewards);
            account.TowerFloor++;
            account.TowerBest = System.Math.Max(account.TowerBest, account.TowerFloor - 1);
            ret.Reward = reward.Message;
            ret.CurFloor = Floor(account);
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>A new day: the tower's resets start again, the ruins tickets are counted
        /// from none (the shop's counts start again), and so are the playoffs' and the gods wars'
        /// challenges and the point race's wins and losses of the day; the stronger challenge closes.</summary>
        [DailyReset]
        private void NewDayOfModes(Account account)
        {
            account.TowerResets = 0;
            account.RuinsOpened = 0;
            account.Currencies[(int)PlayerAttType.player_arena_chgNum] = 0;
            account.Currencies[(int)PlayerAttType.player_godswars_todaychgnum] = 0;
            account.Currencies[(int)PlayerAttType.player_arena_point_daywin] = 0;
            account.Currencies[(int)PlayerAttType.player_arena_point_dayfail] = 0;
            account.Currencies[(int)PlayerAttType.player_arena_stronger_state] = (int)ArenaStrongerState.trigger_off;
            account.Currencies[(int)PlayerAttType.player_arena_stronger_points] = 0;
        }

        /// <summary>
        /// Starts the tower again from the first floor.
        /// </summary>
        [Handles(MessageID.CSResetLadder)]
        private void ResetLadder(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCResetLadder ret = Request.New<SCResetLadder>(MessageID.SCResetLadder);
            Account account = request.Account;
            account.TowerResets++;
            account.TowerFloor = 1;
            ret.CurFloor = Floor(account);
            ret.Reward = new Reward(account).Message;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// A page of 20 of a rank list: players by level (the tower list by best floor, the arena
        /// season by arena points, the gods wars list in its ranking), guilds by wealth (the guild
        /// battle's charts by GuildBattle.cs); the
        /// asker's own place as Myself.
        /// </summary>
        [Handles(MessageID.CSNGetRank)]
        private void NGetRank(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSNGetRank asked = request.Message<CSNGetRank>();
            SCNGetRank ret = Request.New<SCNGetRank>(MessageID.SCNGetRank);
            this.Others();
            List<RankNode> nodes = new List<RankNode>();
            RankNode myself = null;
            if (asked.RankType == (int)RankMethod.gang_rank_point || asked.RankType == (int)RankMethod.person_rank_contribution)
            {
                nodes = this.BattleRankNodes(asked.RankType, request.Account, out myself);
            }
            else if (asked.RankType == (int)RankMethod.rank_gang)
            {
                List<Gang> gangs = new List<Gang>(this.Accounts.Gangs.Values);
                gangs.Sort((a, b) => b.Wealth.CompareTo(a.Wealth));
                foreach (Gang gang in gangs)
                {
                    RankNode node = Request.New<RankNode>(MessageID.RankNode);
                    node.SetRank(nodes.Count + 1);
                    node.SetPid(gang.Id);
                    node.SetPname(gang.Name);
                    node.SetWinningNum((int)gang.Wealth);
                    Account leader = this.Accounts.ByPid(gang.Members[0]);
                    Newtonsoft.Json.Linq.JObject shown = new Newtonsoft.Json.Linq.JObject();
                    shown["sociatyID"] = gang.Id;
                    shown["gangName"] = gang.Name;
                    shown["level"] = gang.Level;
                    shown["joinGuildNum"] = gang.Members.Count;
                    shown["guildMasterName"] = leader == null ? string.Empty : leader.Player.NickName;
                    node.customer = shown.ToString(Newtonsoft.Json.Formatting.None);
                    nodes.Add(node);
                }
            }
            else
            {
                List<Account> players = this.Accounts.All().FindAll(a => a.Player.Pid != 0);
                System.Func<Account, long> score = a => a.Player.Level;
                if (asked.RankType == (int)RankMethod.rank_ladder || asked.RankType == (int)RankMethod.rank_ladder_mypage)
                {
                    score = a => a.TowerBest;
                }
                players.Sort((a, b) => score(b).CompareTo(score(a)));
                if (asked.RankType == (int)RankMethod.arena_rank_season)
                {
                    // the arena's season: by arena points, the first to sign up first among equals
                    score = a => a.Currency((int)PlayerAttType.player_arena_point);
                    players.Sort((a, b) => score(b) != score(a) ? score(b).CompareTo(score(a)) : a.Player.Pid.CompareTo(b.Player.Pid));
                }
                if (asked.RankType == (int)RankMethod.arena_rank_strong)
                {
                    // the day's stronger challenge: those who took it, by its points
                    score = a => a.Currency((int)PlayerAttType.player_arena_stronger_points);
                    players = players.FindAll(a => a.Currency((int)PlayerAttType.player_arena_stronger_state) >= (int)ArenaStrongerState.trigger_init && a.Currency((int)PlayerAttType.player_arena_stronger_state) != (int)ArenaStrongerState.trigger_open);
                    players.Sort((a, b) => score(b) != score(a) ? score(b).CompareTo(score(a)) : a.Player.Pid.CompareTo(b.Player.Pid));
                }
                if (asked.RankType == (int)RankMethod.rank_godswar)
                {
                    players = new List<Account>(this.GodsWarsRanking());
                    score = Force;
                }
                foreach (Account player in players)
                {
                    RankNode node = Request.New<RankNode>(MessageID.RankNode);
                    node.SetRank(nodes.Count + 1);
                    node.SetPid(player.Player.Pid);
                    node.SetPname(player.Player.NickName ?? string.Empty);
                    node.SetWinningNum((int)score(player));
                    // the values a row shows beside the score: level, force, guild, best floor and its time
                    Gang gang = this.GangOf(player);
                    Newtonsoft.Json.Linq.JObject shown = new Newtonsoft.Json.Linq.JObject();
                    shown["level"] = player.Player.Level;
                    shown["fight"] = Force(player);
                    shown["gangName"] = gang == null ? string.Empty : gang.Name;
                    shown["floor"] = player.TowerBest;
                    shown["time"] = player.TowerTime;
                    node.customer = shown.ToString(Newtonsoft.Json.Formatting.None);
                    nodes.Add(node);
                    if (player == request.Account)
                    {
                        myself = node;
                    }
                }
            }
            int page = System.Math.Max(0, asked.Page);
            for (int i = page * 20; i < nodes.Count && i < (page + 1) * 20; i++)
            {
                ret.AddNodes(nodes[i]);
            }
            if (myself != null)
            {
                ret.SetMyself(myself);
            }
            ret.SetRankType(asked.RankType);
            ret.SetPage(page);
            ret.SetMaxPage((nodes.Count + 19) / 20);
            ret.SetRankTotal(nodes.Count);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The gods wars ranking, best first: every player with a name, the server's own players
        /// first, each newcomer at the end.
        /// </summary>
        private List<Account> GodsWarsRanking()
        {
            List<Account> players = this.Others();
            players.AddRange(this.Accounts.All());
            foreach (Account account in players)
            {
                if (account.Player.Pid != 0 && !this.Accounts.Arena.Contains(account))
                {
                    this.Accounts.Arena.Add(account);
                }
            }
            return this.Accounts.Arena;
        }

        private RankNode GodsWarsNode(Account account)
        {
            RankNode node = Request.New<RankNode>(MessageID.RankNode);
            node.SetRank(this.GodsWarsRanking().IndexOf(account) + 1);
            node.SetPid(account.Player.Pid);
            node.SetPname(account.Player.NickName ?? string.Empty);
            node.SetWinningNum((int)Force(account));
            // what the windows show of the player: name, head, level, force, guild; no robot
            Newtonsoft.Json.Linq.JObject shown = new Newtonsoft.Json.Linq.JObject();
            shown["name"] = account.Player.NickName ?? string.Empty;
            shown["head"] = account.Currency((int)PlayerAttType.player_icon);
            shown["robot"] = 0;
            shown["level"] = account.Player.Level;
            shown["fight"] = Force(account);
            Gang gang = this.GangOf(account);
            shown["gang_name"] = gang == null ? string.Empty : gang.Name;
            node.customer = shown.ToString(Newtonsoft.Json.Formatting.None);
            return node;
        }

        /// <summary>
        /// The rivals a player may challenge: the three ranked just above, the nearest first.
        /// </summary>
        [Handles(MessageID.CSRefreshGodsWarsEneInfo)]
        private void RefreshGodsWarsEneInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCRefreshGodsWarsEneInfo ret = Request.New<SCRefreshGodsWarsEneInfo>(MessageID.SCRefreshGodsWarsEneInfo);
            List<Account> ranking = this.GodsWarsRanking();
            int mine = ranking.IndexOf(request.Account);
            GodsWarsEnes enemies = Request.New<GodsWarsEnes>(MessageID.GodsWarsEnes);
            for (int i = 1; i <= 3 && mine - i >= 0; i++)
            {
                Account enemy = ranking[mine - i];
                RankNode node = this.GodsWarsNode(enemy);
                if (i == 1)
                {
                    enemies.SetNodeA(node);
                }
                else if (i == 2)
                {
                    enemies.SetNodeB(node);
                }
                else
                {
                    enemies.SetNodeC(node);
                }
            }
            ret.AddEngs(enemies);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// A player's lineup force: what the client last sent with a saved lineup (CSSetLineup),
        /// else the force of the heroes it defends with.
        /// </summary>
        private static long Force(Account account)
        {
            long force = account.Currency((int)PlayerAttType.player_fight_max);
            if (force > 0)
            {
                return force;
            }
            string lineup;
            account.Lineups.TryGetValue(GodsWarsDefence(account), out lineup);
            foreach (int id in LineupHeroes(lineup))
            {
                Hero hero;
                if (account.Heroes.TryGetValue(id, out hero))
                {
                    force += HeroForce(account, hero);
                }
            }
            return force;
        }

        [Handles(MessageID.CSGetMRankInfo)]
        private void GetMRankInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetMRankInfo ret = Request.New<SCGetMRankInfo>(MessageID.SCGetMRankInfo);
            ret.SetMInfo(this.GodsWarsNode(request.Account));
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// A challenge may be made on a player ranked above the challenger.
        /// </summary>
        [Handles(MessageID.CSGodsWardChgCheck)]
        private void GodsWardChgCheck(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGodsWardChgCheck asked = request.Message<CSGodsWardChgCheck>();
            SCGodsWardChgCheck ret = Request.New<SCGodsWardChgCheck>(MessageID.SCGodsWardChgCheck);
            List<Account> ranking = this.GodsWarsRanking();
            Account enemy = this.Accounts.ByPid(asked.Enemy);
            ret.SetRetCode(enemy != null && ranking.IndexOf(enemy) < ranking.IndexOf(request.Account) ? 0 : Refused);
            request.Reply(ret);
        }

        /// <summary>
        /// The lineup a player defends its gods wars place with: its own, else its arena lineup.
        /// </summary>
        public static int GodsWarsDefence(Account account)
        {
            return account.Lineups.ContainsKey((int)LineupType.LINEUP_GODSWARS_DEFEND) ? (int)LineupType.LINEUP_GODSWARS_DEFEND : (int)LineupType.LINEUP_ARENA;
        }

        /// <summary>
        /// A spy on a gods wars player: the heroes it defends with.
        /// </summary>
        [Handles(MessageID.CSGodsWarSpyEne)]
        private void GodsWarSpyEne(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            Account enemy = this.Accounts.ByPid(request.Message<CSGodsWarSpyEne>().EnemyID);
            SCGodsWarSpyEne ret = Request.New<SCGodsWarSpyEne>(MessageID.SCGodsWarSpyEne);
            if (enemy != null)
            {
                ret.SetLineup(Lineup(enemy, GodsWarsDefence(enemy)));
            }
            ret.SetRetCode(enemy != null ? 0 : Refused);
            request.Reply(ret);
        }

        /// <summary>
        /// The challenge itself, fought as the arena's fight: the challenger's lineup force (sent
        /// with it) against the enemy's; a win (result 1) over a higher ranked enemy swaps their
        /// places; each uses one of the day's challenges (player_godswars_todaychgnum, sent with
        /// it). The reply's record plays it back on the client: the first picked hero against
        /// the first the enemy defends with (the client's arena battle strikes one hero a side),
        /// with the picked pet and the enemy's artifact.
        /// </summary>
        [Handles(MessageID.CSGodsWardChg)]
        private void GodsWardChg(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGodsWardChg asked = request.Message<CSGodsWardChg>();
            SCGodsWardChg ret = Request.New<SCGodsWardChg>(MessageID.SCGodsWardChg);
            Account account = request.Account;
            List<Account> ranking = this.GodsWarsRanking();
            Account enemy = this.Accounts.ByPid(asked.Enemy);
            if (enemy == null || enemy == account)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            SCBattleRecord record = Request.New<SCBattleRecord>(MessageID.SCBattleRecord);
            record.SetMy_seat(PlayerSeat);
            record.AddMy_hero_info(LineupHero(account, asked.Lineup));
            string defence;
            enemy.Lineups.TryGetValue(GodsWarsDefence(enemy), out defence);
            record.AddHis_hero_info(LineupHero(enemy, defence));
            int petId;
            Artifact pet;
            int.TryParse(asked.Lineup.Substring(asked.Lineup.IndexOf('|') + 1), out petId);
            record.SetMy_artifact(account.Artifacts.TryGetValue(petId, out pet) ? ArenaArtifact(pet) : ChosenArtifact(account, null));
            record.SetHis_artifact(ChosenArtifact(enemy, null));
            bool won = Exchanges(asked.MyForece, Force(enemy), step =>
            {
                step.SetCounter((record.Fight_actionCount + 1) * FightStepMilliseconds);
                record.AddFight_action(step);
            }) == PlayerSeat;
            int mine = ranking.IndexOf(account);
            int theirs = ranking.IndexOf(enemy);
            if (won && theirs < mine)
            {
                ranking[theirs] = account;
                ranking[mine] = enemy;
            }
            BRInfo battle = Request.New<BRInfo>(MessageID.BRInfo);
            battle.arenaType = (int)ArenaType.GODSWARS;
            battle.SetResult(won ? 1 : 0);
            battle.SetTime(Server.Now.ToUnixTimeMilliseconds());
            // the record's rival and the player's side, as the battle record reads them
            Newtonsoft.Json.Linq.JObject rival = new Newtonsoft.Json.Linq.JObject();
            rival["pid"] = enemy.Player.Pid;
            rival["name"] = enemy.Player.NickName ?? string.Empty;
            rival["level"] = enemy.Player.Level;
            rival["head"] = enemy.Currency((int)PlayerAttType.player_icon);
            rival["fight"] = Force(enemy);
            rival["rank"] = ranking.IndexOf(enemy) + 1;
            battle.resultMeta = rival.ToString(Newtonsoft.Json.Formatting.None);
            Newtonsoft.Json.Linq.JObject side = new Newtonsoft.Json.Linq.JObject();
            side["rank_chg"] = mine - ranking.IndexOf(account);
            side["fight"] = asked.MyForece;
            side["points_chg"] = ranking.IndexOf(account) - mine;
            side["new_points"] = ranking.IndexOf(account) + 1;
            battle.battleData = side.ToString(Newtonsoft.Json.Formatting.None);
            this.KeepRecord(battle, record);
            account.BattleRecords.Insert(0, battle);
            ret.SetBrInfo(battle);
            ret.SetVCR(record);
            ret.SetMInfo(this.GodsWarsNode(account));
            account.Currencies[(int)PlayerAttType.player_godswars_todaychgnum] = account.Currency((int)PlayerAttType.player_godswars_todaychgnum) + 1;
            ret.AddAtts(PlayerAttribute(account, (int)PlayerAttType.player_godswars_todaychgnum));
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>Dispatch missions ready to take (DispatchItem's states) and under way.</summary>
        private const int MissionUnderWay = 1;
        private const int MissionReady = 2;

        /// <summary>
        /// The player's dispatch level and experience and the missions sent today.
        /// </summary>
        private DispatchInfo DispatchInfo(Account account)
        {
            DispatchInfo info = Request.New<DispatchInfo>(MessageID.DispatchInfo);
            info.SetPlayerId(account.Player.Pid);
            info.SetLevel(account.DispatchLevel);
            info.SetExp(account.DispatchExp);
            info.SetComplete(account.Dispatched.Count);
            return info;
        }

        /// <summary>
        /// The mission of that DispatchTaskType row: level 1, one hero, the first of the mission
        /// times (ConstDefinition 182); ready, or under way with its heroes and end time. Each
        /// paid mission is followed by a new one of its row (the client drops the paid mission's
        /// id): its id is the row's plus 100 for each paid before it.
        /// </summary>
        private static DispatchMissionInfo Mission(Account account, int type)
        {
            DispatchMissionInfo mission = Request.New<DispatchMissionInfo>(MessageID.DispatchMissionInfo);
            int paid;
            account.DispatchesPaid.TryGetValue(type, out paid);
            mission.SetId(paid * 100 + type);
            mission.SetMid(type);
            mission.SetLevel(1);
            mission.SetHeroNum(1);
            mission.SetNeedTime(0);
            KeyValuePair<string, long> sent;
            if (account.Dispatched.TryGetValue(type, out sent))
            {
                mission.SetHeros(sent.Key);
                mission.SetEndTime(sent.Value);
                mission.SetStatus(MissionUnderWay);
            }
            else
            {
                mission.SetHeros(string.Empty);
                mission.SetStatus(MissionReady);
            }
            return mission;
        }

        /// <summary>
        /// Sends the player's heroes on a ready mission: each must be the player's and not away on
        /// another; they are back after the mission's time (ConstDefinition 182, minutes).
        /// </summary>
        [Handles(MessageID.CSDispatchTaskStart)]
        private void DispatchTaskStart(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSDispatchTaskStart asked = request.Message<CSDispatchTaskStart>();
            SCDispatchTaskStart ret = Request.New<SCDispatchTaskStart>(MessageID.SCDispatchTaskStart);
            Account account = request.Account;
            List<int> heroes = LineupHeroes(asked.Heros);
            int type = asked.Id % 100;
            bool free = heroes.Count > 0 && Tables.Get<ElviTix.TableUtility.DispatchTaskType>(type) != null && Mission(account, type).Id == asked.Id && !account.Dispatched.ContainsKey(type);
            foreach (int heroId in heroes)
            {
                free &= account.Heroes.ContainsKey(heroId);
                foreach (KeyValuePair<string, long> sent in account.Dispatched.Values)
                {
                    free &= !LineupHeroes(sent.Key).Contains(heroId);
                }
            }
            if (!free)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            ElviTix.TableUtility.ConstDefinition times = Tables.Get<ElviTix.TableUtility.ConstDefinition>(182);
            int minutes = times == null ? 0 : GHelper.toIntArray(times.parm)[0];
            account.Dispatched[type] = new KeyValuePair<string, long>(asked.Heros, Server.Now.ToUnixTimeMilliseconds() + minutes * 60000L);
            ret.SetMissionInfo(Mission(account, type));
            ret.SetComplete(account.Dispatched.Count);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// Pays the asked missions whose time is up, each its DispatchTaskType reward and its
        /// experience as the client's DispatchManager counts them, and makes them ready again; none
        /// such is refused. The experience raises the dispatch level by each DispatchBase row's
        /// EnergyLimit, up to ConstDefinition 172 and the last row; the reply carries the new level, if raised, and
        /// experience (player attributes, as SCDispatchRewardHandler reads them).
        /// </summary>
        [Handles(MessageID.CSDispatchReward)]
        private void DispatchReward(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            Account account = request.Account;
            SCDispatchReward ret = Request.New<SCDispatchReward>(MessageID.SCDispatchReward);
            Reward reward = new Reward(account);
            long now = Server.Now.ToUnixTimeMilliseconds();
            KeyValuePair<string, long> sent;
            int exp = 0;
            foreach (int id in request.Message<CSDispatchReward>().IdsList)
            {
                int type = id % 100;
                if (!account.Dispatched.TryGetValue(type, out sent) || sent.Value > now || Mission(account, type).Id != id)
                {
                    continue;
                }
                DispatchMissionInfo done = Mission(account, type);
                exp += DispatchManager.CreateExp(done);
                foreach (TaskReward award in DispatchManager.CreateAward(done))
                {
                    if (award.attType == PlayerAttType.player_dispatch_exp)
                    {
                        exp += award.count;
                        continue;
                    }
                    reward.Item(award.id, award.count);
                }
                account.Dispatched.Remove(type);
                account.DispatchesPaid[type] = id / 100 + 1;
                ret.AddMissionInfo(Mission(account, type));
            }
            if (exp > 0)
            {
                int level = account.DispatchLevel;
                account.DispatchExp += exp;
                ElviTix.TableUtility.DispatchBase row;
                while ((row = Tables.Get<ElviTix.TableUtility.DispatchBase>(account.DispatchLevel)) != null && account.DispatchExp >= row.EnergyLimit)
                {
                    if (account.DispatchLevel >= Tables.Const(172) || Tables.Get<ElviTix.TableUtility.DispatchBase>(account.DispatchLevel + 1) == null)
                    {
                        // the top level's bar stays full
                        account.DispatchExp = row.EnergyLimit;
                        break;
                    }
                    account.DispatchExp -= row.EnergyLimit;
                    account.DispatchLevel++;
                }
                if (account.DispatchLevel != level)
                {
                    reward.Message.AddPlayerAttArray(Att((int)PlayerAttType.player_dispatch_level, account.DispatchLevel));
                }
                reward.Message.AddPlayerAttArray(Att((int)PlayerAttType.player_dispatch_exp, account.DispatchExp));
            }
            ret.SetReward(reward.Message);
            ret.SetRetCode(ret.MissionInfoCount > 0 ? 0 : Refused);
            request.Reply(ret);
        }

        /// <summary>
        /// Lights a hero's stars up to the asked one: each star from the one after the last lit
        /// (the hero's id * 10000 + 101 for the first) must have a TableStarMap row, and their gold
        /// is paid. The reply names the stars lit and carries the hero's new star (hero
        /// attribute 6, as the window reads it) and the coins.
        /// </summary>
        [Handles(MessageID.CSUpdateStarMap)]
        private void UpdateStarMap(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSUpdateStarMap asked = request.Message<CSUpdateStarMap>();
            SCUpdateStarMap ret = Request.New<SCUpdateStarMap>(MessageID.SCUpdateStarMap);
            Account account = request.Account;
            Hero hero;
            List<int> stars = new List<int>();
            long gold = 0;
            if (account.Heroes.TryGetValue(asked.HeroId, out hero))
            {
                for (int star = NextStar(hero); star != 0 && star <= asked.StarId; star = NextStar(hero, star))
                {
                    ElviTix.TableUtility.TableStarMap row = Tables.Get<ElviTix.TableUtility.TableStarMap>(star);
                    if (row == null)
                    {
                        stars.Clear();
                        break;
                    }
                    gold += row.goldcost;
                    stars.Add(star);
                }
            }
            if (stars.Count == 0 || stars[stars.Count - 1] != asked.StarId)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            if (account.Currency((int)PlayerAttType.player_coin) < gold)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            hero.StarMap = asked.StarId;
            Reward reward = new Reward(account);
            reward.Currency(PlayerAttType.player_coin, -gold);
            HeroAtt atts = Request.New<HeroAtt>(MessageID.HeroAtt);
            atts.HeroID = hero.Id;
            atts.AddAttArray(Att(6, hero.StarMap));
            reward.Message.AddHeroAttArray(atts);
            foreach (int star in stars)
            {
                ret.AddCriId(star);
            }
            ret.SetMsg(reward.Message);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The star after that one on the hero's map (sectors of ConstDefinition 128's sizes), the
        /// first when none is lit; 0 after the last sector.
        /// </summary>
        private static int NextStar(Hero hero, int star = -1)
        {
            if (star < 0)
            {
                star = hero.StarMap;
            }
            if (star == 0)
            {
                return hero.Id * 10000 + 101;
            }
            ElviTix.TableUtility.ConstDefinition sizes = Tables.Get<ElviTix.TableUtility.ConstDefinition>(128);
            int[] blocks = sizes == null ? new int[0] : GHelper.toIntArray(sizes.stringValue);
            int sector = System.Math.Max(1, star / 100 % 100);
            if (sector > blocks.Length)
            {
                return 0;
            }
            if (star % 100 < blocks[sector - 1])
            {
                return star + 1;
            }
            return sector < blocks.Length ? star / 10000 * 10000 + (sector + 1) * 100 + 1 : 0;
        }
        /// <summary>
        /// A ruins ticket (goods 22) bought by a guild member and not used yet opens a ruins for an
        /// hour (GameDefines.CItemUnionRate) at the next random copy request; the open ruins is
        /// listed (RandCopyType 2, at the player's level) until its hour is over.
        /// </summary>
        private const int RuinsTicket = 22;
        private const long RuinsMilliseconds = 3600 * 1000L;

        private void AddRuins(Account account, SCGetRandCopy ret)
        {
            int bought;
            account.Bought.TryGetValue(RuinsTicket, out bought);
            long now = Server.Now.ToUnixTimeMilliseconds();
            if (account.GangId != 0 && bought > account.RuinsOpened)
            {
                account.RuinsOpened = bought;
                account.RuinsStart = now;
                account.RuinsUid = account.NewUid();
                account.RuinsInvited.Clear();
                account.RuinsRecords = new RunisRecord[3];
                account.RuinsPaid = false;
            }
            if (account.RuinsUid != null && now < account.RuinsStart + RuinsMilliseconds)
            {
                ret.AddRandCopy(this.RuinsInfo(account));
            }
        }

        private RandCopyInfo RuinsInfo(Account account)
        {
            RandCopyInfo ruins = Request.New<RandCopyInfo>(MessageID.RandCopyInfo);
            ruins.SetUid(RuinsId(account));
            ruins.SetType(2);
            ruins.SetStartTime(account.RuinsStart);
            ruins.SetParam(account.Player.Level.ToString());
            ruins.endTime = account.RuinsStart + RuinsMilliseconds;
            return ruins;
        }

        /// <summary>
        /// The ruins as the client names it: its uid, then the SocityRuinsCfg row of its three
        /// areas ("uid,cfg"; requests carry the uid alone).
        /// </summary>
        private const int RuinsCfg = 1;

        private static string RuinsId(Account account)
        {
            return account.RuinsUid + "," + RuinsCfg;
        }

        /// <summary>
        /// Who joined the ruins: its opener, then the mates it invited.
        /// </summary>
        private static List<int> RuinsMembers(Account owner)
        {
            List<int> pids = new List<int> { owner.Player.Pid };
            pids.AddRange(owner.RuinsInvited);
            return pids;
        }

        /// <summary>
        /// The account whose ruins has that uid, while its hour runs (null for none).
        /// </summary>
        private Account RuinsOwner(string uid)
        {
            long now = Server.Now.ToUnixTimeMilliseconds();
            foreach (Account account in this.Accounts.All())
            {
                if (account.RuinsUid != null && account.RuinsUid == uid && now < account.RuinsStart + RuinsMilliseconds)
                {
                    return account;
                }
            }
            return null;
        }

        /// <summary>
        /// The ruins a member of the opener's guild asks for: its opener, who joined (the opener),
        /// and the record of its three areas' challenges (none is fought in this stand-in, so the
        /// record is empty and each area is open); a ruins that is over (or of another guild) is
        /// refused.
        /// </summary>
        [Handles(MessageID.CSUpdRunisInfo)]
        private void UpdRunisInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSUpdRunisInfo asked = request.Message<CSUpdRunisInfo>();
            SCUpdRunisInfo ret = Request.New<SCUpdRunisInfo>(MessageID.SCUpdRunisInfo);
            Account owner = this.RuinsOwner(asked.RunisUID);
            if (owner == null || owner.GangId != request.Account.GangId)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            ret.RetCode = 0;
            ret.RunisUID = RuinsId(owner);
            RunisInfo info = Request.New<RunisInfo>(MessageID.RunisInfo);
            info.Initiator = owner.Player.Pid;
            foreach (int pid in RuinsMembers(owner))
            {
                info.AddPids(pid);
            }
            foreach (RunisRecord record in owner.RuinsRecords)
            {
                if (record != null)
                {
                    info.AddRecord(record);
                }
            }
            ret.RunisInfo = info;
            // the update is to be shown (a ruins being paid off is sent without it)
            ret.notShow = true;
            request.Reply(ret);
        }

        /// <summary>
        /// The record of the ruins' areas' challenges (empty, as above), which the ruins window asks
        /// for as it opens and then every three minutes.
        /// </summary>
        [Handles(MessageID.CSCheckRunisState)]
        private void CheckRunisState(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSCheckRunisState asked = request.Message<CSCheckRunisState>();
            Account owner = this.RuinsOwner(asked.RunisUID);
            if (owner == null || owner.GangId != request.Account.GangId)
            {
                return;
            }
            SCCheckRunisState ret = Request.New<SCCheckRunisState>(MessageID.SCCheckRunisState);
            ret.RunisUID = RuinsId(owner);
            foreach (RunisRecord record in owner.RuinsRecords)
            {
                if (record != null)
                {
                    ret.AddRecords(record);
                }
            }
            request.Reply(ret);
        }

        /// <summary>
        /// Guild mates invited into the ruins by its opener join it: the reply lists who joined
        /// (the opener first); one who is no mate, or is in already, is refused.
        /// </summary>
        [Handles(MessageID.CSRunisInvite)]
        private void RunisInvite(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSRunisInvite asked = request.Message<CSRunisInvite>();
            SCRunisInvite ret = Request.New<SCRunisInvite>(MessageID.SCRunisInvite);
            Account owner = this.RuinsOwner(asked.RunisUID);
            Gang gang = this.GangOf(request.Account);
            bool mates = owner == request.Account && gang != null && asked.PidsCount > 0;
            foreach (int pid in asked.PidsList)
            {
                mates = mates && pid != owner.Player.Pid && gang.Members.Contains(pid) && !owner.RuinsInvited.Contains(pid);
            }
            if (!mates)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            owner.RuinsInvited.AddRange(asked.PidsList);
            ret.SetRetCode(0);
            ret.RunisUID = RuinsId(owner);
            foreach (int pid in RuinsMembers(owner))
            {
                ret.AddPids(pid);
            }
            request.Reply(ret);
        }

        /// <summary>
        /// An area of the ruins entered by a member of the opener's guild: the fight begins now
        /// (its start time); a ruins that is over (or of another guild) is refused.
        /// </summary>
        [Handles(MessageID.CSLockCopy)]
        private void LockCopy(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            Account owner = this.RuinsOwner(request.Message<CSLockCopy>().RunisUID);
            SCLockCopy ret = Request.New<SCLockCopy>(MessageID.SCLockCopy);
            ret.RetCode = owner == null || owner.GangId != request.Account.GangId ? Refused : 0;
            ret.BeginTime_ = Server.Now.ToUnixTimeMilliseconds();
            request.Reply(ret);
        }
    
        /// <summary>
        /// The fight in an area of the ruins ended (state 1 won, 0 lost; 2 left from the lineup,
        /// which changes nothing): the area of the copy fought (the SocityRuinsCfg row's three
        /// copies) is recorded as won or lost by the player (the record is sent on), a won area pays
        /// its JsonRward, and the copy's own result follows (CSCopyPayoff). The ruins is over once
        /// its three areas are won.
        /// </summary>
        [Handles(MessageID.CSReleaseCopy)]
        private void ReleaseCopy(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSReleaseCopy asked = request.Message<CSReleaseCopy>();
            SCRunisPayOff ret = Request.New<SCRunisPayOff>(MessageID.SCRunisPayOff);
            Account account = request.Account;
            Account owner = this.RuinsOwner(asked.RunisUID);
            SocityRuinsCfg cfg = Tables.Get<SocityRuinsCfg>(RuinsCfg);
            int area = System.Array.IndexOf(cfg.dungeonIdList, account.InBattle);
            if (owner == null || owner.GangId != account.GangId || (asked.State != 2 && area < 0))
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            ret.SetRetCode(0);
            ret.RunisUID = RuinsId(owner);
            if (asked.State != 2)
            {
                RunisRecord record = Request.New<RunisRecord>(MessageID.RunisRecord);
                record.SetCopySN(area + 1);
                record.SetChgID(account.Player.Pid);
                record.SetChgTime(Server.Now.ToUnixTimeMilliseconds());
                record.SetState(asked.State == 1 ? (int)RuinsData.RuinsState.victory : (int)RuinsData.RuinsState.failure);
                // the fight log's row: the area fought and its result
                record.wave = area + 1;
                record.result = record.State;
                owner.RuinsRecords[area] = record;
                SCUpdRunisRecord update = Request.New<SCUpdRunisRecord>(MessageID.SCUpdRunisRecord);
                update.SetRunisUID(RuinsId(owner));
                update.SetRecord(record);
                request.Reply(update);
                ret.win = asked.State == 1;
                if (ret.win)
                {
                    Reward reward = new Reward(account);
                    JsonRward rewards = Tables.Get<JsonRward>(cfg.Reward[area]);
                    Give(reward, rewards == null ? null : rewards.Rewards);
                    ret.SetReward(reward.Message);
                }
                ret.isOver = System.Array.TrueForAll(owner.RuinsRecords, r => r != null && r.State == (int)RuinsData.RuinsState.victory) ? 1 : 0;
            }
            request.Reply(ret);
        }

        /// <summary>
        /// The opener takes the reward of a ruins whose three areas are won, once: the three areas'
        /// JsonRward rewards together; else refused.
        /// </summary>
        [Handles(MessageID.CSRunisPayoff)]
        private void RunisPayoff(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            Account account = request.Account;
            Account owner = this.RuinsOwner(request.Message<CSRunisPayoff>().RunisUID);
            SCRunisPayOff ret = Request.New<SCRunisPayOff>(MessageID.SCRunisPayOff);
            if (owner != account || account.RuinsPaid || !System.Array.TrueForAll(account.RuinsRecords, r => r != null && r.State == (int)RuinsData.RuinsState.victory))
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            account.RuinsPaid = true;
            Reward reward = new Reward(account);
            foreach (int id in Tables.Get<SocityRuinsCfg>(RuinsCfg).Reward)
            {
                JsonRward rewards = Tables.Get<JsonRward>(id);
                Give(reward, rewards == null ? null : rewards.Rewards);
            }
            ret.SetRetCode(0);
            ret.RunisUID = RuinsId(owner);
            ret.win = true;
            ret.SetReward(reward.Message);
            request.Reply(ret);
        }

        /// <summary>
        /// Whether the player has a ruins to go in, asked by the guild's ruins tile when it holds
        /// none: the open ruins (state 2, its seconds left as its param), or one with no uid when
        /// there is none (the tile then offers a ticket).
        /// </summary>
        [Handles(MessageID.CSCheckRunis)]
        private void CheckRunis(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            Account account = request.Account;
            SCCheckRunis ret = Request.New<SCCheckRunis>(MessageID.SCCheckRunis);
            RandCopyInfo ruins = Request.New<RandCopyInfo>(MessageID.RandCopyInfo);
            ruins.SetUid(string.Empty);
            long now = Server.Now.ToUnixTimeMilliseconds();
            if (account.GangId != 0 && this.RuinsOwner(account.RuinsUid) == account)
            {
                ruins.SetUid(RuinsId(account));
                ruins.SetType(2);
                ruins.SetState(2);
                ruins.SetStartTime(account.RuinsStart);
                ruins.SetParam(((account.RuinsStart + RuinsMilliseconds - now) / 1000).ToString());
            }
            ret.RetCode = 0;
            ret.RandCopy = ruins;
            request.Reply(ret);
        }

        /// <summary>
        /// A coop box (an item of class 8) the player holds: its id, how many guild mates helped
        /// open it so far, and the mates invited with their helps; one the player doesn't hold is
        /// refused.
        /// </summary>
        [Handles(MessageID.CSCoopBoxSync)]
        private void CoopBoxSync(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSCoopBoxSync asked = request.Message<CSCoopBoxSync>();
            SCCoopBoxSyncRet ret = Request.New<SCCoopBoxSyncRet>(MessageID.SCCoopBoxSyncRet);
            Dictionary<int, int> invites = this.CoopBoxInvites(request.Account, asked.ItemID);
            if (invites == null)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            ret.RetCode = 0;
            ret.ItemID = asked.ItemID;
            ret.boxUid = asked.ItemID;
            ret.HelpNum = 0;
            foreach (KeyValuePair<int, int> invite in invites)
            {
                CoopBoxHelprs helper = Request.New<CoopBoxHelprs>(MessageID.CoopBoxHelprs);
                helper.SetPlayerID(invite.Key);
                helper.SetHelpSta(invite.Value);
                ret.AddInvites(helper);
                ret.HelpNum += invite.Value > 0 ? 1 : 0;
            }
            request.Reply(ret);
        }

        /// <summary>
        /// The invites of a coop box the account holds (null when it holds no such box).
        /// </summary>
        private Dictionary<int, int> CoopBoxInvites(Account account, int itemId)
        {
            ItemBase item = Tables.Get<ItemBase>(itemId);
            if (item == null || item.mItemClass != 8 || account.Count(itemId) == 0)
            {
                return null;
            }
            Dictionary<int, int> invites;
            if (!account.CoopBoxInvites.TryGetValue(itemId, out invites))
            {
                invites = account.CoopBoxInvites[itemId] = new Dictionary<int, int>();
            }
            return invites;
        }

        /// <summary>
        /// Guild mates invited to help open a coop box the player holds: each must be another
        /// member of the player's guild not invited yet, else nobody is invited. The server's own
        /// players help at once.
        /// </summary>
        [Handles(MessageID.CSCoopBoxInvite)]
        private void CoopBoxInvite(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSCoopBoxInvite asked = request.Message<CSCoopBoxInvite>();
            SCCoopBoxInviteRet ret = Request.New<SCCoopBoxInviteRet>(MessageID.SCCoopBoxInviteRet);
            Account account = request.Account;
            Dictionary<int, int> invites = this.CoopBoxInvites(account, asked.ItemID);
            Gang gang = this.GangOf(account);
            bool mates = invites != null && gang != null && asked.InviteListCount > 0;
            foreach (int pid in asked.InviteListList)
            {
                mates = mates && pid != account.Player.Pid && gang.Members.Contains(pid) && !invites.ContainsKey(pid);
            }
            if (!mates)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            foreach (int pid in asked.InviteListList)
            {
                this.InviteToCoopBox(account, asked.ItemID, this.Accounts.ByPid(pid));
            }
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// A guild mate invited to help open the owner's coop box: the server's own players help at
        /// once; any other has the invitation by mail (Dictionary 139518: who asks, the box's text,
        /// a day to answer), which it answers with CSCoopBoxLink.
        /// </summary>
        public void InviteToCoopBox(Account owner, int box, Account mate)
        {
            bool own = this.Accounts.Others().Contains(mate);
            this.CoopBoxInvites(owner, box)[mate.Player.Pid] = own ? 1 : 0;
            if (!own)
            {
                long end = Server.Now.ToUnixTimeMilliseconds() + 24 * 3600 * 1000L;
                Mail mail = this.SendMail(mate, "139518|" + owner.Player.NickName + "|" + Tables.Get<CoopBoxTable>(box).mIsDimension + "|" + end, null, (int)MailSubType.gang_normal);
                mail.CoopBox = box;
                mail.CoopBoxOwner = owner.Player.Pid;
            }
        }

        /// <summary>
        /// A coop box invitation mail answered (1 helps, else declines): the box's holder has the
        /// mate's help, or may invite another; a mail that invites to no box still held is refused.
        /// The client then deletes the mail.
        /// </summary>
        [Handles(MessageID.CSCoopBoxLink)]
        private void CoopBoxLink(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSCoopBoxLink asked = request.Message<CSCoopBoxLink>();
            SCCoopBoxLinkRet ret = Request.New<SCCoopBoxLinkRet>(MessageID.SCCoopBoxLinkRet);
            int pid = request.Account.Player.Pid;
            Mail mail = request.Account.Mails.Find(m => m.Id == asked.EmailID);
            Account owner = mail == null ? null : this.Accounts.ByPid(mail.CoopBoxOwner);
            Dictionary<int, int> invites = owner == null ? null : this.CoopBoxInvites(owner, mail.CoopBox);
            if (invites == null || !invites.ContainsKey(pid))
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            if (asked.RetAnswer == 1)
            {
                invites[pid] = 1;
            }
            else
            {
                invites.Remove(pid);
            }
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// Opens a coop box the player holds once as many mates helped as its CoopBoxTable row
        /// needs: the box is used up and its JsonRward reward paid; else refused.
        /// </summary>
        [Handles(MessageID.CSCoopBoxUse)]
        private void CoopBoxUse(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            int box = request.Message<CSCoopBoxUse>().BoxId;
            SCCoopBoxUseRet ret = Request.New<SCCoopBoxUseRet>(MessageID.SCCoopBoxUseRet);
            Account account = request.Account;
            Dictionary<int, int> invites = this.CoopBoxInvites(account, box);
            CoopBoxTable row = Tables.Get<CoopBoxTable>(box);
            int helps = 0;
            foreach (int help in invites == null ? new Dictionary<int, int>().Values : invites.Values)
            {
                helps += help > 0 ? 1 : 0;
            }
            if (row == null || helps < row.NeedNum)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            reward.Item(box, -1);
            JsonRward rewards = Tables.Get<JsonRward>(row.mJsonRwardID);
            Give(reward, rewards == null ? null : rewards.Rewards);
            account.CoopBoxInvites.Remove(box);
            ret.SetRewardMsg(reward.Message);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The day (server time) the arena's first season began: the server's first day, unless set.
        /// </summary>
        public System.DateTime ArenaSeasonStart = Server.Now.UtcDateTime.Date;
        /// <summary>
        /// A season's days: the point race, then a day of the playoffs' preparation, then a day of playoffs.
        /// </summary>
        private const int ArenaSeasonDays = 7;

        /// <summary>
        /// The days (server time) since the arena's first season began.
        /// </summary>
        private int ArenaDays
        {
            get { return (int)(Server.Now.UtcDateTime.Date - this.ArenaSeasonStart).TotalDays; }
        }

        /// <summary>
        /// The arena's race by the season's schedule: its point race open all day until the
        /// season's last two days; then the playoffs' preparation and the playoffs, each a day
        /// (settled at the point race's end). From the point race's end, a player's playoff group
        /// is drawn from the season's rank as the client reads it (the first third the reward
        /// group, the next the promote group, the rest the insurance group).
        /// </summary>
        [Handles(MessageID.CSGetArenaRaceInfo)]
        private void GetArenaRaceInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetArenaRaceInfo ret = Request.New<SCGetArenaRaceInfo>(MessageID.SCGetArenaRaceInfo);
            ArenaRaceInfo race = Request.New<ArenaRaceInfo>(MessageID.ArenaRaceInfo);
            int days = this.ArenaDays;
            System.DateTimeOffset season = new System.DateTimeOffset(this.ArenaSeasonStart.AddDays(days - days % ArenaSeasonDays), System.TimeSpan.Zero);
            System.DateTimeOffset settled = season.AddDays(ArenaSeasonDays - 2);
            int day = days % ArenaSeasonDays;
            race.SetId(days / ArenaSeasonDays + 1);
            race.SetErrorStage((int)ArenaState.ARENA_NONE);
            race.SetNotice(string.Empty);
            race.SetPointRaceChgTime("0,24");
            if (day < ArenaSeasonDays - 2)
            {
                race.SetStage((int)ArenaState.ARENA_POINT);
                race.SetStartTime(season.ToUnixTimeMilliseconds());
                race.SetNextStartTime(season.ToUnixTimeMilliseconds());
                race.SetNextEndTime(settled.ToUnixTimeMilliseconds());
            }
            else
            {
                race.SetStage((int)(day == ArenaSeasonDays - 2 ? ArenaState.PLAYOFF_PRE : ArenaState.ARENA_PLAYOFF));
                race.SetStartTime(settled.ToUnixTimeMilliseconds());
                race.SetDuration(48);
                race.SetNextStartTime(settled.AddDays(1).ToUnixTimeMilliseconds());
                race.SetNextEndTime(settled.AddDays(2).ToUnixTimeMilliseconds());
                int rank = this.ArenaRank(request.Account);
                int ranked = this.Accounts.All().FindAll(a => a.Player.Pid != 0).Count;
                request.Account.Currencies[(int)PlayerAttType.player_arena_playeroff_group] = (int)(rank * 3 <= ranked ? PlayOffGroup.GROUP_REWARD : rank * 3 <= ranked * 2 ? PlayOffGroup.GROUP_PROMOTE : PlayOffGroup.GROUP_INSURANCE);
            }
            ret.SetRaceInfo(race);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The playoffs' rivals: the five other players nearest in arena points when the season's
        /// list is first asked for, in that order through the season (the client keeps each one's
        /// lineup by its place in the list), each with its points now and the playoff fights the
        /// player won against it (three stars at most).
        /// </summary>
        [Handles(MessageID.CSGetArenaEnemy)]
        private void GetArenaEnemy(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            int season = this.ArenaDays / ArenaSeasonDays + 1;
            if (request.Account.PlayoffRivalsSeason != season)
            {
                long points = request.Account.Currency((int)PlayerAttType.player_arena_point);
                this.Accounts.Others();
                List<Account> nearest = this.Accounts.All().FindAll(a => a != request.Account && a.Player.Pid != 0 && a.Heroes.Count > 0);
                System.Func<Account, long> gap = a => System.Math.Abs(a.Currency((int)PlayerAttType.player_arena_point) - points);
                nearest.Sort((a, b) => gap(a) != gap(b) ? gap(a).CompareTo(gap(b)) : a.Player.Pid.CompareTo(b.Player.Pid));
                request.Account.PlayoffRivals = nearest.GetRange(0, System.Math.Min(5, nearest.Count)).ConvertAll(a => a.Player.Pid);
                request.Account.PlayoffRivalsSeason = season;
            }
            SCGetArenaEnemy ret = Request.New<SCGetArenaEnemy>(MessageID.SCGetArenaEnemy);
            foreach (Account rival in request.Account.PlayoffRivals.ConvertAll(this.Accounts.ByPid))
            {
                ArenaPlayoffEnemy enemy = Request.New<ArenaPlayoffEnemy>(MessageID.ArenaPlayoffEnemy);
                enemy.SetId(rival.Player.Pid.ToString());
                int wins;
                request.Account.PlayoffWins.TryGetValue(rival.Player.Pid, out wins);
                enemy.SetStar(System.Math.Min(wins, 3));
                enemy.SetPoint((int)rival.Currency((int)PlayerAttType.player_arena_point));
                ret.AddEnemys(enemy);
            }
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The asked playoff rivals (by player id): each one's name, head, level and force, and its arena lineup with its pet.
        /// </summary>
        [Handles(MessageID.CSGetEnemyLineup)]
        private void GetEnemyLineup(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetEnemyLineup ret = Request.New<SCGetEnemyLineup>(MessageID.SCGetEnemyLineup);
            foreach (string id in request.Message<CSGetEnemyLineup>().IdsList)
            {
                int pid;
                Account rival = int.TryParse(id, out pid) ? this.Accounts.ByPid(pid) : null;
                if (rival == null)
                {
                    continue;
                }
                PlayerObjInfo player = Request.New<PlayerObjInfo>(MessageID.PlayerObjInfo);
                player.SetPid(pid);
                player.SetName(rival.Player.NickName ?? string.Empty);
                player.SetHead((int)rival.Currency((int)PlayerAttType.player_icon));
                player.SetLevel(rival.Player.Level);
                player.SetMaxFight((int)Force(rival));
                ArenaPlayoffLineup lineup = Request.New<ArenaPlayoffLineup>(MessageID.ArenaPlayoffLineup);
                lineup.SetId(id);
                lineup.SetPInfo(player);
                HeroLineup held = Lineup(rival, (int)LineupType.LINEUP_ARENA);
                // its pet, as the arena's room gives it
                held.SetArtifactInfo(ChosenArtifact(rival, null));
                lineup.SetLineup(held);
                ret.AddLineups(lineup);
            }
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The arena rewards waiting to be taken, of the asked types (RewardType): each a record
        /// of its time, its type and what the client reads of it (RW_danID, RW_rank, RW_rewardID,
        /// RW_starNum).
        /// </summary>
        [Handles(MessageID.CSGetRewardRecord)]
        private void GetRewardRecord(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            IList<int> types = request.Message<CSGetRewardRecord>().TypesList;
            SCGetRewardRecord ret = Request.New<SCGetRewardRecord>(MessageID.SCGetRewardRecord);
            foreach (RewardRecordInfo record in request.Account.ArenaRewards.FindAll(r => types.Contains(r.type)))
            {
                ret.AddReward(record);
            }
            ret.canGetWeeklyReward = 0;
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// A waiting arena reward taken, once: the day's and the dan's by the dan's ArenaCfg
        /// rewardId, the best rank's by its hisRewardId, the stronger challenge's day by its
        /// RW_rewardID (JsonRward rows), the playoffs' by the group's ArenaPlayOffs items for each
        /// star won.
        /// </summary>
        [Handles(MessageID.CSGetRewardNG)]
        private void GetRewardNG(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            RewardRecordInfo asked = request.Message<CSGetRewardNG>().Record;
            SCGetRewardNG ret = Request.New<SCGetRewardNG>(MessageID.SCGetRewardNG);
            Account account = request.Account;
            RewardRecordInfo record = account.ArenaRewards.Find(r => r.type == asked.type && r.recordTime == asked.recordTime);
            if (record == null)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            account.ArenaRewards.Remove(record);
            Newtonsoft.Json.Linq.JObject content = Newtonsoft.Json.Linq.JObject.Parse(record.recordJson);
            Reward reward = new Reward(account);
            ArenaCfg dan = Tables.Get<ArenaCfg>(content.Value<int>("RW_danID"));
            int rewards = 0;
            switch ((RewardType)record.type)
            {
                case RewardType.RW_ARENA_HIS:
                    rewards = dan == null ? 0 : dan.hisRewardId;
                    break;
                case RewardType.RW_STRONG_DAY:
                    rewards = content.Value<int>("RW_rewardID");
                    break;
                case RewardType.RW_ARENA_PLAYOFF:
                    int group = (int)account.Currency((int)PlayerAttType.player_arena_playeroff_group);
                    ArenaPlayOffs playoffs = Tables.Get<ArenaPlayOffs>(group);
                    int[] items = playoffs == null ? new int[0] : group == 2 ? playoffs.Arena_Reward_2 : group == 3 ? playoffs.Arena_Reward_3 : playoffs.ArenaReward_1;
                    int[] counts = playoffs == null ? new int[0] : group == 2 ? playoffs.Number2 : group == 3 ? playoffs.Number3 : playoffs.Number;
                    for (int i = 0; i < items.Length && i < counts.Length; i++)
                    {
                        reward.Item(items[i], counts[i] * content.Value<int>("RW_starNum"));
                    }
                    break;
                default:
                    rewards = dan == null ? 0 : dan.rewardId;
                    break;
            }
            JsonRward paid = Tables.Get<JsonRward>(rewards);
            Give(reward, paid == null ? null : paid.Rewards);
            ret.SetReward(reward.Message);
            ret.SetRecord(record);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// What a paid arena fight earns toward the arena's rewards: a point race counts the
        /// day's wins and losses, and its ConstDefinition 297th win of the day earns the day's
        /// reward of the player's dan and opens the day's stronger challenge, whose points a
        /// point race moves while it is on; a playoff win that is a new star (three a rival) adds a
        /// star to the playoffs' reward waiting.
        /// </summary>
        public void ArenaRewardsEarned(ArenaRoom room, bool won, SCArenaPayoff ret)
        {
            Account account = room.Player;
            if (room.Channel == (int)ArenaType.POINTRACE)
            {
                int count = (int)(won ? PlayerAttType.player_arena_point_daywin : PlayerAttType.player_arena_point_dayfail);
                account.Currencies[count] = account.Currency(count) + 1;
                ret.AddAtts(PlayerAttribute(account, count));
                int state = (int)PlayerAttType.player_arena_stronger_state, strong = (int)PlayerAttType.player_arena_stronger_points;
                if (won && account.Currency(count) == Tables.Const(297))
                {
                    this.ArenaRewardRecord(account, RewardType.RW_ARENA_DAY, 1);
                    if (account.Currency(state) == (int)ArenaStrongerState.trigger_off)
                    {
                        account.Currencies[state] = (int)ArenaStrongerState.trigger_open;
                        ret.AddAtts(PlayerAttribute(account, state));
                    }
                }
                if (account.Currency(state) == (int)ArenaStrongerState.trigger_init)
                {
                    account.Currencies[strong] = won ? account.Currency(strong) + ArenaWinPoints : System.Math.Max(0, account.Currency(strong) - ArenaLossPoints);
                    ret.AddAtts(PlayerAttribute(account, strong));
                }
            }
            else if (room.Channel == (int)ArenaType.PLAYOFF && won && account.PlayoffWins[room.Rival.Player.Pid] <= 3)
            {
                RewardRecordInfo stars = account.ArenaRewards.Find(r => r.type == (int)RewardType.RW_ARENA_PLAYOFF);
                int held = stars == null ? 0 : Newtonsoft.Json.Linq.JObject.Parse(stars.recordJson).Value<int>("RW_starNum");
                account.ArenaRewards.Remove(stars);
                this.ArenaRewardRecord(account, RewardType.RW_ARENA_PLAYOFF, held + 1);
            }
        }

        private void ArenaRewardRecord(Account account, RewardType type, int stars)
        {
            RewardRecordInfo record = Request.New<RewardRecordInfo>(MessageID.RewardRecordInfo);
            record.SetTime(Server.Now.ToUnixTimeMilliseconds());
            record.SetType((int)type);
            Newtonsoft.Json.Linq.JObject content = new Newtonsoft.Json.Linq.JObject();
            content["RW_danID"] = account.Currency((int)PlayerAttType.player_arena_dan);
            content["RW_rank"] = this.ArenaRank(account);
            content["RW_starNum"] = stars;
            record.SetContent(content.ToString(Newtonsoft.Json.Formatting.None));
            account.ArenaRewards.Add(record);
        }

        /// <summary>
        /// The day's stronger challenge (player_arena_stronger_state, as ArenaStrongerState): the
        /// day's ConstDefinition 297th point-race win opens it (trigger_open); switched on
        /// (trigger_init) the point races also move its own points (player_arena_stronger_points,
        /// its list arena_rank_strong), switched off (trigger_close) they leave them; a type of -1
        /// asks the state as it is. It closes (trigger_off), its points none, at the day's reset.
        /// </summary>
        [Handles(MessageID.CSOpenStrongerPoint)]
        private void OpenStrongerPoint(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            int asked = request.Message<CSOpenStrongerPoint>().CType;
            SCOpenStrongerPoint ret = Request.New<SCOpenStrongerPoint>(MessageID.SCOpenStrongerPoint);
            Account account = request.Account;
            int state = (int)PlayerAttType.player_arena_stronger_state;
            if (asked != -1 && account.Currency(state) == (int)ArenaStrongerState.trigger_off)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            if (asked != -1)
            {
                account.Currencies[state] = (int)(asked == (int)ArenaStrongerState.trigger_open ? ArenaStrongerState.trigger_init : ArenaStrongerState.trigger_close);
            }
            ret.AddAtt(PlayerAttribute(account, state));
            ret.AddAtt(PlayerAttribute(account, (int)PlayerAttType.player_arena_stronger_points));
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The player's recent battles, newest first: the gods wars' when asked for them (ArenaType
        /// GODSWARS), else the arena's (the arena window asks for BattleType.ARENA).
        /// </summary>
        [Handles(MessageID.CSGetBR)]
        private void GetBattleRecords(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            int type = request.Message<CSGetBR>().ArenaType;
            SCGetBR ret = Request.New<SCGetBR>(MessageID.SCGetBR);
            foreach (BRInfo record in request.Account.BattleRecords.FindAll(r => (r.arenaType == (int)ArenaType.GODSWARS) == (type == (int)ArenaType.GODSWARS)))
            {
                ret.AddBrInfos(record);
            }
            ret.SetRetCode(0);
            request.Reply(ret);
        }
}
}
