// Stand-in for the game's server: the machine beast's boss (SociatyMachineBeast's boss, the
// MachineBeastBossWindow). Its level is the guild's beast level (at most the last SocWorldBoss row);
// members sign up for it; a manager sets its time and level by the guild's command manager_gboss; at
// that time, on the server's clock, the boss opens with its SocWorldBoss row's hit points and each
// member online is told (the boss's state, and the guild's command open_gboss, whose result asks the
// player to fight it). The fight itself (CSEnterGBoss and what follows) is not answered yet.
namespace GameServer
{
    using System.Collections.Generic;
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
            ret.RetCode = boss == null || boss.State != GBossState.NONE ? Refused : boss.SignedUp.Contains(pid) ? SignedUpAlready : 0;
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
            if (this.bossClock == null)
            {
                this.bossClock = new System.Threading.Timer(_ => this.BossClock(), null, 1000, 1000);
            }
            this.TellBeast(gang);
            return true;
        }

        /// <summary>Each second: a boss whose time has come opens.</summary>
        private void BossClock()
        {
            lock (this.Accounts)
            {
                long now = Now.ToUnixTimeMilliseconds();
                foreach (Gang gang in this.Accounts.Gangs.Values)
                {
                    GangBoss boss;
                    if (this.Bosses.TryGetValue(gang.Id, out boss) && boss.State == GBossState.NONE && boss.OpenAt != 0 && boss.OpenAt <= now)
                    {
                        this.OpenBoss(gang, boss);
                    }
                }
            }
        }

        private void OpenBoss(Gang gang, GangBoss boss)
        {
            SocWorldBoss row = Tables.Get<SocWorldBoss>(boss.Level);
            boss.State = GBossState.START;
            boss.Life = row == null ? 0 : row.HealthPoint;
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

        private void TellBeast(Gang gang)
        {
            SCGetBeast beast = this.BeastMessage(gang);
            foreach (int pid in gang.Members)
            {
                this.Push(this.Accounts.ByPid(pid), ChatLink, beast);
            }
        }
    }
}
