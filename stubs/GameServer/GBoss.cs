// Stand-in for the game's server: the machine beast's boss (SociatyMachineBeast's boss, the
// MachineBeastBossWindow). Its level is the guild's beast level (at most the last SocWorldBoss row);
// members sign up for it; a manager sets its time and level by the guild's command manager_gboss; at
// that time, on the server's clock, the boss opens with its SocWorldBoss row's hit points and each
// member online is told (the boss's state, and the guild's command open_gboss, whose result asks the
// player to fight it). Members enter its fight (CSEnterGBoss): each second the fighters alive hit it and
// now and then it strikes one down, who comes back by a revive; it ends beaten at 0 hit points or winning at
// the fight's end, each fighter mailed the reward of its rank.
namespace GameServer
{
    using System.Collections.Generic;
    using System.Linq;
    using com.elvitix.mo.message;
    using ElviTix.TableUtility;

    /// <summary>A guild's boss: its time (ms, 0 unset), its level, state and hit points, who signed up.</summary>
    public class GangBoss
    {
        public long OpenAt;
        public int Level;
        public GBossState State = GBossState.NONE;
        public long Life;
        public List<int> SignedUp = new List<int>();
        /// <summary>The fight's end, the fighters' next hits and the boss's next strike (ms).</summary>
        public long EndAt, NextHit, NextStrike;
        public Dictionary<int, BossFighter> Fighters = new Dictionary<int, BossFighter>();
    }

    /// <summary>A member in the boss's fight: its hero, damage, state, revives and raised attacks.</summary>
    public class BossFighter
    {
        public int Pid, Hero, Total, Max, Revives, Raises;
        public GBChgState State;
        public long LastDied, RaiseAt;
    }

    public partial class Server
    {
        /// <summary>The reply code of a second sign-up (MachineBeastBossWindow.HandleGBossSignUp).</summary>
        private const int SignedUpAlready = 5853;
        /// <summary>Each guild's boss, by the guild's id.</summary>
        public readonly Dictionary<int, GangBoss> Bosses = new Dictionary<int, GangBoss>();
        private System.Threading.Timer bossClock;

        private GangBoss BossOf(Gang gang)
        {
            GangBoss boss;
            if (!this.Bosses.TryGetValue(gang.Id, out boss))
            {
                boss = new GangBoss();
                this.Bosses[gang.Id] = boss;
            }
            return boss;
        }

        /// <summary>The highest boss level the guild may choose: its beast's, at most the table's last.</summary>
        private static int BossLevel(Gang gang)
        {
            int level = gang.BeastLevel;
            while (level > 1 && Tables.Get<SocWorldBoss>(level) == null)
            {
                level--;
            }
            return level;
        }

        /// <summary>The boss's part of the beast's message: its time, state, level chosen and sign-ups.</summary>
        private void BossOfBeast(Gang gang, BeastInfo beast)
        {
            GangBoss boss = this.BossOf(gang);
            beast.BossOpen = boss.OpenAt;
            beast.BossState = (int)boss.State;
            beast.Dif = boss.Level;
            beast.SignUp = string.Join(",", boss.SignedUp);
        }

        private GWBossInfo BossMessage(Gang gang)
        {
            GangBoss boss = this.BossOf(gang);
            GWBossInfo info = Request.New<GWBossInfo>(MessageID.GWBossInfo);
            info.SetBossID(boss.State == GBossState.START ? boss.Level : BossLevel(gang));
            info.SetBossState((int)boss.State);
            info.SetCurBlood(boss.Life);
            return info;
        }

        /// <summary>
        /// The guild's boss: its level, state and hit points.
        /// </summary>
        [Handles(MessageID.CSGetGBoss)]
        private void GetGBoss(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetGBoss ret = Request.New<SCGetGBoss>(MessageID.SCGetGBoss);
            Gang gang = this.GangOf(request.Account);
            ret.RetCode = gang == null ? Refused : 0;
            if (gang != null)
            {
                ret.SetBossInfo(this.BossMessage(gang));
            }
            request.Reply(ret);
        }

