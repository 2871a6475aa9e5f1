// Stand-in for the game's server: the biographies (a BiographyMain row each). A biography's map is a
// grid of points, a chapter a row of ConstDefinition 296 cells (BiographyDetails rows by point id:
// biography * 1000 + chapter * 100 + cell); the player starts on its first start point and walks,
// a step (player_biographyStep, at most ConstDefinition 299) a move, to a point that follows the one
// it stands on. A reward point pays its reward the first time it is reached; a biography pays its
// BiographyMain rewards once each: one for reaching its last end point, one when all its points are open.
// A choice point is done when its question is answered with one of its choices' results.
// A biography ended may be walked again from the start of a chapter (a route).
namespace GameServer
{
    using System.Collections.Generic;
    using com.elvitix.mo.message;
    using ElviTix.TableUtility;

    public partial class Server
    {
        /// <summary>
        /// CSOperateBiography's operation that walks to a point (BiographyCommand.MOVE).
        /// </summary>
        private const int BiographyMove = 5;
        /// <summary>
        /// The operation that takes the reward of a biography gone through in full (BiographyCommand.ALLDONE).
        /// </summary>
        private const int BiographyAllDone = 3;
        /// <summary>
        /// The operation that takes the reward of the first going-through (BiographyCommand.FIRST).
        /// </summary>
        private const int BiographyFirst = 2;
        /// <summary>
        /// The operation that walks a chapter again from its start point (BiographyCommand.RESET).
        /// </summary>
        private const int BiographyReset = 1;
        /// <summary>
        /// The operation that answers the question of the choice point the player stands on
        /// (BiographyCommand.DEBLOCKING, the client's OperatType.OP_Do).
        /// </summary>
        private const int BiographyChoose = 4;
        /// <summary>
        /// The ShopDynamicPrice row of the biography's steps.
        /// </summary>
        private const int BiographyStepsGoods = 30;

        /// <summary>
        /// A biography as a player has gone through it: the point it stands on and each cell's
        /// state (BiographyState, COVERT where the map has no point).
        /// </summary>
        private class BiographyRun
        {
            public int Point;
            public byte[] States;
            public bool AllDoneTaken;
            public bool FirstTaken;
        }

        private Dictionary<Account, Dictionary<int, BiographyRun>> biographies = new Dictionary<Account, Dictionary<int, BiographyRun>>();

        /// <summary>
        /// The player's biographies, begun at their start points (with all steps) the first time
        /// they are asked for.
        /// </summary>
        private Dictionary<int, BiographyRun> Biographies(Account account)
        {
            lock (this.biographies)
            {
                Dictionary<int, BiographyRun> runs;
                if (this.biographies.TryGetValue(account, out runs))
                {
                    return runs;
                }
                runs = new Dictionary<int, BiographyRun>();
                foreach (TableBase row in Tables.All<BiographyMain>().Values)
                {
                    BiographyRun run = new BiographyRun();
                    run.States = new byte[((BiographyMain)row).maxChapterNum * Tables.Const(296)];
                    for (int i = 0; i < run.States.Length; i++)
                    {
                        BiographyDetails point = Tables.Get<BiographyDetails>(BiographyPoint(row.DropID, i));
                        run.States[i] = (byte)(point == null ? BiographyState.COVERT : BiographyState.LOCK);
                        if (point != null && point.biographyType == 7 && run.Point == 0)
                        {
                            run.Point = point.DropID;
                        }
                    }
                    Reach(run, run.Point);
                    runs[row.DropID] = run;
                }
                account.Currencies[(int)PlayerAttType.player_biographyStep] = Tables.Const(299);
                this.biographies[account] = runs;
                return runs;
            }
        }

        /// <summary>
        /// The point id of a cell, as the client's BiographyManager.BiogItemId counts them.
        /// </summary>
        private static int BiographyPoint(int biography, int cell)
        {
            int cells = Tables.Const(296);
            return biography * 1000 + (cell / cells + 1) * 100 + cell % cells + 1;
        }

        private static int BiographyCell(int point)
        {
            return (point / 100 % 10 - 1) * Tables.Const(296) + point % 100 - 1;
        }

        private static BiographyState StateOf(BiographyRun run, int point)
        {
            int cell = BiographyCell(point);
            return cell >= 0 && cell < run.States.Length ? (BiographyState)run.States[cell] : BiographyState.COVERT;
        }

        private static void Raise(BiographyRun run, int point, BiographyState state)
        {
            int cell = BiographyCell(point);
            if (cell >= 0 && cell < run.States.Length && run.States[cell] < (byte)state)
            {
                run.States[cell] = (byte)state;
            }
        }

