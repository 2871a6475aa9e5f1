// Stand-in for the game's server: battles in copies. Entering a copy (CSEnterCopy) hands out its
// monster groups from the client's DungeonSchedule and MonsterGroup tables and takes its energy;
// the result (CSCopyPayoff) of the battle entered keeps the copy's best rating, gives the rewards
// of a win and opens the next copy; CSGetCopyInfo tells a chapter's copies as the account holds them;
// CSProCopyReset buys a copy's daily count again.
namespace GameServer
{
    using System.Collections.Generic;
    using com.elvitix.mo.message;
    using ElviTix.TableUtility;

    public partial class Server
    {
        /// <summary>
        /// Result codes from the client's message table: a refused request (no such copy, nothing
        /// to take, already taken), too few items, too little energy (the sweep opens the store).
        /// </summary>
        public const int Refused = 5002;
        public const int NotEnoughItems = 5057;
        public const int NotEnoughEnergy = 5063;
        /// <summary>
        /// The copy ratings of GGameLogic: not played, failed, one to three stars.
        /// </summary>
        private const int NotPlayed = 1;
        private const int Failed = 2;
        private const int OneStar = 3;
        /// <summary>No resets left today (MsgConfig 43), too few diamonds (MsgConfig 242), and the
        /// resets' prices (ConstDefinition 59).</summary>
        private const int NoPurchasesLeft = 43;
        private const int NotEnoughDiamondsForReset = 242;
        private const int ResetPrices = 59;

        /// <summary>
        /// A copy is open once the account has a record of it, or when no copy names it as next
        /// (the first copy of a chain).
        /// </summary>
        private static bool Opened(Account account, int copyId)
        {
            if (account.Copies.ContainsKey(copyId))
            {
                return true;
            }
            foreach (TableBase row in Tables.All<DungeonSchedule>().Values)
            {
                if (((DungeonSchedule)row).nextCopy == copyId)
                {
                    return false;
                }
            }
            return true;
        }

        [Handles(MessageID.CSEnterCopy)]
        private void EnterCopy(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSEnterCopy asked = request.Message<CSEnterCopy>();
            SCEnterCopyRet ret = Request.New<SCEnterCopyRet>(MessageID.SCEnterCopyRet);
            Account account = request.Account;
            DungeonSchedule copy = Tables.Get<DungeonSchedule>(asked.Copyid);
            if (copy == null || !Opened(account, asked.Copyid) || !ActivityCopyOpen(account, asked.Copyid) || (copy.timesPerDay > 0 && account.Copy(asked.Copyid).TimesToday >= copy.timesPerDay))
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            foreach (int heroId in asked.HerolistList)
            {
                if (!account.Heroes.ContainsKey(heroId))
                {
                    ret.RetCode = Refused;
                    request.Reply(ret);
                    return;
                }
            }
            if (!account.Pay((int)PlayerAttType.player_energy, copy.energy))
            {
                ret.RetCode = NotEnoughEnergy;
                request.Reply(ret);
                return;
            }
            account.Copy(asked.Copyid);
            account.InBattle = asked.Copyid;
            foreach (int groupId in copy.monsterGroups)
            {
                MonsterGroup group = Tables.Get<MonsterGroup>(groupId);
                if (group == null)
                {
                    continue;
                }
                CopyMonsterGroup monsters = Request.New<CopyMonsterGroup>(MessageID.CopyMonsterGroup);
                monsters.SetMonsterAI(group.m_ai);
                foreach (int monsterId in group.MonsterIds)
                {
                    if (monsterId == 0)
                    {
                        break;
                    }
                    CopyMonsterInfo monster = Request.New<CopyMonsterInfo>(MessageID.CopyMonsterInfo);
                    monster.MonsterID = monsterId;
                    monsters.AddMonsterList(monster);
                }
                ret.AddMonsterGroupList(monsters);
            }
            ret.AddPlayerAttArray(PlayerAttribute(account, (int)PlayerAttType.player_energy));
            ret.RetCode = 0;
            request.Reply(ret);
        }

        [Handles(MessageID.CSCopyPayoff)]
        private void CopyPayoff(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSCopyPayoff asked = request.Message<CSCopyPayoff>();
            SCCopyPayoffRet ret = Request.New<SCCopyPayoffRet>(MessageID.SCCopyPayoffRet);
            Account account = request.Account;
            DungeonSchedule table = Tables.Get<DungeonSchedule>(asked.Copyid);
            if (table == null || account.InBattle != asked.Copyid)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            account.InBattle = 0;
            Copy copy = account.Copy(asked.Copyid);
            Reward reward = new Reward(account);
            bool activityRun = false;
            if (asked.Result >= OneStar)
            {
                copy.TimesToday++;
                activityRun = CountActivityRun(account, asked.Copyid);
                copy.Star = System.Math.Max(copy.Star, System.Math.Min(asked.Result, ThreeStars));
                // the copies won today, counted in the task data (DS_3; MissionBase 4 asks for it)
                account.DSData[3]++;
                ret.AddSDatas(TaskData("DS_3", account.DSData[3]));
                this.WinReward(reward, table);
                this.ClearNest(account, asked.Copyid);
                int floor = ClimbTower(account, asked.Copyid, asked.HasLadderinfo ? asked.Ladderinfo.Time : 0);
                if (floor != 0)
                {
                    ret.newTowerLayer = floor;
                }
                if (table.nextCopy != 0 && !account.Copies.ContainsKey(table.nextCopy))
                {
                    account.Copy(table.nextCopy);
                    ret.AddUnlockCopyList(table.nextCopy);
                }
            }
            else if (copy.Star == NotPlayed)
            {
                copy.Star = Failed;
            }
            ret.Reward = reward.Message;
            ret.RetCode = 0;
            request.Reply(ret);
            if (activityRun)
            {
                // the activity copy's runs left, as the state tells them
                request.Reply(ActivityState(account));
            }
        }