        /// <summary>
        /// A member signs up for the boss before it opens, once.
        /// </summary>
        [Handles(MessageID.CSGBossSignUp)]
        private void GBossSignUp(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGBossSignUp ret = Request.New<SCGBossSignUp>(MessageID.SCGBossSignUp);
            Gang gang = this.GangOf(request.Account);
            GangBoss boss = gang == null ? null : this.BossOf(gang);
            int pid = request.Account.Player.Pid;
            ret.RetCode = boss == null || boss.State == GBossState.START ? Refused : boss.SignedUp.Contains(pid) ? SignedUpAlready : 0;
            if (ret.RetCode == 0)
            {
                boss.SignedUp.Add(pid);
            }
            request.Reply(ret);
        }

        /// <summary>
        /// manager_gboss: the boss's level ("dif", 1 to the guild's) and time ("openTime", ms, still to
        /// come), while no boss is open; the members are told the beast with its boss.
        /// </summary>
        private bool SetBoss(Gang gang, Newtonsoft.Json.Linq.JObject param)
        {
            GangBoss boss = this.BossOf(gang);
            int level = param["dif"] == null ? 0 : (int)param["dif"];
            long openAt = param["openTime"] == null ? 0 : (long)(double)param["openTime"];
            if (boss.State == GBossState.START || level < 1 || level > BossLevel(gang) || openAt <= Now.ToUnixTimeMilliseconds())
            {
                return false;
            }
            boss.Level = level;
            boss.OpenAt = openAt;
            boss.State = GBossState.NONE;
            this.StartClock();
            this.TellBeast(gang);
            return true;
        }

        /// <summary>The server's clock, ticking each second from the first boss set or guild signed up for the battle.</summary>
        private void StartClock()
        {
            if (this.bossClock == null)
            {
                this.bossClock = new System.Threading.Timer(_ => this.BossClock(), null, 1000, 1000);
            }
        }

        /// <summary>Each second: a boss whose time has come opens; a guild battle round whose fight is over is settled.</summary>
        private void BossClock()
        {
            lock (this.Accounts)
            {
                this.TodaysBattle();
                long now = Now.ToUnixTimeMilliseconds();
                foreach (Gang gang in this.Accounts.Gangs.Values)
                {
                    GangBoss boss;
                    if (this.Bosses.TryGetValue(gang.Id, out boss) && boss.State == GBossState.NONE && boss.OpenAt != 0 && boss.OpenAt <= now)
                    {
                        this.OpenBoss(gang, boss);
                    }
                    else if (boss != null && boss.State == GBossState.START)
                    {
                        this.Fight(gang, boss, now);
                    }
                }
            }
        }

        private void OpenBoss(Gang gang, GangBoss boss)
        {
            SocWorldBoss row = Tables.Get<SocWorldBoss>(boss.Level);
            boss.State = GBossState.START;
            boss.Life = row == null ? 0 : row.HealthPoint;
            long now = Now.ToUnixTimeMilliseconds();
            boss.EndAt = now + Tables.Const(90) * 1000L;
            boss.NextHit = now;
            boss.NextStrike = now + (row == null ? 0 : row.BossTired) * 1000L;
            SCUpdGWBossInfo update = Request.New<SCUpdGWBossInfo>(MessageID.SCUpdGWBossInfo);
            update.BossInfo = this.BossMessage(gang);
            SCGangCMD opened = Request.New<SCGangCMD>(MessageID.SCGangCMD);
            GangCMDResult result = Request.New<GangCMDResult>(MessageID.GangCMDResult);
            result.id = (int)GangCMDID.open_gboss;
            result.result = 0;
            opened.AddCmdRets(result);
            opened.RetCode = 0;
            foreach (int pid in gang.Members)
            {
                Account member = this.Accounts.ByPid(pid);
                this.Push(member, ChatLink, update);
                this.Push(member, ChatLink, opened);
            }
        }

        /// <summary>The fighter's line in the fight's messages: its damage, hero and state.</summary>
        private static GBossChgInfo Chg(BossFighter fighter)
        {
            GBossChgInfo info = Request.New<GBossChgInfo>(MessageID.GBossChgInfo);
            info.SetPid(fighter.Pid);
            info.SetTotalHurt(fighter.Total);
            info.SetHeroID(fighter.Hero);
            info.SetState((int)fighter.State);
            info.playerMax = fighter.Max;
            return info;
        }

