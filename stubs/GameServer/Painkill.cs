// Stand-in for the game's server: the guild nest's offerings (PainkillManager). A guild member makes
// ConstDefinition 383 of them a day, each for one soul jade (ItemBase 501, the cost this server
// names), each paying the offering rewards (the JsonRward row of ConstDefinition 385) and counting
// toward the nest's buff. Its clearings: the guild's nests (DevilClean rows) are cleared in order,
// ConstDefinition 387 a player a day and those bought (ConstDefinition 393 coins, as the client takes
// them); a nest opened is fought in its copy, its win clears it for the guild, and each member takes
// its box (its JsonRward) once.
namespace GameServer
{
    using com.elvitix.mo.message;
    using ElviTix.TableUtility;

    public partial class Server
    {
        private const int FeteCost = 501;
        /// <summary>
        /// The reply code of an offering past the day's count (PainkillWindow.onFeteSucceed).
        /// </summary>
        private const int NoFeteLeft = 5870;
        private const int NotInAGuild = 5864;
        /// <summary>
        /// The reply codes of the clearings (PainkillWindow.onOpenClearUI, onGetNestReward): a box
        /// taken, no clearing left (the client offers to buy one), a nest not open yet.
        /// </summary>
        private const int NestBoxTaken = 5866;
        private const int NoClearingLeft = 5867;
        private const int NestNotOpen = 5868;

        private static RewardMsg FeteCostMessage()
        {
            RewardMsg cost = Request.New<RewardMsg>(MessageID.RewardMsg);
            cost.AddItemList(Reward.Info(FeteCost, 1));
            return cost;
        }

        /// <summary>
        /// The offering's cost and the buff of the offerings made.
        /// </summary>
        [Handles(MessageID.CSGetFeteInfo)]
        private void GetFeteInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetFeteInfo ret = Request.New<SCGetFeteInfo>(MessageID.SCGetFeteInfo);
            if (this.GangOf(request.Account) == null)
            {
                ret.SetRetCode(NotInAGuild);
                request.Reply(ret);
                return;
            }
            ret.SetBuff(request.Account.Fetes);
            ret.SetConsumeMsg(FeteCostMessage());
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// An offering takes its cost (the client takes it from its own bag) and pays its rewards;
        /// the reply names the next offering's cost.
        /// </summary>
        [Handles(MessageID.CSActiveFete)]
        private void ActiveFete(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCActiveFete ret = Request.New<SCActiveFete>(MessageID.SCActiveFete);
            Account account = request.Account;
            if (this.GangOf(account) == null)
            {
                ret.SetRetCode(NotInAGuild);
            }
            else if (account.Fetes >= Tables.Const(383))
            {
                ret.SetRetCode(NoFeteLeft);
            }
            else if (!account.Give(FeteCost, -1))
            {
                ret.SetRetCode(NotEnoughItems);
            }
            else
            {
                account.Fetes++;
                Reward reward = new Reward(account);
                JsonRward rewards = Tables.Get<JsonRward>(Tables.Const(385));
                Give(reward, rewards == null ? null : rewards.Rewards);
                ret.SetRewardMsg(reward.Message);
                ret.SetFeteConsume(FeteCostMessage());
                ret.SetBuff(account.Fetes);
                ret.SetRetCode(0);
            }
            request.Reply(ret);
        }

        /// <summary>
        /// Opens the guild's next nest for the player's fight, while a clearing is left.
        /// </summary>
        [Handles(MessageID.CSGetClearNestInfo)]
        private void GetClearNestInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetClearNestInfo ret = Request.New<SCGetClearNestInfo>(MessageID.SCGetClearNestInfo);
            Account account = request.Account;
            Gang gang = this.GangOf(account);
            int nest = request.Message<CSGetClearNestInfo>().NestIndex;
            if (gang == null)
            {
                ret.SetRetCode(NotInAGuild);
            }
            else if (nest != gang.NestClearers.Count + 1 || Tables.Get<DevilClean>(nest) == null)
            {
                ret.SetRetCode(NestNotOpen);
            }
            else if (account.Clearings >= Tables.Const(387) + account.ClearingsBought)
            {
                ret.SetRetCode(NoClearingLeft);
            }
            else
            {
                account.ClearingNest = nest;
                ret.SetBuff(account.Fetes);
                ret.SetRetCode(0);
            }
            request.Reply(ret);
        }

        [Handles(MessageID.CSBuyClearNum)]
        private void BuyClearNum(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCBuyClearNum ret = Request.New<SCBuyClearNum>(MessageID.SCBuyClearNum);
            if (this.GangOf(request.Account) == null)
            {
                ret.SetRetCode(NotInAGuild);
            }
            else if (!request.Account.Pay((int)PlayerAttType.player_coin, Tables.Const(393)))
            {
                ret.SetRetCode(NotEnoughCoins);
            }
            else
            {
                request.Account.ClearingsBought++;
                ret.SetRetCode(0);
            }
            request.Reply(ret);
        }

        /// <summary>
        /// A won fight in the copy of the nest the player opened clears it for the guild: each
        /// member is told (SCNestStateChanged), the clearer's name with it.
        /// </summary>
        private void ClearNest(Account account, int copyId)
        {
            Gang gang = this.GangOf(account);
            DevilClean nest = Tables.Get<DevilClean>(account.ClearingNest);
            if (gang == null || nest == null || nest.dungeaonsID != copyId || gang.NestClearers.Count != account.ClearingNest - 1)
            {
                return;
            }
            gang.NestClearers.Add(account.Player.NickName);
            account.Clearings++;
            SCNestStateChanged cleared = Request.New<SCNestStateChanged>(MessageID.SCNestStateChanged);
            cleared.SetNestIndex(account.ClearingNest);
            cleared.SetNestState((int)Constants.PainkillNotify.NestReward);
            cleared.SetName(account.Player.NickName);
            foreach (int pid in gang.Members)
            {
                this.Push(this.Accounts.ByPid(pid), ChatLink, cleared);
            }
            account.ClearingNest = 0;
        }

        /// <summary>
        /// A cleared nest's box, taken once by each member.
        /// </summary>
        [Handles(MessageID.CSGetNestReward)]
        private void GetNestReward(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetNestReward ret = Request.New<SCGetNestReward>(MessageID.SCGetNestReward);
            Account account = request.Account;
            Gang gang = this.GangOf(account);
            int index = request.Message<CSGetNestReward>().NestIndex;
            DevilClean nest = Tables.Get<DevilClean>(index);
            if (gang == null || nest == null || index > gang.NestClearers.Count || !account.NestRewards.Add(index))
            {
                ret.SetRetCode(NestBoxTaken);
            }
            else
            {
                Reward reward = new Reward(account);
                JsonRward rewards = Tables.Get<JsonRward>(nest.boxRewardId);
                Give(reward, rewards == null ? null : rewards.Rewards);
                ret.SetReward(reward.Message);
                ret.SetNestIndex(index);
                ret.SetRetCode(0);
            }
            request.Reply(ret);
        }

        /// <summary>A new day: the offerings, the clearings and those bought start again.</summary>
        [DailyReset]
        private void NewDayOfTheNest(Account account)
        {
            account.Fetes = 0;
            account.Clearings = 0;
            account.ClearingsBought = 0;
        }
    }
}
