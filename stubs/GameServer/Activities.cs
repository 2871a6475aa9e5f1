// Stand-in for the game's server: draws, the shop, the sale, task rewards, sign-in, the quiz, the
// draw activity, the HaoTian tower and the operating activities. Prices and rewards come from the
// client's tables (ConstDefinition, ShopGoods, MissionBase, SignIn, JsonRward for the gift codes it
// gives out, HTTower_main and HTTower_RG for the tower's explores) and
// what is paid or taken is kept in the account's state. Recharge goes
// through the billing stand-in (Billing.cs), which never pays.
namespace GameServer
{
    using System.Collections.Generic;
    using com.elvitix.mo.message;
    using ElviTix.TableUtility;
    using Newtonsoft.Json.Linq;

    public partial class Server
    {
        public System.Random Random = new System.Random();

        /// <summary>
        /// The operating activities this server runs, by id: each with its reward in the client's
        /// reward JSON. One welcome gift (done at level 1) is run from the start.
        /// </summary>
        public Dictionary<int, string> OperateActivities = new Dictionary<int, string>
        {
            { 1, "[{\"type\":\"player_coin\",\"count\":100}]" },
        };

        /// <summary>
        /// The group the activities are listed in: the activity window leaves group 1 out, and
        /// shows a group in its own detail view (OperateYaoQian's list of activities).
        /// </summary>
        public const int OperateGroup = 2;

        /// <summary>
        /// The quiz's group (and its one activity, which the quiz view reads as group 90's first).
        /// </summary>
        public const int QuizGroup = 90;

        /// <summary>
        /// The funds' group (FoundationActivity's) and the promotion's group.
        /// </summary>
        public const int FoundationGroup = 20;
        public const int PromotionGroup = 30;

        /// <summary>
        /// The draw activity's group (DrawCardActivity's): it has no detail view, the city's
        /// building opens its window.
        /// </summary>
        public const int DrawCardGroup = 110;

        /// <summary>
        /// The guild festival's group (FestivalActiveManager's, shown by its city entry, not in the
        /// activity window).
        /// </summary>
        public const int FestivalGroup = 48;

        /// <summary>
        /// The HaoTian tower's group (HaoTianTower's, TOperateActivity.Type.Haotian): the city's entry
        /// opens it in the activity window, whose detail view leads to the tower's window.
        /// </summary>
        public const int HaoTianGroup = 50;

        /// <summary>
        /// The book pages that make the tower's next explore free (its critical pages), and what
        /// the tower's page sends for that free explore.
        /// </summary>
        public const int HaoTianCriticalPages = 3;
        public const int HaoTianFreeExplore = 10;

        /// <summary>The answer to an explore whose tokens are short (MsgConfig 322).</summary>
        public const int NoExploreTokens = 322;

        /// <summary>
        /// The promotion's goods, each: its index, item, count, full price in diamonds, discount
        /// (percent) and how many times a player may buy it.
        /// </summary>
        public static readonly int[][] Promotions = { new int[] { 1, 501, 5, 40, 50, 1 }, new int[] { 2, 5002, 2, 20, 50, 1 } };

        /// <summary>
        /// Gives rewards written in the client's reward JSON ([{"type":"item","id":..,"count":..},
        /// {"type":"player_coin","count":..}], as TaskReward.NewReward reads it).
        /// </summary>
        private static void Give(Reward reward, JArray rewards)
        {
            foreach (JToken token in rewards ?? new JArray())
            {
                string type = (string)token["type"];
                int count = token["count"] == null ? 0 : (int)token["count"];
                int id = token["id"] == null ? 0 : (int)token["id"];
                PlayerAttType att;
                if (type == "item")
                {
                    reward.Item(id, count);
                }
                else if (type != null && System.Enum.TryParse(type, out att))
                {
                    reward.Currency(att, count);
                }
            }
        }

        /// <summary>
        /// The gift codes this server has given out, each for its JsonRward row.
        /// </summary>
        public static readonly Dictionary<string, int> GiftCodes = new Dictionary<string, int> { { "WELCOME", 2 } };