        private SCUpdChgInfo ChgMessage(params BossFighter[] fighters)
        {
            SCUpdChgInfo update = Request.New<SCUpdChgInfo>(MessageID.SCUpdChgInfo);
            foreach (BossFighter fighter in fighters)
            {
                update.AddChgInfo(Chg(fighter));
            }
            return update;
        }

        /// <summary>Tells each fighter of the boss (but the one left out) the message.</summary>
        private void TellFighters(GangBoss boss, PacketDistributed message, int except = 0)
        {
            foreach (int pid in boss.Fighters.Keys)
            {
                if (pid != except)
                {
                    this.Push(this.Accounts.ByPid(pid), ChatLink, message);
                }
            }
        }

        /// <summary>The hero a member fights the boss with: the first of its copy lineup, else its first hero.</summary>
        private static int BossHero(Account account)
        {
            string lineup;
            account.Lineups.TryGetValue((int)LineupType.LINEUP_COPY, out lineup);
            foreach (string cell in (lineup ?? string.Empty).Split('|', ','))
            {
                int id;
                if (int.TryParse(cell, out id) && account.Heroes.ContainsKey(id))
                {
                    return id;
                }
            }
            return account.Heroes.Count == 0 ? 0 : System.Linq.Enumerable.Min(account.Heroes.Keys);
        }

        /// <summary>A ConstDefinition row's prices (its text, comma-separated), the one at that count of buys (the last past its end).</summary>
        private static int Price(int row, int count)
        {
            ConstDefinition prices = Tables.Get<ConstDefinition>(row);
            string[] cells = prices == null ? new string[0] : prices.Column3.Split(',');
            return cells.Length == 0 ? 0 : int.Parse(cells[System.Math.Min(count, cells.Length - 1)]);
        }

        /// <summary>
        /// A member enters the open boss's fight (alive, with its hero; again as it stands): the boss,
        /// every fighter's damage and state, its own revives and raised attacks, and the fight's end.
        /// The other fighters are told of a new one.
        /// </summary>
        [Handles(MessageID.CSEnterGBoss)]
        private void EnterGBoss(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCEnterGBoss ret = Request.New<SCEnterGBoss>(MessageID.SCEnterGBoss);
            Gang gang = this.GangOf(request.Account);
            GangBoss boss = gang == null ? null : this.BossOf(gang);
            if (boss == null || boss.State != GBossState.START)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            int pid = request.Account.Player.Pid;
            BossFighter me;
            if (!boss.Fighters.TryGetValue(pid, out me))
            {
                me = new BossFighter { Pid = pid, Hero = BossHero(request.Account), State = GBChgState.ALIVE };
                boss.Fighters[pid] = me;
                this.TellFighters(boss, this.ChgMessage(me), pid);
            }
            ret.RetCode = 0;
            ret.SetBossInfo(this.BossMessage(gang));
            foreach (BossFighter fighter in boss.Fighters.Values)
            {
                ret.AddChgInfo(Chg(fighter));
            }
            GBossChgExtend mine = Request.New<GBossChgExtend>(MessageID.GBossChgExtend);
            mine.SetPid(pid);
            mine.SetReviveCount(me.Revives);
            mine.SetAddAtkCount(me.Raises);
            mine.SetLastDiedTime(me.LastDied);
            mine.SetCanAddAtkTime(me.RaiseAt);
            ret.SetMyInfo(mine);
            ret.SetEndTime(boss.EndAt);
            request.Reply(ret);
        }

        private BossFighter FighterOf(Account account)
        {
            Gang gang = this.GangOf(account);
            BossFighter fighter = null;
            if (gang != null && this.BossOf(gang).State == GBossState.START)
            {
                this.BossOf(gang).Fighters.TryGetValue(account.Player.Pid, out fighter);
            }
            return fighter;
        }