        /// <summary>
        /// The player stands on the point: the points after it can be walked to, the ones it
        /// unlocks are shown, and the point is done unless it is a fight or a choice (as the
        /// client's UnLockThePoints and UnLockCurPoints mark them).
        /// </summary>
        private static void Reach(BiographyRun run, int point)
        {
            BiographyDetails row = Tables.Get<BiographyDetails>(point);
            if (row == null)
            {
                return;
            }
            run.Point = point;
            foreach (int next in row.nextFlagIdList)
            {
                Raise(run, next, BiographyState.TOUCHABLE);
            }
            foreach (int locked in row.lockFlagIdList)
            {
                Raise(run, locked, BiographyState.UNLOCKED);
            }
            int type = row.biographyType;
            if (type != 1 && type != 2 && type != 6 && type != 10 && type != 11 && type != 12)
            {
                Raise(run, point, BiographyState.SUCCEED);
            }
        }

        [Handles(MessageID.CSBiographySync)]
        private void BiographySync(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCBiographySyncRet ret = Request.New<SCBiographySyncRet>(MessageID.SCBiographySyncRet);
            foreach (KeyValuePair<int, BiographyRun> run in this.Biographies(request.Account))
            {
                BiographyInfo info = Request.New<BiographyInfo>(MessageID.BiographyInfo);
                info.biogId = run.Key;
                info.isOpen = 1;
                info.curStage = run.Value.Point;
                info.fbStates = Google.ProtocolBuffers.ByteString.CopyFrom(run.Value.States);
                info.isReward = run.Value.AllDoneTaken ? 1 : 0;
                info.First = run.Value.FirstTaken ? 1 : 0;
                ret.AddBiogInfoList(info);
            }
            ret.AddAtt(PlayerAttribute(request.Account, (int)PlayerAttType.player_biographyStep));
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// A move costs a step and goes only to a point that follows the one the player stands on;
        /// a reward point (type 4 or 5) pays its BiographyDetails reward when first reached. Other
        /// operations are refused.
        /// </summary>
        [Handles(MessageID.CSOperateBiography)]
        private void OperateBiography(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSOperateBiography asked = request.Message<CSOperateBiography>();
            SCOperateBiographyRet ret = Request.New<SCOperateBiographyRet>(MessageID.SCOperateBiographyRet);
            Account account = request.Account;
            ret.BiogId = asked.Biogid;
            ret.Opcode = asked.Opcode;
            BiographyRun run;
            this.Biographies(account).TryGetValue(asked.Biogid, out run);
            if (asked.Opcode == BiographyAllDone && run != null)
            {
                this.TakeAllDone(request, ret, run);
                return;
            }
            if (asked.Opcode == BiographyFirst && run != null)
            {
                this.TakeFirst(request, ret, run);
                return;
            }
            if (asked.Opcode == BiographyReset && run != null)
            {
                this.ResetRoute(request, ret, run, asked.Param);
                return;
            }
            if (asked.Opcode == BiographyChoose && run != null)
            {
                this.Choose(request, ret, run, asked.Param);
                return;
            }
            BiographyDetails from = run == null ? null : Tables.Get<BiographyDetails>(run.Point);
            BiographyDetails to = Tables.Get<BiographyDetails>(asked.Param);
            if (asked.Opcode != BiographyMove || from == null || to == null || System.Array.IndexOf(from.nextFlagIdList, asked.Param) < 0)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            if (!account.Pay((int)PlayerAttType.player_biographyStep, 1))
            {
                ret.RetCode = NotEnoughEnergy;
                request.Reply(ret);
                return;
            }
            bool first = StateOf(run, asked.Param) < BiographyState.SUCCEED;
            Reach(run, asked.Param);
            if (first && (to.biographyType == 4 || to.biographyType == 5))
            {
                Reward reward = new Reward(account);
                Give(reward, to.RewardItem);
                ret.Reward = reward.Message;
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// Once the first going-through's reward is taken, the player goes back to the start point
        /// (type 7) of the chapter asked for; the points seen before (preview 2) are left reached,
        /// as the client's ResetBiography marks them.
        /// </summary>
        private void ResetRoute(Request request, SCOperateBiographyRet ret, BiographyRun run, int chapter)
        {
            int start = 0;
            for (int i = 0; i < run.States.Length; i++)
            {
                int id = BiographyPoint(ret.BiogId, i);
                BiographyDetails point = id / 100 % 10 == chapter ? Tables.Get<BiographyDetails>(id) : null;
                start = point != null && point.biographyType == 7 ? id : start;
            }
            if (!run.FirstTaken || start == 0)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            for (int i = 0; i < run.States.Length; i++)
            {
                BiographyDetails point = Tables.Get<BiographyDetails>(BiographyPoint(ret.BiogId, i));
                if (point != null && point.DropID / 100 % 10 == chapter && point.preview == 2 && run.States[i] == (byte)BiographyState.SUCCEED)
                {
                    run.States[i] = (byte)BiographyState.REACHED;
                }
            }
            Reach(run, start);
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// Standing on a choice point (type 6 or 10) not yet done, the player answers it with one of
        /// its choices' results: the point is done, and the road goes on from it.
        /// </summary>
        private void Choose(Request request, SCOperateBiographyRet ret, BiographyRun run, int result)
        {
            BiographyDetails point = Tables.Get<BiographyDetails>(run.Point);
            if (point == null || (point.biographyType != 6 && point.biographyType != 10) || StateOf(run, run.Point) == BiographyState.SUCCEED || System.Array.IndexOf(point.chocies, result) < 0)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            Raise(run, run.Point, BiographyState.SUCCEED);
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// Once, standing on the biography's last end point (type 8), as the client's IsInTheEnd
        /// finds it.
        /// </summary>
        private void TakeFirst(Request request, SCOperateBiographyRet ret, BiographyRun run)
        {
            int end = 0;
            for (int i = 0; i < run.States.Length; i++)
            {
                BiographyDetails point = Tables.Get<BiographyDetails>(BiographyPoint(ret.BiogId, i));
                end = point != null && point.biographyType == 8 ? point.DropID : end;
            }
            if (run.FirstTaken || end == 0 || run.Point != end)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            run.FirstTaken = true;
            Reward reward = new Reward(request.Account);
            Give(reward, Tables.Get<BiographyMain>(ret.BiogId).NewTaskReward);
            ret.Reward = reward.Message;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// Once, when every point of the biography (but type 9) is past UNLOCKED, as the client's
        /// BiographySchedule counts them to 100.
        /// </summary>
        private void TakeAllDone(Request request, SCOperateBiographyRet ret, BiographyRun run)
        {
            bool done = !run.AllDoneTaken;
            for (int i = 0; i < run.States.Length; i++)
            {
                BiographyDetails point = Tables.Get<BiographyDetails>(BiographyPoint(ret.BiogId, i));
                done &= point == null || point.biographyType == 9 || run.States[i] > (byte)BiographyState.UNLOCKED;
            }
            if (!done)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            run.AllDoneTaken = true;
            Reward reward = new Reward(request.Account);
            Give(reward, Tables.Get<BiographyMain>(ret.BiogId).TaskReward);
            ret.Reward = reward.Message;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// Steps bought for diamonds, as the map's buy button offers them: the day's buys
        /// (player_biographyBuyNum) within the player's VIP row's m_maxActionBuyTimes, the n-th buy
        /// at ShopDynamicPrice 30's n-th price for its n-th count of steps.
        /// </summary>
        [Handles(MessageID.CSBiographyBuy)]
        private void BiographyBuy(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCBiographyBuyRet ret = Request.New<SCBiographyBuyRet>(MessageID.SCBiographyBuyRet);
            Account account = request.Account;
            int bought = (int)account.Currency((int)PlayerAttType.player_biographyBuyNum);
            VipBase vip = Tables.Get<VipBase>((int)account.Currency((int)PlayerAttType.player_vip));
            ShopDynamicPrice price = Tables.Get<ShopDynamicPrice>(BiographyStepsGoods);
            if (vip == null || price == null || bought >= vip.m_maxActionBuyTimes || bought >= price.m_actionlist.Length || price.m_actionlist[bought] == 0)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            if (!account.Pay((int)PlayerAttType.player_diamond, price.m_yuanbaolist[bought]))
            {
                ret.SetRetCode(NotEnoughItems);
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            reward.Att(PlayerAttType.player_diamond);
            reward.Currency(PlayerAttType.player_biographyStep, price.m_actionlist[bought]);
            reward.Currency(PlayerAttType.player_biographyBuyNum, 1);
            ret.SetRewardMsg(reward.Message);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>A new day: the steps may be bought again.</summary>
        [DailyReset]
        private void NewDayOfBiographies(Account account)
        {
            account.Currencies[(int)PlayerAttType.player_biographyBuyNum] = 0;
        }
    }
}