        /// <summary>
        /// A gift code pays its JsonRward row, once an account; an unknown or used code is refused.
        /// </summary>
        [Handles(MessageID.CSGetGiftReward)]
        private void GetGiftReward(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGetGiftReward asked = request.Message<CSGetGiftReward>();
            SCGetGiftReward ret = Request.New<SCGetGiftReward>(MessageID.SCGetGiftReward);
            Account account = request.Account;
            string code = (asked.Code ?? string.Empty).ToUpperInvariant();
            int row;
            if (!GiftCodes.TryGetValue(code, out row) || !account.GiftCodesTaken.Add(code))
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            JsonRward rewards = Tables.Get<JsonRward>(row);
            Give(reward, rewards == null ? null : rewards.Rewards);
            ret.Reward = reward.Message;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// A task data entry as a reply carries it to the client's TaskDataProvider.
        /// </summary>
        private static SDataStruct TaskData(string name, int value)
        {
            SDataStruct data = Request.New<SDataStruct>(MessageID.SDataStruct);
            data.SetDataName(name);
            data.SetValue(value);
            return data;
        }

        /// <summary>
        /// Draws paid from the player's coins or diamonds at the prices the client shows
        /// (ConstDefinition 10 and 13 for one and ten by coins, 11 and 14 by diamonds); a free
        /// draw of each kind once its cooldown (ConstDefinition 17 and 18, in ms) has passed.
        /// Each draw gives a hero the account lacks or an item
        /// (not equipment), at random from the pools the draw window shows (ConstDefinition 999 and 1000).
        /// </summary>
        [Handles(MessageID.CSDraw)]
        private void Draw(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSDraw asked = request.Message<CSDraw>();
            SCDrawRet ret = Request.New<SCDrawRet>(MessageID.SCDrawRet);
            Account account = request.Account;
            int count = asked.Count == 10 ? 10 : 1;
            PlayerAttType currency = PlayerAttType.player_coin;
            int price = 0;
            switch ((DrawType)asked.DrawType)
            {
                case DrawType.coin:
                    price = Tables.Const(count == 1 ? 10 : 13);
                    break;
                case DrawType.diamond:
                    currency = PlayerAttType.player_diamond;
                    price = Tables.Const(count == 1 ? 11 : 14);
                    break;
                case DrawType.free_coin:
                case DrawType.free_diamond:
                    count = 1;
                    System.DateTime last;
                    if (account.FreeDraws.TryGetValue(asked.DrawType, out last) && (Server.Now.UtcDateTime - last).TotalMilliseconds < Tables.Const(asked.DrawType == (int)DrawType.free_coin ? 17 : 18))
                    {
                        ret.RetCode = Refused;
                        request.Reply(ret);
                        return;
                    }
                    account.FreeDraws[asked.DrawType] = Server.Now.UtcDateTime;
                    break;
                default:
                    ret.RetCode = Refused;
                    request.Reply(ret);
                    return;
            }
            if (!account.Pay((int)currency, price))
            {
                ret.RetCode = NotEnoughItems;
                request.Reply(ret);
                return;
            }
            int made;
            account.Draws.TryGetValue(asked.DrawType, out made);
            account.Draws[asked.DrawType] = made + count;
            Reward reward = new Reward(account);
            reward.Att(currency);
            for (int i = 0; i < count; i++)
            {
                List<int> heroes = new List<int>();
                foreach (int heroId in Pool(999))
                {
                    if (Tables.Get<HeroBase>(heroId) != null && !account.Heroes.ContainsKey(heroId))
                    {
                        heroes.Add(heroId);
                    }
                }
                List<int> items = new List<int>();
                foreach (int itemId in Pool(1000))
                {
                    ItemBase row = Tables.Get<ItemBase>(itemId);
                    if (row != null && row.ITEM_TYPE != 1)
                    {
                        items.Add(itemId);
                    }
                }
                int pick = this.Random.Next(heroes.Count + items.Count + 1) - 1;
                DrawRewardItem drawn = Request.New<DrawRewardItem>(MessageID.DrawRewardItem);
                if (pick >= 0 && pick < heroes.Count)
                {
                    // a new hero joins at its HeroBase start star, as one composed from its soul stones
                    Hero hero = new Hero();
                    hero.Id = heroes[pick];
                    hero.Star = Tables.Get<HeroBase>(hero.Id).star;
                    account.Heroes[hero.Id] = hero;
                    RewardHero given = Request.New<RewardHero>(MessageID.RewardHero);
                    given.HeroID = hero.Id;
                    given.HeroInfo = HeroMessage(hero);
                    drawn.Type = (int)DrawRewardType.hero;
                    drawn.HeroInfo = given;
                    // the whole hero, not its soul stones (the draw window reads the hero's description)
                    drawn.IsWhole = true;
                }
                else if (items.Count > 0)
                {
                    int itemId = items[System.Math.Max(0, pick - heroes.Count) % items.Count];
                    account.Give(itemId, 1);
                    drawn.Type = (int)DrawRewardType.item;
                    drawn.ItemInfo1 = Reward.Info(itemId, 1);
                }
                else
                {
                    continue;
                }
                ret.AddRewardResult(drawn);
            }
            // the draws counted in the task data (DS_2 today's, HS_2 all; MissionBase 2 and 3 ask for them)
            account.DSData[2] += count;
            account.HSData[2] += count;
            ret.AddStatistic(TaskData("DS_2", account.DSData[2]));
            ret.AddStatistic(TaskData("HS_2", account.HSData[2]));
            ret.Reward = reward.Message;
            ret.DrawEnd = 1;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The ids of a draw pool as the draw window shows it: the text column of its
        /// ConstDefinition row (999 heroes, 1000 items), separated by commas.
        /// </summary>
        private static List<int> Pool(int constId)
        {
            List<int> ids = new List<int>();
            ConstDefinition row = Tables.Get<ConstDefinition>(constId);
            foreach (string id in (row == null ? "" : row.Column3).Split(','))
            {
                int value;
                if (int.TryParse(id, out value))
                {
                    ids.Add(value);
                }
            }
            return ids;
        }

        private const int GodsWarsChallenges = 502;

        /// <summary>
        /// Buys a ShopGoods row: its count of its item, at its price in the currency its currency
        /// column names (CurrencyType: 2 diamonds, 3 guild feats, else coins) as the shop prices it, as many times as
        /// its limit allows (no limit when 0); an artifact's goods give the artifact; a guild battle
        /// city's goods sell to its owner's members only; goods 502 buys the day's gods wars
        /// challenges back.
        /// </summary>
        [Handles(MessageID.CSBuyByTable)]
        private void BuyByTable(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSBuyByTable asked = request.Message<CSBuyByTable>();
            SCBuyByTableRet ret = Request.New<SCBuyByTableRet>(MessageID.SCBuyByTableRet);
            Account account = request.Account;
            ret.ShopGoodsIndex = asked.ShopGoodsIndex;
            ShopGoods goods = Tables.Get<ShopGoods>(asked.ShopGoodsIndex);
            if (goods == null || goods.id <= 0)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            if (!this.BuysInStore(account, goods.shopType))
            {
                // a guild battle city's shop: its owner's members only (MsgConfig 5863)
                ret.RetCode = NotTheCitysOwner;
                request.Reply(ret);
                return;
            }
            int bought;
            account.Bought.TryGetValue(goods.DropID, out bought);
            if (goods.Limited > 0 && bought >= goods.Limited)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            PlayerAttType currency = goods.m_CurrencyType == 2 ? PlayerAttType.player_diamond : goods.m_CurrencyType == 3 ? PlayerAttType.player_gang_feats : PlayerAttType.player_coin;
            if (!account.Pay((int)currency, goods.Price))
            {
                ret.RetCode = NotEnoughItems;
                request.Reply(ret);
                return;
            }
            int count = System.Math.Max(1, goods.Count);
            account.Bought[goods.DropID] = bought + 1;
            BuyResult result = Request.New<BuyResult>(MessageID.BuyResult);
            result.AddPlayerAtt(PlayerAttribute(account, (int)currency));
            if (goods.id == (int)PlayerAttType.player_coin || goods.id == (int)PlayerAttType.player_energy || goods.id == (int)PlayerAttType.haoTianToken)
            {
                // coins, energy and the HaoTian tower's explore tokens are sold as their attribute's id (the coin, energy and tower stores' goods)
                account.Currencies[goods.id] = account.Currency(goods.id) + count;
                result.AddPlayerAtt(PlayerAttribute(account, goods.id));
            }
            else if (goods.DropID == GodsWarsChallenges)
            {
                // goods 502 gives the day's gods wars challenges back
                account.Currencies[(int)PlayerAttType.player_godswars_todaychgnum] = 0;
                result.AddPlayerAtt(PlayerAttribute(account, (int)PlayerAttType.player_godswars_todaychgnum));
            }
            else if (goods._mType == 14)
            {
                // an artifact's goods (goods type 14) sell its ArtifactBase row: the artifact, at that quality
                Artifact artifact = new Artifact { Id = goods.id / 100, Quality = goods.id % 100 };
                account.Artifacts[artifact.Id] = artifact;
                result.AddArtifactInfo(ArtifactMessage(artifact));
            }
            else
            {
                account.Give(goods.id, count);
                result.AddItemInfo(Reward.Info(goods.id, count));
            }
            ret.Result = result;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>A new day: today's task data (DS, the guild donations among them), the daily
        /// tasks (MissionBase type 0) taken, the shops' goods bought (the coins and energy among
        /// them; an artifact's goods, type 14, sell once), the sale (its goods dealt again as a new
        /// player's first, none bought, its refreshes and its reward), the quiz's answers and the
        /// HaoTian tower's explores start again.</summary>
        [DailyReset]
        private void NewDayOfActivities(Account account)
        {
            System.Array.Clear(account.DSData, 0, account.DSData.Length);
            account.TasksClaimed.RemoveWhere(id => Tables.Get<MissionBase>(id) != null && Tables.Get<MissionBase>(id).MissionType == 0);
            foreach (int goods in new List<int>(account.Bought.Keys))
            {
                if (Tables.Get<ShopGoods>(goods) == null || Tables.Get<ShopGoods>(goods).genre != 14)
                {
                    account.Bought.Remove(goods);
                }
            }
            account.SaleGoods.Clear();
            account.SalesBought.Clear();
            account.SaleRefreshes = 0;
            account.SaleRewardTaken = false;
            account.Currencies.Remove((int)PlayerAttType.player_answered_times);
            account.HaoTianExplores = 0;
        }

        /// <summary>
        /// Gives each asked task's MissionBase rewards once and marks it done ("succ_ID" 1 in the
        /// task data); a task taken before (or unknown) goes in the fail list, and when none
        /// succeeds the request is refused.
        /// </summary>
        [Handles(MessageID.CSGetTaskReward)]
        private void GetTaskReward(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGetTaskReward asked = request.Message<CSGetTaskReward>();
            SCGetTaskReward ret = Request.New<SCGetTaskReward>(MessageID.SCGetTaskReward);
            Account account = request.Account;
            Reward reward = new Reward(account);
            int taken = 0;
            foreach (int taskId in asked.TaskIdsList)
            {
                MissionBase task = Tables.Get<MissionBase>(taskId);
                if (task == null || !account.TasksClaimed.Add(taskId))
                {
                    ret.AddFailList(taskId);
                    continue;
                }
                Give(reward, task.Rewards);
                ret.AddSuccList(taskId);
                ret.AddSDatas(TaskData("succ_" + taskId, 1));
                taken++;
            }
            ret.SetReward(reward.Message);
            ret.SetRetCode(taken > 0 ? 0 : Refused);
            request.Reply(ret);
        }

        /// <summary>
        /// The goods of the sale the city's sales window shows: the first three ActivitySales rows
        /// until a refresh deals others, dealt again at the day's reset.
        /// </summary>
        private static List<ActivitySales> SaleGoods(Account account)
        {
            if (account.SaleGoods.Count == 0)
            {
                foreach (int id in Tables.All<ActivitySales>().Keys)
                {
                    if (account.SaleGoods.Count < 3)
                    {
                        account.SaleGoods.Add(id);
                    }
                }
            }
            return account.SaleGoods.ConvertAll(id => Tables.Get<ActivitySales>(id));
        }

        /// <summary>
        /// The sale as the client reads it: the goods' ActivitySales ids, their prices in diamonds
        /// (half the original price) and whether the player bought each (1), separated by commas,
        /// and the refreshes made.
        /// </summary>
        public static SaleInfo Sale(Account account)
        {
            List<string> ids = new List<string>();
            List<string> prices = new List<string>();
            List<string> bought = new List<string>();
            foreach (ActivitySales goods in SaleGoods(account))
            {
                ids.Add(goods.DropID.ToString());
                prices.Add((goods.origPrice / 2).ToString());
                bought.Add(account.SalesBought.Contains(goods.DropID) ? "1" : "0");
            }
            SaleInfo info = Request.New<SaleInfo>(MessageID.SaleInfo);
            info.ItemIndex = string.Join(",", ids);
            info.CurPrice = string.Join(",", prices);
            info.GoodIsBuy = string.Join(",", bought);
            info.RefreshCount = account.SaleRefreshes;
            return info;
        }

        /// <summary>
        /// Buys goods of the sale once, at its price in diamonds, for its count of its item.
        /// </summary>
        [Handles(MessageID.CSBuySale)]
        private void BuySale(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSBuySale asked = request.Message<CSBuySale>();
            SCBuySale ret = Request.New<SCBuySale>(MessageID.SCBuySale);
            Account account = request.Account;
            ActivitySales goods = SaleGoods(account).Find(row => row.DropID == asked.m_SaleID);
            if (goods == null || account.SalesBought.Contains(goods.DropID))
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            if (!account.Pay((int)PlayerAttType.player_diamond, goods.origPrice / 2))
            {
                ret.SetRetCode(NotEnoughItems);
                request.Reply(ret);
                return;
            }
            account.SalesBought.Add(goods.DropID);
            Reward reward = new Reward(account);
            reward.Att(PlayerAttType.player_diamond);
            reward.Item(goods.itemID, goods.onsaleCount);
            ret.SetReward(reward.Message);
            ret.SetSaleInfo(Sale(account));
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// Deals new goods into the sale's places not bought, each an ActivitySales row not on
        /// sale, for ConstDefinition 158's diamonds, up to 400's refreshes; refused when none are
        /// left, when all is bought, or when the diamonds are short.
        /// </summary>
        [Handles(MessageID.CSRefreshSale)]
        private void RefreshSale(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCRefreshSale ret = Request.New<SCRefreshSale>(MessageID.SCRefreshSale);
            Account account = request.Account;
            List<ActivitySales> goods = SaleGoods(account);
            if (account.SaleRefreshes >= Tables.Const(400) || goods.TrueForAll(row => account.SalesBought.Contains(row.DropID)))
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            if (!account.Pay((int)PlayerAttType.player_diamond, Tables.Const(158)))
            {
                ret.SetRetCode(NotEnoughItems);
                request.Reply(ret);
                return;
            }
            account.SaleRefreshes++;
            List<int> others = new List<int>(Tables.All<ActivitySales>().Keys);
            others.RemoveAll(account.SaleGoods.Contains);
            for (int i = 0; i < account.SaleGoods.Count && others.Count > 0; i++)
            {
                if (!account.SalesBought.Contains(account.SaleGoods[i]))
                {
                    int dealt = others[this.Random.Next(others.Count)];
                    others.Remove(dealt);
                    account.SaleGoods[i] = dealt;
                }
            }
            ret.SetSaleInfo(Sale(account));
            ret.AddAttStruct(PlayerAttribute(account, (int)PlayerAttType.player_diamond));
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The sale's energy reward (ConstDefinition 161), once, when all its goods are bought.
        /// </summary>
        [Handles(MessageID.CSSaleReward)]
        private void SaleReward(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCSaleReward ret = Request.New<SCSaleReward>(MessageID.SCSaleReward);
            Account account = request.Account;
            if (!SaleGoods(account).TrueForAll(row => account.SalesBought.Contains(row.DropID)) || account.SaleRewardTaken)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            account.SaleRewardTaken = true;
            account.Currencies[(int)PlayerAttType.player_energy] = account.Currency((int)PlayerAttType.player_energy) + Tables.Const(161);
            ret.AddAttStruct(PlayerAttribute(account, (int)PlayerAttType.player_energy));
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// Signs in for today (once a day), or with a count signs in that many missed days of the
        /// month; each signed day gives its SignIn row's reward (the row of the month's sign-in
        /// count, from 101 in even months as SignInItem reads them), a missed day for ConstDefinition
        /// 29's diamonds at the player's VIP level. The counts are the player attributes the client
        /// asks for next (4000 to 4002).
        /// </summary>
        [Handles(MessageID.CSSignIn)]
        private void SignIn(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSSignIn asked = request.Message<CSSignIn>();
            SCSignIn ret = Request.New<SCSignIn>(MessageID.SCSignIn);
            Account account = request.Account;
            System.DateTime today = Server.Now.UtcDateTime.Date;
            if (account.LastSignIn.Year != today.Year || account.LastSignIn.Month != today.Month)
            {
                account.Currencies[(int)PlayerAttType.player_monthSignTimes] = 0;
                account.Currencies[(int)PlayerAttType.player_monthFillSignTimes] = 0;
            }
            account.Currencies[(int)PlayerAttType.player_isSignInToday] = account.LastSignIn == today ? 1 : 0;
            long signed = account.Currency((int)PlayerAttType.player_monthSignTimes);
            int days = asked.bAllDay;
            bool fill = days > 0;
            if (!fill)
            {
                days = 1;
            }
            if (fill ? signed + days > today.Day : account.LastSignIn == today)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            string[] prices = Tables.Get<ElviTix.TableUtility.ConstDefinition>(29).stringValue.Split(',');
            if (fill && !account.Pay((int)PlayerAttType.player_diamond, days * long.Parse(prices[account.Currency((int)PlayerAttType.player_vip)])))
            {
                ret.RetCode = NotEnoughItems;
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            if (fill)
            {
                reward.Att(PlayerAttType.player_diamond);
            }
            for (int i = 1; i <= days; i++)
            {
                // the SignIn row of that day of the month (even months' rows are numbered from 101)
                ElviTix.TableUtility.SignIn row = Tables.Get<ElviTix.TableUtility.SignIn>((today.Month % 2 > 0 ? 0 : 100) + (int)signed + i);
                if (row != null)
                {
                    Give(reward, row.Reward);
                }
            }
            account.Currencies[(int)PlayerAttType.player_monthSignTimes] = signed + days;
            if (fill)
            {
                account.Currencies[(int)PlayerAttType.player_monthFillSignTimes] = account.Currency((int)PlayerAttType.player_monthFillSignTimes) + days;
            }
            else
            {
                account.LastSignIn = today;
                account.Currencies[(int)PlayerAttType.player_isSignInToday] = 1;
            }
            ret.SignReward = reward.Message;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The operating activities this server runs, one group with no time bounds (0), each
        /// activity with its reward, claimable once the player is level 1 (its condition; the
        /// client stops reckoning its state at complish).
        /// </summary>
        [Handles(MessageID.CSGetOperateActivity)]
        private void GetOperateActivity(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetOperateActivity ret = Request.New<SCGetOperateActivity>(MessageID.SCGetOperateActivity);
            if (this.OperateActivities.Count > 0)
            {
                ret.AddActivityGroups(Group(OperateGroup, "Welcome", "UI/UI_OperateList"));
            }
            // the funds (ConstDefinition 9302) and the promotion's goods (CSSyncPromotionAttr) join these
            ret.AddActivityGroups(Group(FoundationGroup, "Foundation", "UI/UI_ActiveFoundation"));
            ret.AddActivityGroups(Group(PromotionGroup, "Promotion", "UI/UI_ActiveDiscount"));
            // the draw activity: its days began an hour ago and last seven days
            long now = Server.Now.ToUnixTimeMilliseconds(), hour = 3600000L;
            OperateActGroup cards = Group(DrawCardGroup, "Cards", null);
            cards.SetOpenTime(now - hour);
            cards.SetOnlineTime(now - hour);
            cards.SetOfflineTime(now + 7 * 24 * hour);
            cards.SetCloseTime(now + 7 * 24 * hour);
            ret.AddActivityGroups(cards);
            // the HaoTian tower: its days as the draw activity's; its detail view leads to its window
            OperateActGroup tower = Group(HaoTianGroup, "HaoTian tower", "UI/UI_OperateHaoTian");
            tower.SetOpenTime(now - hour);
            tower.SetOnlineTime(now - hour);
            tower.SetOfflineTime(now + 7 * 24 * hour);
            tower.SetCloseTime(now + 7 * 24 * hour);
            ret.AddActivityGroups(tower);
            // the guild festival: its days began an hour ago and last two days, its rewards are
            // taken a day more
            OperateActGroup festival = Request.New<OperateActGroup>(MessageID.OperateActGroup);
            festival.SetId(FestivalGroup);
            festival.SetName("Festival");
            festival.SetOpenLv(1);
            festival.SetOpenTime(now - 24 * hour);
            festival.SetOnlineTime(now - hour);
            festival.SetOfflineTime(now + 48 * hour);
            festival.SetCloseTime(now + 72 * hour);
            ret.AddActivityGroups(festival);
            foreach (KeyValuePair<int, string> activity in this.OperateActivities)
            {
                OperateActivity entry = Request.New<OperateActivity>(MessageID.OperateActivity);
                entry.SetId(activity.Key);
                entry.SetMainID(OperateGroup);
                entry.activity_type = OperateGroup;
                entry.SetDec("Welcome gift");
                entry.SetCondition("R12>=1");
                entry.SetStateCritical((int)TaskState.complish);
                entry.SetReward(activity.Value);
                ret.AddActivities(entry);
            }
            // the quiz: its detail view opens the answer window (CSSyncQuestions, CSDoExercise)
            ret.AddActivityGroups(Group(QuizGroup, "Quiz", "UI/UI_OperateAnswer"));
            OperateActivity question = Request.New<OperateActivity>(MessageID.OperateActivity);
            question.SetId(QuizGroup);
            question.SetMainID(QuizGroup);
            question.activity_type = QuizGroup;
            question.SetDec("Quiz");
            question.SetCondition("R12>=1");
            question.SetStateCritical((int)TaskState.doing);
            question.SetReward("[]");
            ret.AddActivities(question);
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// An activity group open from level 1 with no time bounds (0), shown in its detail view
        /// (none when null).
        /// </summary>
        private static OperateActGroup Group(int id, string name, string prefab)
        {
            OperateActGroup group = Request.New<OperateActGroup>(MessageID.OperateActGroup);
            group.SetId(id);
            group.SetName(name);
            if (prefab != null)
            {
                group.SetActPrefab(prefab);
            }
            group.SetOpenLv(1);
            group.SetOpenTime(0);
            group.SetCloseTime(0);
            return group;
        }

        /// <summary>
        /// Buys a fund (its type the bit of the player's function switch that marks it bought):
        /// once the player reaches the fund's level and VIP level (ConstDefinition 9302: type, level,
        /// JsonRward row, VIP level a fund), it pays its JsonRward row and sets its bit; a player
        /// who bought either fund is refused.
        /// </summary>
        [Handles(MessageID.CSBuyFoundation)]
        private void BuyFoundation(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSBuyFoundation asked = request.Message<CSBuyFoundation>();
            SCBuyFoundation ret = Request.New<SCBuyFoundation>(MessageID.SCBuyFoundation);
            Account account = request.Account;
            int switches = (int)PlayerAttType.player_functionSwitch;
            long bought = account.Currency(switches);
            foreach (string fund in Tables.Get<ConstDefinition>(9302).Column3.Split(';'))
            {
                string[] args = fund.Split(',');
                if (int.Parse(args[0]) != asked.FoundationID || (bought & (int)(PlayerFunctionSwitch.FOUNDATION_STATUS1 | PlayerFunctionSwitch.FOUNDATION_STATUS2)) != 0 || account.Player.Level < int.Parse(args[1])
                    || account.Currency((int)PlayerAttType.player_vip) < int.Parse(args[3]))
                {
                    continue;
                }
                Reward reward = new Reward(account);
                JsonRward rewards = Tables.Get<JsonRward>(int.Parse(args[2]));
                Give(reward, rewards == null ? null : rewards.Rewards);
                account.Currencies[switches] = bought | (1L << asked.FoundationID);
                reward.Att(PlayerAttType.player_functionSwitch);
                ret.SetReward(reward.Message);
                ret.SetRetCode(0);
                request.Reply(ret);
                return;
            }
            ret.SetRetCode(Refused);
            request.Reply(ret);
        }

        /// <summary>
        /// A promotion's goods as the client reads them, with the times the player bought it.
        /// </summary>
        private static PromotionGoods Promotion(Account account, int[] row)
        {
            PromotionGoods goods = Request.New<PromotionGoods>(MessageID.PromotionGoods);
            int bought;
            account.PromotionsBought.TryGetValue(row[0], out bought);
            goods.SetId(row[0]);
            goods.SetActGroup(PromotionGroup);
            goods.SetGoodsType((int)EPromotionReward.EPromotionReward_Goods);
            goods.SetGoodsId(row[1]);
            goods.SetGoodsNum(row[2]);
            goods.SetPriceType((int)ElviTix.Manager.CurrencyType.diamond);
            goods.SetPriceValue(row[3]);
            goods.SetDiscount(row[4]);
            goods.SetGoodsLimit(row[5]);
            goods.SetBoughtCount(bought);
            goods.SetVipLimit(0);
            return goods;
        }

        /// <summary>
        /// The promotion's goods (reason 0: a full list).
        /// </summary>
        [Handles(MessageID.CSSyncPromotionAttr)]
        private void SyncPromotionAttr(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCSyncPromotionAttr ret = Request.New<SCSyncPromotionAttr>(MessageID.SCSyncPromotionAttr);
            foreach (int[] row in Promotions)
            {
                ret.AddGoods(Promotion(request.Account, row));
            }
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// Buys a promotion's goods at its discounted price in diamonds (rounded up, as the client
        /// counts it), as many times as its limit allows; the reply tells the goods and its times bought.
        /// </summary>
        [Handles(MessageID.CSBuyPromotion)]
        private void BuyPromotion(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSBuyPromotion asked = request.Message<CSBuyPromotion>();
            SCBuyPromotion ret = Request.New<SCBuyPromotion>(MessageID.SCBuyPromotion);
            Account account = request.Account;
            int[] row = System.Array.Find(Promotions, r => r[0] == asked.GoodId);
            int bought = 0;
            if (row == null || (account.PromotionsBought.TryGetValue(row[0], out bought) && bought >= row[5]))
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            if (!account.Pay((int)PlayerAttType.player_diamond, (row[3] * row[4] + 99) / 100))
            {
                ret.SetRetCode(NotEnoughItems);
                request.Reply(ret);
                return;
            }
            account.PromotionsBought[row[0]] = bought + 1;
            Reward reward = new Reward(account);
            reward.Att(PlayerAttType.player_diamond);
            reward.Item(row[1], row[2]);
            ret.SetGoodId(row[0]);
            ret.SetBoughtCount(bought + 1);
            ret.SetReward(reward.Message);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The draw activity's round (type 0), or a new round for ConstDefinition 372's diamonds
        /// (type 1, a shuffle) as many times as it allows: eight prizes at random from the pools
        /// the window marks (ItemGroup 59, 60, 61), each with its count; the draws made and the
        /// shuffles.
        /// </summary>
        [Handles(MessageID.CSInDrawCard)]
        private void InDrawCard(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSInDrawCard asked = request.Message<CSInDrawCard>();
            SCInDrawCardRet ret = Request.New<SCInDrawCardRet>(MessageID.SCInDrawCardRet);
            Account account = request.Account;
            string[] rule = Tables.Get<ConstDefinition>(372).Column3.Split(',');
            if (asked.Reset == 1)
            {
                if (account.CardShuffles >= int.Parse(rule[3]) || !account.Pay((int)PlayerAttType.player_diamond, int.Parse(rule[2])))
                {
                    ret.SetRetCode(Refused);
                    request.Reply(ret);
                    return;
                }
                account.CardShuffles++;
                account.CardPrizes.Clear();
            }
            if (account.CardPrizes.Count == 0)
            {
                // each pool's items: item, least and most count, the pool (1 arena, 2 copies, 3 trials)
                List<int[]> pool = new List<int[]>();
                int[] groups = { 59, 60, 61 };
                for (int level = 1; level <= groups.Length; level++)
                {
                    ItemGroup group = Tables.Get<ItemGroup>(groups[level - 1]);
                    for (int i = 0; group != null && i < group.ItemIds.Length; i++)
                    {
                        if (group.ItemIds[i] > 0)
                        {
                            pool.Add(new int[] { group.ItemIds[i], group.MinCounts[i], group.MaxCounts[i], level });
                        }
                    }
                }
                for (int i = 0; i < 8; i++)
                {
                    int[] entry = pool[this.Random.Next(pool.Count)];
                    account.CardPrizes.Add(new int[] { entry[0], this.Random.Next(entry[1], System.Math.Max(entry[1], entry[2]) + 1), entry[3] });
                }
                account.CardsLeft = new List<int[]>(account.CardPrizes);
            }
            RewardMsg prizes = Request.New<RewardMsg>(MessageID.RewardMsg);
            foreach (int[] prize in account.CardPrizes)
            {
                prizes.AddItemList(Reward.Info(prize[0], prize[1]));
            }
            ret.SetReward(prizes);
            ret.SetResetCount(account.CardShuffles);
            ret.SetIndex(account.CardPrizes.Count - account.CardsLeft.Count);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The round's next draw (the client counts them from 1): it takes its price as the window
        /// shows it (ConstDefinition 372's item for the first draws, 380's diamonds for the last
        /// ones) and gives one of the prizes not yet drawn, at random, telling its pool.
        /// </summary>
        [Handles(MessageID.CSDrawCard)]
        private void DrawCard(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSDrawCard asked = request.Message<CSDrawCard>();
            SCDrawCard ret = Request.New<SCDrawCard>(MessageID.SCDrawCard);
            Account account = request.Account;
            int drawn = account.CardPrizes.Count - account.CardsLeft.Count;
            if (account.CardsLeft.Count == 0 || asked.DrawIndex != drawn + 1)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            string[] rule = Tables.Get<ConstDefinition>(372).Column3.Split(',');
            string[] last = Tables.Get<ConstDefinition>(380).Column3.Split(',');
            int diamonds = drawn - (account.CardPrizes.Count - last.Length);
            if (!(diamonds < 0 ? account.Give(int.Parse(rule[0]), -int.Parse(rule[1])) : account.Pay((int)PlayerAttType.player_diamond, int.Parse(last[diamonds]))))
            {
                ret.SetRetCode(NotEnoughItems);
                request.Reply(ret);
                return;
            }
            // the client takes the price off its own counts
            int[] prize = account.CardsLeft[this.Random.Next(account.CardsLeft.Count)];
            account.CardsLeft.Remove(prize);
            Reward reward = new Reward(account);
            reward.Item(prize[0], prize[1]);
            ret.SetReward(reward.Message);
            ret.SetRewardPool(prize[2]);
            ret.reduceItemSucc = true;
            ret.SetIndex(drawn + 1);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The day's quiz: ConstDefinition 373's first ActivityQuestion rows, in id order.
        /// </summary>
        [Handles(MessageID.CSSyncQuestions)]
        private void SyncQuestions(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCSyncQuestions ret = Request.New<SCSyncQuestions>(MessageID.SCSyncQuestions);
            foreach (int id in Quiz())
            {
                ret.AddQuestions(id);
            }
            request.Reply(ret);
        }

        /// <summary>
        /// Answers the quiz's next question: 1 when the answer is its right one (100 coins), 0
        /// when not; the last one also pays the quiz's end reward (JsonRward QuizReward). The
        /// player's answered times count the questions answered (low 16 bits) and those answered
        /// right (high 16 bits); a question out of turn is refused.
        /// </summary>
        [Handles(MessageID.CSDoExercise)]
        private void DoExercise(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSDoExercise asked = request.Message<CSDoExercise>();
            SCDoExercise ret = Request.New<SCDoExercise>(MessageID.SCDoExercise);
            Account account = request.Account;
            List<int> questions = Quiz();
            long times = account.Currency((int)PlayerAttType.player_answered_times);
            int answered = (int)(times & 0xffff);
            if (answered >= questions.Count || questions[answered] != asked.Id)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            bool right = Tables.Get<ActivityQuestion>(asked.Id).Ans[0] == asked.Answer;
            account.Currencies[(int)PlayerAttType.player_answered_times] = times + 1 + (right ? 1 << 16 : 0);
            Reward reward = new Reward(account);
            reward.Att(PlayerAttType.player_answered_times);
            if (right)
            {
                reward.Currency(PlayerAttType.player_coin, 100);
            }
            if (answered + 1 == questions.Count)
            {
                Give(reward, Tables.Get<JsonRward>(QuizReward).Rewards);
                ret.rewardId = QuizReward;
            }
            ret.SetReward(reward.Message);
            ret.SetRetCode(right ? 1 : 0);
            request.Reply(ret);
        }

        private const int QuizReward = 9001;

        private static List<int> Quiz()
        {
            List<int> questions = new List<int>(Tables.All<ActivityQuestion>().Keys);
            return questions.GetRange(0, System.Math.Min(questions.Count, Tables.Const(373)));
        }

        /// <summary>
        /// Gives an operating activity's reward once; again, or for an activity not run, it is
        /// refused.
        /// </summary>
        [Handles(MessageID.CSGetOAReward)]
        private void GetOAReward(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGetOAReward asked = request.Message<CSGetOAReward>();
            SCGetOAReward ret = Request.New<SCGetOAReward>(MessageID.SCGetOAReward);
            Account account = request.Account;
            string rewards;
            ret.SetActId(asked.id);
            if (!this.OperateActivities.TryGetValue(asked.id, out rewards) || !account.ActivitiesClaimed.Add(asked.id))
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            Give(reward, JArray.Parse(rewards));
            ret.SetRewards(reward.Message);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The HaoTian tower. The request's one field says what is asked, as the client sends it:
        /// 0 (or nothing) asks the tower's state (entering the game, the activities' first pull, a
        /// new day); 10 is the free explore that the critical book pages make; any other value is
        /// an explore at that HTTower_main row, which must be the player's next (the explores made
        /// today + 1, the last row past it): the row's cost (its item) is paid, its book pages and
        /// progress (percent, to 100) are added and a box is drawn from the HTTower_RG rows after
        /// the first, whose reward is given. The free explore takes the critical pages and gives
        /// the first row's box. Each answer carries the tower's state: the explore tokens, the
        /// progress, the pages, the critical pages and the row of the next explore.
        /// </summary>
        [Handles(MessageID.CSHaoTianExplore)]
        private void HaoTianExplore(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSHaoTianExplore asked = request.Message<CSHaoTianExplore>();
            SCHaoTianExplore ret = Request.New<SCHaoTianExplore>(MessageID.SCHaoTianExplore);
            Account account = request.Account;
            Reward reward = new Reward(account);
            int code = 0, box = 0;
            if (asked.cost == HaoTianFreeExplore)
            {
                if (account.HaoTianPages < HaoTianCriticalPages)
                {
                    code = Refused;
                }
                else
                {
                    account.HaoTianPages -= HaoTianCriticalPages;
                    box = 1;
                }
            }
            else if (asked.cost != 0)
            {
                HTTower_main row = Tables.Get<HTTower_main>(asked.cost);
                JToken price = row == null || row.item == null || row.item.Count == 0 ? null : row.item[0];
                string type = price == null ? null : (string)price["type"];
                PlayerAttType att;
                long held = type == "item" ? account.Count((int)price["id"]) : System.Enum.TryParse(type, out att) ? account.Currency((int)att) : 0;
                if (price == null || asked.cost != NextHaoTianExplore(account))
                {
                    code = Refused;
                }
                else if (held < (int)price["count"])
                {
                    code = NoExploreTokens;
                }
                else
                {
                    JToken paid = price.DeepClone();
                    paid["count"] = -(int)price["count"];
                    Give(reward, new JArray(paid));
                    account.HaoTianExplores++;
                    account.HaoTianPages += row.pages;
                    account.HaoTianProgress = System.Math.Min(100, account.HaoTianProgress + row.process);
                    box = 2 + this.Random.Next(Tables.All<HTTower_RG>().Count - 1);
                }
            }
            if (box > 0)
            {
                Give(reward, Tables.Get<HTTower_RG>(box).pRg);
                ret.SetResult(box);
            }
            ret.SetRewards(reward.Message);
            ret.SetExploreTokens((int)account.Currency((int)PlayerAttType.haoTianToken));
            ret.SetExploreProcess(account.HaoTianProgress);
            ret.SetBookPages(account.HaoTianPages);
            ret.SetCriticalBooks(HaoTianCriticalPages);
            ret.exploredTimes = NextHaoTianExplore(account);
            ret.SetRetCode(code);
            request.Reply(ret);
        }

        /// <summary>The HTTower_main row of the player's next explore today.</summary>
        private static int NextHaoTianExplore(Account account)
        {
            int last = 0;
            foreach (int row in Tables.All<HTTower_main>().Keys)
            {
                last = System.Math.Max(last, row);
            }
            return System.Math.Min(account.HaoTianExplores + 1, last);
        }

        /// <summary>
        /// The asked shop attributes of each goods (ShopAttType): full price (discount 10000 in
        /// ten-thousandths), times bought and times left under its ShopGoods limit.
        /// </summary>
        [Handles(MessageID.CSSyncShopAtt)]
        private void SyncShopAtt(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSSyncShopAtt asked = request.Message<CSSyncShopAtt>();
            SCSyncAttShopRet ret = Request.New<SCSyncAttShopRet>(MessageID.SCSyncAttShopRet);
            foreach (ShopAttObj goods in asked.ShopAttIDArrayList)
            {
                ShopAttResult result = Request.New<ShopAttResult>(MessageID.ShopAttResult);
                result.SetGoodsId(goods.GoodsId);
                result.SetSpecialGoodsId(goods.SpecialAttId);
                int bought;
                request.Account.Bought.TryGetValue(goods.GoodsId, out bought);
                ShopGoods row = Tables.Get<ShopGoods>(goods.GoodsId);
                int limit = row == null ? 0 : row.Limited;
                foreach (int att in goods.GoodsAttIdList)
                {
                    int value = att == (int)ShopAttType.discount ? 10000 : att == (int)ShopAttType.bought_count ? bought
                        : att == (int)ShopAttType.rest_bought_count ? System.Math.Max(0, limit - bought) : 0;
                    result.AddAttValues(Att(att, value));
                }
                ret.AddShopAttArray(result);
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The asked draw attributes (DrawAttType): draws made by coins and by diamonds, seconds
        /// since the last free draw of each kind, free coin draws left today (one a day).
        /// </summary>
        [Handles(MessageID.CSSyncDrawAtt)]
        private void SyncDrawAtt(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSSyncDrawAtt asked = request.Message<CSSyncDrawAtt>();
            SCSyncAttDrawRet ret = Request.New<SCSyncAttDrawRet>(MessageID.SCSyncAttDrawRet);
            Account account = request.Account;
            System.DateTime now = Server.Now.UtcDateTime;
            foreach (int att in asked.DrawAttIDArrayList)
            {
                int value = 0;
                int made;
                System.DateTime last;
                switch ((DrawAttType)att)
                {
                    case DrawAttType.coin_count:
                    case DrawAttType.diamond_count:
                        account.Draws.TryGetValue(att, out made);
                        value = made;
                        break;
                    case DrawAttType.last_coin_delta_time:
                    case DrawAttType.last_diamond_delta_time:
                        int free = att == (int)DrawAttType.last_coin_delta_time ? (int)DrawType.free_coin : (int)DrawType.free_diamond;
                        value = account.FreeDraws.TryGetValue(free, out last) ? (int)System.Math.Min(int.MaxValue, (now - last).TotalMilliseconds) : int.MaxValue;
                        break;
                    case DrawAttType.coin_free_count:
                        value = account.FreeDraws.TryGetValue((int)DrawType.free_coin, out last) && last.Date == now.Date ? 0 : 1;
                        break;
                }
                ret.AddDrawAttArray(Att(att, value));
            }
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The guild festival of the player's guild: its level (SociatyActivity rows, each
        /// activeIntergration points to the next), all its points, the player's own, the rewards
        /// taken and the seconds until each action may be made again.
        /// </summary>
        [Handles(MessageID.CSGetActivityInfo)]
        private void GetActivityInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetActivityInfo ret = Request.New<SCGetActivityInfo>(MessageID.SCGetActivityInfo);
            ret.ActiveIntegral = 0;
            Account account = request.Account;
            Gang gang = this.GangOf(account);
            if (gang == null)
            {
                ret.ret = (int)ErrorCode.EC_ACTIVITY_INFO_MISSING;
                request.Reply(ret);
                return;
            }
            ret.ActiveLevel = FestivalLevel(gang);
            ret.ActiveValue = gang.FestivalValue;
            ret.MyActiveCount = account.FestivalValue;
            ret.ActivityReward = account.FestivalGuildReward;
            ret.MyActivityReward = account.FestivalReward;
            long now = Server.Now.ToUnixTimeMilliseconds();
            ret.ActivityTaskNum = string.Join(",", System.Array.ConvertAll(account.FestivalReady, ready => System.Math.Max(0, (ready - now) / 1000)));
            ret.ret = 0;
            request.Reply(ret);
        }

        private static int FestivalLevel(Gang gang)
        {
            int level = 1;
            int left = gang.FestivalValue;
            for (SociatyActivity row; (row = Tables.Get<SociatyActivity>(level)) != null && Tables.Get<SociatyActivity>(level + 1) != null && left >= row.activeIntergration; level++)
            {
                left -= row.activeIntergration;
            }
            return level;
        }

        /// <summary>
        /// A festival action (type 2-4, SociatyAction row type - 1): its cost taken, its
        /// contribution added to the player's and the guild's points; refused past its count a day
        /// or before its cooldown has run.
        /// </summary>
        [Handles(MessageID.CSMyActive)]
        private void MyActive(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSMyActive asked = request.Message<CSMyActive>();
            SCMyActive ret = Request.New<SCMyActive>(MessageID.SCMyActive);
            Account account = request.Account;
            Gang gang = this.GangOf(account);
            SociatyAction action = Tables.Get<SociatyAction>(asked.Type_ - 1);
            long now = Server.Now.ToUnixTimeMilliseconds();
            if (gang == null || action == null)
            {
                ret.ret = (int)ErrorCode.EC_ACTIVITY_CFG_MISSING;
                request.Reply(ret);
                return;
            }
            int index = action.id - 1;
            if ((action.daily_cost_time > 0 && account.FestivalActions[index] >= action.daily_cost_time) || account.FestivalReady[index] > now)
            {
                ret.ret = (int)ErrorCode.EC_ACTIVITY_FREQUENCY_REACH;
                request.Reply(ret);
                return;
            }
            PlayerAttType att;
            foreach (JToken cost in action.consume_rewards ?? new JArray())
            {
                string type = (string)cost["type"];
                if (type == "item" ? account.Count((int)cost["id"]) < (int)cost["count"] : !System.Enum.TryParse(type, out att) || account.Currency((int)att) < (int)cost["count"])
                {
                    ret.ret = (int)ErrorCode.EC_ACTIVITY_PRODUCT_NOT_ENOUGH;
                    request.Reply(ret);
                    return;
                }
            }
            Reward reward = new Reward(account);
            foreach (JToken cost in action.consume_rewards ?? new JArray())
            {
                if ((string)cost["type"] == "item")
                {
                    reward.Item((int)cost["id"], -(int)cost["count"]);
                }
                else if (System.Enum.TryParse((string)cost["type"], out att))
                {
                    reward.Currency(att, -(int)cost["count"]);
                }
            }
            account.FestivalActions[index]++;
            account.FestivalReady[index] = now + action.cost_time * 1000L;
            account.FestivalValue += action.contribution;
            gang.FestivalValue += action.contribution;
            ret.nPoint = action.contribution;
            ret.nMarry = asked.Type_;
            ret.rewardMsg = reward.Message;
            ret.bGenPaiClear = true;
            ret.ret = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The player's next own festival reward (the JsonRward rows of ConstDefinition 382), once
        /// the player's points reach its step (ConstDefinition 381); each is taken once.
        /// </summary>
        [Handles(MessageID.CSOpenMyReward)]
        private void OpenMyReward(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSOpenMyReward asked = request.Message<CSOpenMyReward>();
            SCOpenMyReward ret = Request.New<SCOpenMyReward>(MessageID.SCOpenMyReward);
            Account account = request.Account;
            string[] steps = Tables.Get<ConstDefinition>(381).Column3.Split(',');
            string[] rewards = Tables.Get<ConstDefinition>(382).Column3.Split(',');
            int id = asked.MyRewardId;
            if (this.GangOf(account) == null || id != account.FestivalReward + 1 || id > steps.Length || account.FestivalValue < int.Parse(steps[id - 1]))
            {
                ret.ret = (int)ErrorCode.EC_ACTIVITY_INFO_MISSING;
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            Give(reward, Tables.Get<JsonRward>(int.Parse(rewards[id - 1])).Rewards);
            foreach (ItemInfo item in reward.Message.ItemListList)
            {
                ret.AddItemList(item);
            }
            account.FestivalReward = id;
            ret.MyActivityRewardId = id;
            ret.ret = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The guild's next festival reward (id N, the Reward of SociatyActivity row N + 1), once
        /// the guild's festival reached that level; each is taken once a member.
        /// </summary>
        [Handles(MessageID.CSOpenActivityReward)]
        private void OpenActivityReward(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSOpenActivityReward asked = request.Message<CSOpenActivityReward>();
            SCOpenActivityReward ret = Request.New<SCOpenActivityReward>(MessageID.SCOpenActivityReward);
            Account account = request.Account;
            Gang gang = this.GangOf(account);
            int id = asked.RewardId;
            if (gang == null || id != account.FestivalGuildReward + 1 || FestivalLevel(gang) < id + 1)
            {
                ret.ret = (int)ErrorCode.EC_ACTIVITY_INFO_MISSING;
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            Give(reward, Tables.Get<SociatyActivity>(id + 1).Reward);
            foreach (ItemInfo item in reward.Message.ItemListList)
            {
                ret.AddItemList(item);
            }
            account.FestivalGuildReward = id;
            ret.ActivityRewardId = id;
            ret.ret = 0;
            request.Reply(ret);
        }
    }
}