        /// <summary>
        /// A fallen fighter comes back: free once ConstDefinition 89's seconds have passed since its
        /// death (type 0), before that for diamonds (type 1: ConstDefinition 93's price by its revives).
        /// </summary>
        [Handles(MessageID.CSRevive)]
        private void Revive(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSRevive asked = request.Message<CSRevive>();
            SCRevive ret = Request.New<SCRevive>(MessageID.SCRevive);
            Account account = request.Account;
            BossFighter me = this.FighterOf(account);
            bool early = me != null && Now.ToUnixTimeMilliseconds() - me.LastDied < Tables.Const(89) * 1000L;
            if (me == null || me.State != GBChgState.DIED || (early && asked.Type != 1))
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            if (early)
            {
                if (!account.Pay((int)PlayerAttType.player_diamond, Price(93, me.Revives)))
                {
                    ret.SetRetCode(Refused);
                    request.Reply(ret);
                    return;
                }
                me.Revives++;
                ret.AddCostedAtt(PlayerAttribute(account, (int)PlayerAttType.player_diamond));
            }
            me.State = GBChgState.ALIVE;
            ret.SetRetCode(0);
            ret.SetReviveCount(me.Revives);
            request.Reply(ret);
            this.TellFighters(this.BossOf(this.GangOf(account)), this.ChgMessage(me));
        }

        /// <summary>
        /// The fighter's attack raised for coins (ConstDefinition 94's price by its raises), each
        /// raise adding ConstDefinition 95's share to its hits, at most once in ConstDefinition 96's seconds.
        /// </summary>
        [Handles(MessageID.CSAdvanceATK)]
        private void AdvanceATK(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCAdvanceATK ret = Request.New<SCAdvanceATK>(MessageID.SCAdvanceATK);
            Account account = request.Account;
            BossFighter me = this.FighterOf(account);
            long now = Now.ToUnixTimeMilliseconds();
            if (me == null || now < me.RaiseAt || !account.Pay((int)PlayerAttType.player_coin, Price(94, me.Raises)))
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            me.Raises++;
            me.RaiseAt = now + Tables.Const(96) * 1000L;
            ret.SetRetCode(0);
            ret.SetAddAtkCount(me.Raises);
            ret.AddCostedAtt(PlayerAttribute(account, (int)PlayerAttType.player_coin));
            ret.SetCanAddAtkTime(me.RaiseAt);
            request.Reply(ret);
        }

        /// <summary>The fighter takes another of its heroes into the fight; the fighters are told.</summary>
        [Handles(MessageID.CSChgHero)]
        private void ChgHero(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSChgHero asked = request.Message<CSChgHero>();
            BossFighter me = this.FighterOf(request.Account);
            if (me != null && request.Account.Heroes.ContainsKey(asked.HeroID))
            {
                me.Hero = asked.HeroID;
            }
            if (me != null)
            {
                this.TellFighters(this.BossOf(this.GangOf(request.Account)), this.ChgMessage(me));
            }
        }

        /// <summary>A fighter's words in the fight: the other fighters have them.</summary>
        [Handles(MessageID.CSGBossMsg)]
        private void GBossMsg(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGBossMsg asked = request.Message<CSGBossMsg>();
            BossFighter me = this.FighterOf(request.Account);
            if (me == null)
            {
                return;
            }
            SCGBossMsg said = Request.New<SCGBossMsg>(MessageID.SCGBossMsg);
            asked.Msg.SetSender(me.Pid);
            said.SetMsg(asked.Msg);
            this.TellFighters(this.BossOf(this.GangOf(request.Account)), said, me.Pid);
        }

