// Stand-in for the game's server: the guild nest's offerings (PainkillManager). A guild member makes
// ConstDefinition 383 of them a day, each for one soul jade (ItemBase 501, the cost this server
// names), each paying the offering rewards (the JsonRward row of ConstDefinition 385) and counting
// toward the nest's buff.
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
    }
}