        [Handles(MessageID.CSGetCopyInfo)]
        private void GetCopyInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGetCopyInfo asked = request.Message<CSGetCopyInfo>();
            SCGetCopyInfoRet ret = Request.New<SCGetCopyInfoRet>(MessageID.SCGetCopyInfoRet);
            foreach (TableBase row in Tables.All<DungeonSchedule>().Values)
            {
                if (((DungeonSchedule)row).chapterId != asked.Charptedid || !Opened(request.Account, row.DropID))
                {
                    continue;
                }
                ret.AddCopyInfoList(CopyState(request.Account, row.DropID));
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// Each copy's state at its id, as the client's FBData reads it: 0 locked, else the rating
        /// (1 open and not played, 2 failed, 3 to 5 for one to three stars).
        /// </summary>
        public static byte[] CopyStates(Account account)
        {
            int last = 0;
            foreach (int id in Tables.All<DungeonSchedule>().Keys)
            {
                last = System.Math.Max(last, id);
            }
            byte[] states = new byte[last + 1];
            foreach (int id in Tables.All<DungeonSchedule>().Keys)
            {
                Copy copy;
                account.Copies.TryGetValue(id, out copy);
                states[id] = (byte)(copy != null ? copy.Star : Opened(account, id) ? NotPlayed : 0);
            }
            return states;
        }

        /// <summary>A new day: each copy is fought again up to its times a day.</summary>
        [DailyReset]
        private void NewDayOfCopies(Account account)
        {
            foreach (Copy copy in account.Copies.Values)
            {
                copy.TimesToday = 0;
                copy.ResetsToday = 0;
            }
        }

        /// <summary>
        /// A copy's daily count started again (its DungeonSchedule row asks a reset): one of the
        /// resets the VIP level allows a day (VipBase copyResetNum), for its price in diamonds
        /// (ConstDefinition 59, by the resets bought today; the last repeats).
        /// </summary>
        [Handles(MessageID.CSProCopyReset)]
        private void ResetCopy(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSProCopyReset asked = request.Message<CSProCopyReset>();
            SCProCopyReset ret = Request.New<SCProCopyReset>(MessageID.SCProCopyReset);
            ret.CopyID = asked.Copyid;
            Account account = request.Account;
            DungeonSchedule table = Tables.Get<DungeonSchedule>(asked.Copyid);
            if (table == null || table.resetReq == 0 || !Opened(account, asked.Copyid))
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            Copy copy = account.Copy(table.resetID);
            VipBase vip = Tables.Get<VipBase>((int)account.Currency((int)PlayerAttType.player_vip));
            int[] prices = GHelper.toIntArray(Tables.Get<ConstDefinition>(ResetPrices).DCost);
            if (copy.ResetsToday >= vip.copyResetNum)
            {
                ret.RetCode = NoPurchasesLeft;
            }
            else if (!account.Pay((int)PlayerAttType.player_diamond, prices[System.Math.Min(copy.ResetsToday, prices.Length - 1)]))
            {
                ret.RetCode = NotEnoughDiamondsForReset;
            }
            else
            {
                copy.ResetsToday++;
                copy.TimesToday = 0;
                ret.RetCode = 0;
            }
            request.Reply(ret);
        }

        /// <summary>
        /// The resets bought today of each copy that has a place in that count (DungeonSchedule
        /// midNum), four bits a place, as FBData.setFBRefreshTimes reads them.
        /// </summary>
        public static byte[] CopyResets(Account account)
        {
            BitBuffer resets = new BitBuffer(new byte[16], 4);
            foreach (TableBase row in Tables.All<DungeonSchedule>().Values)
            {
                DungeonSchedule table = (DungeonSchedule)row;
                Copy copy;
                if (table.midNum > 0 && account.Copies.TryGetValue(table.DropID, out copy))
                {
                    resets.SetValue(table.midNum, (uint)copy.ResetsToday);
                }
            }
            return resets.Bytes;
        }

        private static CopyInfo CopyState(Account account, int copyId)
        {
            Copy copy;
            account.Copies.TryGetValue(copyId, out copy);
            CopyInfo info = Request.New<CopyInfo>(MessageID.CopyInfo);
            info.CopyID = copyId;
            info.State = copy == null ? NotPlayed : copy.Star;
            info.ChgNum = copy == null ? 0 : copy.TimesToday;
            return info;
        }
    }
}