        /// <summary>
        /// The open boss's second: every SocWorldBoss row's TimeInterval seconds each fighter alive
        /// hits it (its hero's level times the row's Damage, raised by its raises), every BossTired
        /// seconds it strikes a fighter alive down; at 0 hit points it is beaten, at the fight's end
        /// (ConstDefinition 90's seconds) it has won.
        /// </summary>
        private void Fight(Gang gang, GangBoss boss, long now)
        {
            SocWorldBoss row = Tables.Get<SocWorldBoss>(boss.Level);
            List<BossFighter> alive = boss.Fighters.Values.Where(f => f.State == GBChgState.ALIVE).ToList();
            if (now >= boss.NextHit)
            {
                boss.NextHit = now + System.Math.Max(1, row.TimeInterval) * 1000L;
                ConstDefinition raise = Tables.Get<ConstDefinition>(95);
                foreach (BossFighter fighter in alive)
                {
                    Account account = this.Accounts.ByPid(fighter.Pid);
                    Hero hero;
                    int level = account.Heroes.TryGetValue(fighter.Hero, out hero) ? hero.Level : 1;
                    int hit = (int)(level * row.Damage * (1 + (raise == null ? 0 : raise.Column1) * fighter.Raises));
                    hit = (int)System.Math.Min(hit, boss.Life);
                    boss.Life -= hit;
                    fighter.Total += hit;
                    fighter.Max = System.Math.Max(fighter.Max, hit);
                    SCAtkBoss attack = Request.New<SCAtkBoss>(MessageID.SCAtkBoss);
                    attack.SetAttacker(Chg(fighter));
                    attack.SetCurBlood(boss.Life);
                    this.TellFighters(boss, attack);
                    if (boss.Life <= 0)
                    {
                        this.EndBoss(gang, boss, GBossState.WIN);
                        return;
                    }
                }
            }
            if (now >= boss.NextStrike)
            {
                boss.NextStrike = now + System.Math.Max(1, row.BossTired) * 1000L;
                if (alive.Count > 0)
                {
                    BossFighter struck = alive[this.Random.Next(alive.Count)];
                    struck.State = GBChgState.DIED;
                    struck.LastDied = now;
                    SCAtkChg strike = Request.New<SCAtkChg>(MessageID.SCAtkChg);
                    strike.AddPids(struck.Pid);
                    strike.SetAtkTime(now);
                    this.TellFighters(boss, strike);
                    this.TellFighters(boss, this.ChgMessage(struck));
                }
            }
            if (now >= boss.EndAt)
            {
                this.EndBoss(gang, boss, GBossState.FAIL);
            }
        }

        /// <summary>
        /// The fight's end: each member is told the boss's state, and each fighter mailed its
        /// SocWorldBoss row's reward (JsonRward, of rank rewards when it won, else of the beaten
        /// boss's) by its stage of ConstDefinition 137's ranks; one of no damage has the last stage.
        /// </summary>
        private void EndBoss(Gang gang, GangBoss boss, GBossState state)
        {
            SocWorldBoss row = Tables.Get<SocWorldBoss>(boss.Level);
            boss.State = state;
            SCUpdGWBossInfo update = Request.New<SCUpdGWBossInfo>(MessageID.SCUpdGWBossInfo);
            update.BossInfo = this.BossMessage(gang);
            foreach (int pid in gang.Members)
            {
                this.Push(this.Accounts.ByPid(pid), ChatLink, update);
            }
            List<BossFighter> ranked = boss.Fighters.Values.OrderByDescending(f => f.Total).ToList();
            int[] stages = (Tables.Get<ConstDefinition>(137) == null ? string.Empty : Tables.Get<ConstDefinition>(137).Column3).Split(',').Select(int.Parse).ToArray();
            for (int i = 0; i < ranked.Count; i++)
            {
                // the stage of the last bound the rank reaches (MachineBeastBossSummary.RankToStage)
                int stage = ranked[i].Total == 0 ? stages.Length - 1 : System.Math.Max(0, stages.Count(bound => bound <= i + 1) - 1);
                int[] rewards = state == GBossState.WIN ? row.ruleRewardBossWinId : row.ruleRewardId;
                JsonRward reward = Tables.Get<JsonRward>(rewards[System.Math.Min(stage, rewards.Length - 1)]);
                Dictionary<int, int> items = new Dictionary<int, int>();
                foreach (Newtonsoft.Json.Linq.JToken token in reward == null ? new Newtonsoft.Json.Linq.JArray() : reward.Rewards)
                {
                    items[(int)token["id"]] = (int)token["count"];
                }
                this.SendMail(this.Accounts.ByPid(ranked[i].Pid), "The machine beast's boss: your rank " + (i + 1), items);
            }
            boss.Fighters.Clear();
            boss.SignedUp.Clear();
            boss.OpenAt = 0;
        }
    }
}
