using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Draw cards, shops, recharge, activities, tasks and rewards (part activities).</summary>
    public class ActivitiesTests
    {
        const string Draw = MainCity.CT + "DrawWindow/";

        static int Diamonds { get { return PlayerManager.GetInstance().m_Diamond; } }
        static int Coins { get { return PlayerManager.GetInstance().m_Coin; } }

        /// <summary>Draws with one button and waits until that many cards are shown.</summary>
        static void DrawWith(string button, int cards)
        {
            MainCity.Click("DrawWindow/" + button);
            Assert.True(MainCity.Run(() => MainCity.IsOpen("DrawWindow/m_DrawItemInfo") && CardsShown() == cards, 1500), "cards shown: " + MainCity.Do("show " + Draw + "m_Cards"));
        }

        static void PutCardsAway()
        {
            MainCity.Click("DrawWindow/m_BtnGoOn");
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("DrawWindow/m_DrawItemInfo"), 300));
        }

        // The server's answer code to a request sent as the game sends it.
        static int Answer(PacketDistributed request, com.elvitix.mo.message.MessageID reply)
        {
            int code = -1;
            MainToolkit.netMsgSystem.Request(request, reply, (c, msg) => code = c);
            Assert.True(MainCity.Run(() => code != -1, 300));
            return code;
        }

        // One draw from the city (the day's first by diamonds is free, the next costs 10); the
        // server counts it in the task data as DS_2 (today) and HS_2 (all).
        static void DrawOnce()
        {
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 10);
            int drawn = (int)TaskDataProvider.Instance.GetValue("HS_2");
            MainCity.Click("MainWindow/m_Town/Draw");
            DrawWith("m_BtnOneDiam", 1);
            Assert.True(MainCity.Run(() => (int)TaskDataProvider.Instance.GetValue("HS_2") == drawn + 1, 300), "HS_2 " + TaskDataProvider.Instance.GetValue("HS_2"));
            PutCardsAway();
            MainCity.Click("DrawWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        static int CardsShown()
        {
            int shown = 0;
            foreach (Transform card in UICamera.FindPath(Draw + "m_Cards").transform)
                if (card.gameObject.activeSelf && card.GetComponent<DrawCard>().m_rewardItem != null) shown++;
            return shown;
        }

        [Fact]
        public void DrawsOneAndTenFromTheCityPaidFromTheCurrency()
        {
            MainCity.Enter();
            // Other tests of the shared game spend coins and diamonds: the account holds at least the
            // draws' prices, and the client counts what the server holds, as a reply would tell it.
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 900);
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 20);
            MainCity.Click("MainWindow/m_Town/Draw");
            // The first draw by diamonds of the day is free (unless another test drew today); the next one costs ConstDefinition 11.
            DrawWith("m_BtnOneDiam", 1);
            PutCardsAway();
            int diamonds = Diamonds;
            DrawWith("m_BtnOneDiam", 1);
            Assert.Equal(diamonds - 10, Diamonds);
            PutCardsAway();
            // Ten by coins costs ConstDefinition 13 and shows ten cards; the pools (ConstDefinition
            // 999/1000) hold the player's own hero and item 1, so each card is item 1 put in the bag.
            int coins = (int)MainCity.Server.Accounts.ByNickName(MainCity.PlayerName).Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin);
            int items = ElviTix.Manager.BagData.Instance.CountItem(1);
            DrawWith("m_BtnTenCoin", 10);
            Assert.Equal(coins - 900, Coins);
            Assert.Equal(items + 10, ElviTix.Manager.BagData.Instance.CountItem(1));
            PutCardsAway();
            MainCity.Click("DrawWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void BuysShopGoodsInTheCurrencyTheShopShows()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_DrawerSwitch");
            MainCity.Click("MainWindow/m_Btn8");
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 10);
            int diamonds = Diamonds;
            int items = ElviTix.Manager.BagData.Instance.CountItem(1);
            // The goods' diamond price is counted against the diamonds: it is paid with no coins.
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            int coin = (int)com.elvitix.mo.message.PlayerAttType.player_coin;
            long coins = me.Currency(coin);
            me.Currencies[coin] = 0;
            HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(me, coin), true);
            // ShopGoods 12: one of item 1 for 10 diamonds.
            MainCity.Click("PropShopWindow/m_Grids/12");
            MainCity.Click("PropShopWindow/popTF/MainShop/Popup/btnYes");
            Assert.True(MainCity.Run(() => Diamonds == diamonds - 10, 300), "diamonds: " + Diamonds);
            Assert.Equal(items + 1, ElviTix.Manager.BagData.Instance.CountItem(1));
            // the buy goes on past the currency bar's tween: the popup counts the item owned, and the
            // bar (coins first, then the goods' diamonds) counts the diamonds left
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "PropShopWindow/popTF/MainShop/Popup/ownedCountLabel").Contains("\"" + (items + 1) + "\""), 100), MainCity.Do("show " + MainCity.CT + "PropShopWindow/popTF/MainShop/Popup/ownedCountLabel"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "PropShopWindow/Bar/c_2/m_Label").Contains("\"" + Diamonds + "\""), 100), MainCity.Do("show " + MainCity.CT + "PropShopWindow/Bar"));
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, coins);
            MainCity.Click("PropShopWindow/m_BtnClose");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            MainCity.Click("MainWindow/m_DrawerSwitch");
        }

        [Fact]
        public void AGiftCodeFromThePlayersWindowIsTakenOnce()
        {
            MainCity.Enter();
            // The server gives out WELCOME for JsonRward 2, 50 diamonds.
            int diamonds = Diamonds;
            MainCity.Click("MainWindow/m_Btn7");
            MainCity.Click("UserAlterWindow/BtnGiftBag");
            MainCity.Type("GiftBagWindow/giftInput/m_Label", "WELCOME");
            MainCity.Click("GiftBagWindow/btnOk");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("GiftBagWindow/btnReward"), 300), MainCity.Do("show " + MainCity.CT + "GiftBagWindow"));
            Assert.Equal(diamonds + 50, Diamonds);
            // Sent again, the server refuses it and nothing more is given.
            MainCity.Click("GiftBagWindow/btnReward");
            Assert.True(MainCity.WaitFor("UserAlterWindow", 300), MainCity.Do("windows"));
            MainCity.Click("UserAlterWindow/BtnGiftBag");
            MainCity.Type("GiftBagWindow/giftInput/m_Label", "WELCOME");
            MainCity.Click("GiftBagWindow/btnOk");
            MainCity.Run(() => false, 100);
            Assert.False(MainCity.IsOpen("GiftBagWindow/btnReward"));
            Assert.Equal(diamonds + 50, Diamonds);
            MainCity.Click("GiftBagWindow/DefaultCloseButton");
            MainCity.Click("UserAlterWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void TheCitysSaleSellsEachOfItsGoodsOnceForDiamondsAndRefreshesThem()
        {
            MainCity.Enter();
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 100);
            MainCity.Click("MainWindow/m_BtnSales");
            string window = MainCity.CT + "ActivitySalesWindow/";
            // ActivitySales 1: two soul jades at half their price of 20 diamonds.
            MainCity.Click("ActivitySalesWindow/Goods/1");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + window + "Pop/m_Price").Contains("text=\"10\""), 100));
            int diamonds = Diamonds;
            int jades = ElviTix.Manager.BagData.Instance.CountItem(501);
            MainCity.Click("ActivitySalesWindow/Pop/m_BtnYes");
            Assert.True(MainCity.Run(() => Diamonds == diamonds - 10, 300), "diamonds: " + Diamonds);
            Assert.Equal(jades + 2, ElviTix.Manager.BagData.Instance.CountItem(501));
            // Sold: the pop-up closes on the goods marked sold out, and the server refuses it again.
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("ActivitySalesWindow/Pop") && MainCity.IsOpen("ActivitySalesWindow/Goods/1/SoldOut"), 1500), MainCity.Do("show " + window));
            com.elvitix.mo.message.CSBuySale again = (com.elvitix.mo.message.CSBuySale)PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSBuySale);
            again.m_SaleID = 1;
            Assert.NotEqual(0, Answer(again, com.elvitix.mo.message.MessageID.SCBuySale));
            // The energy (ConstDefinition 161) waits for all three: the window says so.
            MainCity.Click("ActivitySalesWindow/m_AddPower");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("Buy all three goods first"), 30));
            // A refresh (ConstDefinition 158: 20 diamonds, 400: three) deals other goods into the places not sold.
            diamonds = Diamonds;
            Assert.Contains("text=\"Refreshes left: 3\"", MainCity.Do("show " + window + "m_remainRefreshTimes"));
            MainCity.Click("ActivitySalesWindow/m_BtnReload");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + window + "m_remainRefreshTimes").Contains("text=\"Refreshes left: 2\""), 300), MainCity.Do("show " + window));
            Assert.Equal(diamonds - 20, Diamonds);
            Assert.DoesNotContain(2, SyncSaleManager.shops);
            Assert.DoesNotContain(3, SyncSaleManager.shops);
            Assert.Equal(1, SyncSaleManager.shops[0]);
            // the reels stop, and the goods can be bought again
            Assert.True(MainCity.Run(() => !MainCity.Do("show " + window + "Goods").Contains("(disabled)"), 3000), MainCity.Do("show " + window + "Goods"));
            // each good with its icon (ItemBase ICON)
            Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(MainCity.Do("show " + window + "Goods"), "m_Icon sprite=item_").Count);
            // The other two refreshes are taken, then a fourth is refused and takes nothing.
            com.elvitix.mo.message.CSRefreshSale refresh = (com.elvitix.mo.message.CSRefreshSale)PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSRefreshSale);
            Assert.Equal(0, Answer(refresh, com.elvitix.mo.message.MessageID.SCRefreshSale));
            Assert.Equal(0, Answer(refresh, com.elvitix.mo.message.MessageID.SCRefreshSale));
            Assert.NotEqual(0, Answer(refresh, com.elvitix.mo.message.MessageID.SCRefreshSale));
            Assert.Equal(diamonds - 60, (int)MainCity.Server.Accounts.ByNickName(MainCity.PlayerName).Currency((int)com.elvitix.mo.message.PlayerAttType.player_diamond));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + window + "m_remainRefreshTimes").Contains("text=\"Refreshes left: 0\""), 300));
            // All three bought, the sale's energy is claimed.
            foreach (string goods in new string[] { "2", "3" })
            {
                MainCity.Click("ActivitySalesWindow/Goods/" + goods);
                MainCity.Click("ActivitySalesWindow/Pop/m_BtnYes");
                Assert.True(MainCity.Run(() => !MainCity.IsOpen("ActivitySalesWindow/Pop") && MainCity.IsOpen("ActivitySalesWindow/Goods/" + goods + "/SoldOut"), 1500));
            }
            // the client counts the server's energy
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_energy, 0);
            int energy = (int)PlayerManager.GetInstance().energy;
            MainCity.Click("ActivitySalesWindow/m_AddPower");
            Assert.True(MainCity.Run(() => (int)PlayerManager.GetInstance().energy == energy + 30, 300), "energy: " + (int)PlayerManager.GetInstance().energy);
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("Energy +30"), 30));
            // The next day (the server's day moved, the client's daily reset of the sale) deals the
            // first sale again, none of it sold: its first goods are bought again.
            lock (MainCity.Server.Accounts) MainCity.Server.Accounts.ByNickName(MainCity.PlayerName).DayStarted -= 24 * 3600000L;
            SyncSaleManager.OnDailyTask();
            Assert.True(MainCity.Run(() => string.Join(",", SyncSaleManager.shops) == "1,2,3" && !MainCity.IsOpen("ActivitySalesWindow/Goods/1/SoldOut"), 300), string.Join(",", SyncSaleManager.shops));
            MainCity.Click("ActivitySalesWindow/Goods/1");
            MainCity.Click("ActivitySalesWindow/Pop/m_BtnYes");
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("ActivitySalesWindow/Pop") && MainCity.IsOpen("ActivitySalesWindow/Goods/1/SoldOut"), 1500), MainCity.Do("show " + window));
            MainCity.Click("ActivitySalesWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void TheDailyTasksAreClaimedOneAfterAnotherInOneWindowThenRefused()
        {
            MainCity.Enter();
            // MissionBase 1 (daily, done at level 1) and 2 (a draw today, DS_2 >= 1) give 50 coins each.
            BaseTask task = TaskManager.Instance.FindTaskByID(1);
            BaseTask drawn = TaskManager.Instance.FindTaskByID(2);
            int today = (int)TaskDataProvider.Instance.GetValue("DS_2");
            DrawOnce();
            Assert.Equal(today + 1, (int)TaskDataProvider.Instance.GetValue("DS_2"));
            // the mission button is in the open drawer
            MainCity.Click("MainWindow/m_Btn");
            Assert.True(MainCity.Run(() => task.State == TaskState.complish && drawn.State == TaskState.complish, 300), "tasks " + task.State + " " + drawn.State);
            // a row reads its task's text, not its condition
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "MissionWindow/Scroll/m_MissionGrid/1_9997_2_A").Contains("m_TxtCondition1 text=\"Draw one card today\""), 100), MainCity.Do("show " + MainCity.CT + "MissionWindow/Scroll/m_MissionGrid"));
            int coins = Coins;
            MainCity.Click("MissionWindow/Scroll/m_MissionGrid/1_9998_1_A/m_BtnReward");
            Assert.True(MainCity.Run(() => task.State == TaskState.done, 300), "task " + task.State);
            Assert.Equal(coins + 50, Coins);
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("MissionWindow/Scroll/m_MissionGrid/1_9998_1_A"), 100));
            // the next claim in the same window pays too, by a tap on its row
            MainCity.Click("MissionWindow/Scroll/m_MissionGrid/1_9997_2_A");
            Assert.True(MainCity.Run(() => drawn.State == TaskState.done, 300), "task " + drawn.State);
            Assert.Equal(coins + 100, Coins);
            // Taken: the game sends no second claim, and the server refuses one asked again.
            Assert.Equal(0, TaskManager.Instance.GetTaskReward(null, task));
            com.elvitix.mo.message.CSGetTaskReward again = (com.elvitix.mo.message.CSGetTaskReward)PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetTaskReward);
            again.AddTaskIds(1);
            Assert.NotEqual(0, Answer(again, com.elvitix.mo.message.MessageID.SCGetTaskReward));
            Assert.Equal(coins + 100, Coins);
            MainCity.Click("MissionWindow/m_BtnClose");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void AnAchievementReachedByADrawIsClaimedOnceInTheAchievementsWindow()
        {
            MainCity.Enter();
            // MissionBase 3 (an achievement of type 1): a first draw ever (HS_2 >= 1) gives 10 diamonds.
            BaseTask achievement = TaskManager.Instance.FindTaskByID(3);
            DrawOnce();
            Assert.True(MainCity.Run(() => achievement.State == TaskState.complish, 300), "achievement " + achievement.State);
            MainCity.Click("MainWindow/m_Btn1");
            int diamonds = Diamonds;
            Assert.True(MainCity.Run(() => MainCity.IsOpen("ChanllengeWindow/Scroll/m_AchGrid/a_3"), 300), MainCity.Do("show " + MainCity.CT + "ChanllengeWindow"));
            Assert.Contains("m_Label text=\"Achievements\"", MainCity.Do("show " + MainCity.CT + "ChanllengeWindow/TypeScroll/m_TypeGrid/1"));
            MainCity.Click("ChanllengeWindow/Scroll/m_AchGrid/a_3/m_BtnReward");
            Assert.True(MainCity.Run(() => achievement.State == TaskState.done, 300), "achievement " + achievement.State);
            Assert.Equal(diamonds + 10, Diamonds);
            // the claim ends: the list goes on updating, its row's button off
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("ChanllengeWindow/Scroll/m_AchGrid/a_3/m_BtnReward"), 100), MainCity.Do("show " + MainCity.CT + "ChanllengeWindow/Scroll/m_AchGrid"));
            Assert.Equal(0, TaskManager.Instance.GetTaskReward(null, achievement));
            // Collected with MissionBase 1's 50 coins (both of id 0), its 10 diamonds stay a reward of their own.
            System.Collections.Generic.List<TaskReward> both = TaskReward.CollectReward(new[] { TaskManager.Instance.FindTaskByID(1), achievement });
            Assert.Equal(new[] { 50, 10 }, both.ConvertAll(r => r.count).ToArray());
            Assert.Equal(com.elvitix.mo.message.PlayerAttType.player_diamond, both[1].attType);
            MainCity.Click("ChanllengeWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void TodaysSignInOnEnteringTheCityIsCountedOnce()
        {
            // Entering signed today's day in the sign-in window the city opened (MainCity.Enter);
            // the city's sign-in button shows it counted, and signing it again counts nothing.
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Btn6");
            PlayerManager player = PlayerManager.GetInstance();
            Assert.True(player.IsSignedToday);
            Assert.Equal(1, player.SignInCount);
            string day1 = "SignInWindow/gridPanel/signGrid/0/1/Day(Clone)/";
            Assert.True(MainCity.Run(() => MainCity.IsOpen(day1 + "signedMark"), 1000), MainCity.Do("show " + MainCity.CT + day1));
            Assert.Contains("text=\"Signed in 1 days this month\"", MainCity.Do("show " + MainCity.CT + "SignInWindow/sumLb"));
            // Only the signed day is marked.
            Assert.False(MainCity.IsOpen("SignInWindow/gridPanel/signGrid/0/2/Day(Clone)/signedMark"));
            int coins = Coins;
            int jades = ElviTix.Manager.BagData.Instance.CountItem(501);
            // A signed day's button previews its reward (SignIn 1: a soul jade) and signs nothing.
            MainCity.Click(day1 + "signBt");
            Assert.True(MainCity.WaitFor("RewardInfoWindow", 300), MainCity.Do("windows"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "RewardInfoWindow/m_name").Contains("text=\"Soul Jade\""), 100), MainCity.Do("show " + MainCity.CT + "RewardInfoWindow"));
            MainCity.Click("RewardInfoWindow/DefaultCloseButton");
            Assert.Equal(1, player.SignInCount);
            Assert.Equal(coins, Coins);
            Assert.Equal(jades, ElviTix.Manager.BagData.Instance.CountItem(501));
            // A past day not signed (from the month's second day on) asks the make-up's price first.
            string day2 = "SignInWindow/gridPanel/signGrid/0/2/Day(Clone)/";
            if (UICamera.FindPath(MainCity.CT + day2).GetComponent<SignInItem>().curDay > 1)
            {
                const string dialog = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/";
                MainCity.Click(day2 + "signBt");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + dialog).Contains("sign-in for 10 diamonds?"), 100), MainCity.Do("windows"));
                Assert.Equal("clicked " + dialog + "m_BtnGrid/btn0", MainCity.Do("click " + dialog + "m_BtnGrid/btn0"));
                Assert.Equal(1, player.SignInCount);
            }
            MainCity.Click("SignInWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void AnActivitysRewardIsClaimedFromItsGroupOnceThenRefused()
        {
            MainCity.Enter();
            // The server runs activity 1 (100 coins once the player is level 1) in group 2.
            MainCity.Click("MainWindow/m_BtnActivity");
            MainCity.Click("ActivityWindow/Scroll/m_rectGrid/oag2");
            string row = "ActivityWindow/m_detailsTrans/actDetail/m_ActList/0/";
            TOperateActivity activity = OperateActivityManager.Instance.FindActivity(1);
            Assert.Equal(TaskState.complish, activity.state);
            Assert.Contains("text=\"Open\"", MainCity.Do("show " + MainCity.CT + "ActivityWindow/Scroll/m_rectGrid/oag2/actTime"));
            Assert.Contains("text=\"Claim\"", MainCity.Do("show " + MainCity.CT + row + "m_BtnActDo/m_Label"));
            int coins = Coins;
            MainCity.Click(row + "m_BtnActDo");
            Assert.True(MainCity.Run(() => activity.state == TaskState.done, 300), "activity " + activity.state);
            Assert.Equal(coins + 100, Coins);
            Assert.True(MainCity.Run(() => MainCity.IsOpen(row + "m_DoneMark") && !MainCity.IsOpen(row + "m_BtnActDo"), 100));
            // Asked again, the server refuses it.
            com.elvitix.mo.message.CSGetOAReward again = (com.elvitix.mo.message.CSGetOAReward)PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetOAReward);
            again.actId = 1;
            Assert.NotEqual(0, Answer(again, com.elvitix.mo.message.MessageID.SCGetOAReward));
            Assert.Equal(coins + 100, Coins);
            MainCity.Click("ActivityWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void TheQuizFromTheActivityWindowIsAnsweredRightToItsEndAndPays()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_BtnActivity");
            MainCity.Click("ActivityWindow/Scroll/m_rectGrid/oag90");
            MainCity.Click("ActivityWindow/m_detailsTrans/actDetail/m_BtnAnswer");
            // ActivityQuestion 1: the answer window shows its question and its answers shuffled.
            string window = MainCity.CT + "AnswerActivityWindow/";
            try
            {
                Assert.True(MainCity.Run(() => MainCity.Do("show " + window + "RightText").Contains("How many days has a week?"), 300), MainCity.Do("show " + window));
                int coins = Coins;
                int right = 1;
                while (!MainCity.Do("show " + window + "Options/" + right + "/Label").Contains("text=\"Seven\""))
                    right++;
                MainCity.Click("AnswerActivityWindow/Options/" + right);
                Assert.True(MainCity.Run(() => Coins == coins + 100, 300), "coins: " + Coins);
                Assert.Equal(1 | 1 << 16, PlayerManager.GetInstance().AnswerTimes);
                // The next question follows, and so on to the day's tenth (ConstDefinition 373), each answered right.
                Assert.True(MainCity.Run(() => MainCity.Do("show " + window + "RightText").Contains("Which colour is the sky?"), 300));
                int diamonds = Diamonds;
                for (int answered = 1; answered < 10; answered++)
                {
                    Assert.True(MainCity.Run(() => MainCity.Do("show " + window + "Info").Contains("text=\"" + (answered + 1) + "\""), 1000), MainCity.Do("show " + window));
                    ElviTix.TableUtility.ActivityQuestion question = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.ActivityQuestion>(AnswerActivityWindow.IdList[answered]);
                    right = 1;
                    while (!MainCity.Do("show " + window + "Options/" + right + "/Label").Contains("text=\"" + Strings.LookUpDictionary(question.Ans[0]) + "\""))
                        right++;
                    MainCity.Click("AnswerActivityWindow/Options/" + right);
                    Assert.True(MainCity.Run(() => (PlayerManager.GetInstance().AnswerTimes & 0xffff) == answered + 1, 300));
                    if (answered == 2)
                        Assert.True(MainCity.Run(() => MainCity.Do("show " + window + "FaultText").Contains("text=\"Three right in a row!\""), 100), MainCity.Do("show " + window + "FaultText"));
                }
                // The end panel shows the right answers and the quiz's reward (JsonRward 9001: 20 diamonds), which is paid.
                Assert.True(MainCity.Run(() => MainCity.IsOpen("AnswerActivityWindow/ExtraReward"), 1000), MainCity.Do("show " + window));
                Assert.Contains("text=\"The quiz is over. Right answers: 10/10\"", MainCity.Do("show " + window + "ExtraReward/Reward"));
                Assert.Contains("m_ItemName text=\"Diamonds\"", MainCity.Do("show " + window + "ExtraReward/Rewards/RewardItem"));
                Assert.Equal(diamonds + 20, Diamonds);
                MainCity.Click("AnswerActivityWindow/ExtraReward");
                Assert.True(MainCity.Run(() => !MainCity.IsOpen("AnswerActivityWindow"), 300), MainCity.Do("windows"));
            }
            finally
            {
                // a failure leaves no window open over the city for the tests after it
                if (MainCity.IsOpen("AnswerActivityWindow"))
                    MainCity.Click("AnswerActivityWindow/DefaultCloseButton");
            }
            MainCity.Click("ActivityWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void AFundIsRefusedBelowItsVipLevelThenBoughtOnceAndPays()
        {
            MainCity.Enter();
            // The server runs the funds of ConstDefinition 9302: the normal one (type 6, VIP 1) pays 100 diamonds.
            MainCity.Click("MainWindow/m_BtnActivity");
            MainCity.Click("ActivityWindow/Scroll/m_rectGrid/oag20");
            string detail = MainCity.CT + "ActivityWindow/m_detailsTrans/actDetail/";
            Assert.Contains("text=\"Normal fund (VIP 1)\"", MainCity.Do("show " + detail + "m_Button"));
            Assert.Contains("text=\"Senior fund (VIP 3)\"", MainCity.Do("show " + detail + "m_Button2"));
            TOperateActivity fund = OperateActivityManager.Instance.FindActivity(0x40000006);
            Assert.Equal(TaskState.doing, fund.state);
            int diamonds = Diamonds;
            // At VIP 0 the fund is refused with the recharge offer (MsgConfig 6306: no and yes), which opens the recharge window.
            const string dialog = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/";
            MainCity.Click("ActivityWindow/m_detailsTrans/actDetail/m_Button");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + dialog).Contains("asks for a higher VIP level"), 100), MainCity.Do("show " + dialog));
            MainCity.Run(() => false, 100);
            Assert.Equal("clicked " + dialog + "m_BtnGrid/btn1", MainCity.Do("click " + dialog + "m_BtnGrid/btn1"));
            Assert.True(MainCity.WaitFor("RechargeWindow", 300), MainCity.Do("windows"));
            MainCity.Click("RechargeWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("ActivityWindow", 300), MainCity.Do("windows"));
            // and the server refuses it below its VIP level too
            com.elvitix.mo.message.CSBuyFoundation buy = (com.elvitix.mo.message.CSBuyFoundation)PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSBuyFoundation);
            buy.mFoundationType = 6;
            Assert.NotEqual(0, Answer(buy, com.elvitix.mo.message.MessageID.SCGetOAReward));
            Assert.Equal(diamonds, Diamonds);
            Assert.Equal(TaskState.doing, fund.state);
            // The player's VIP level raised to 1 (recharge stays unpaid: the test sets it, and puts it back), the fund is bought.
            int vip = (int)com.elvitix.mo.message.PlayerAttType.player_vip;
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            try
            {
                MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_vip, 1);
                MainCity.Click("ActivityWindow/m_detailsTrans/actDetail/m_Button");
                Assert.True(MainCity.Run(() => Diamonds == diamonds + 100, 300), "diamonds: " + Diamonds);
                Assert.True(MainCity.Run(() => fund.state == TaskState.done, 300), "fund " + fund.state);
                // One fund bought, neither is sold again: the window says so, and the server refuses it.
                MainCity.Click("ActivityWindow/m_detailsTrans/actDetail/m_Button2");
                Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("Fund already bought"), 30));
                com.elvitix.mo.message.CSBuyFoundation again = (com.elvitix.mo.message.CSBuyFoundation)PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSBuyFoundation);
                again.mFoundationType = 7;
                Assert.NotEqual(0, Answer(again, com.elvitix.mo.message.MessageID.SCGetOAReward));
                Assert.Equal(diamonds + 100, Diamonds);
            }
            finally
            {
                lock (MainCity.Server.Accounts)
                {
                    me.Currencies[vip] = 0;
                    HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(me, vip), true);
                }
            }
            MainCity.Click("ActivityWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void APromotionsGoodsAreBoughtOnceAtTheirDiscountedPrice()
        {
            MainCity.Enter();
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 20);
            MainCity.Click("MainWindow/m_BtnActivity");
            MainCity.Click("ActivityWindow/Scroll/m_rectGrid/oag30");
            // Goods 1: five soul jades for 40 diamonds at half price, once.
            string goods = "ActivityWindow/m_detailsTrans/actDetail/grid/0";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + goods + "/mCashText").Contains("text=\"20\""), 300), MainCity.Do("show " + MainCity.CT + "ActivityWindow/m_detailsTrans"));
            int diamonds = Diamonds;
            int jades = ElviTix.Manager.BagData.Instance.CountItem(501);
            MainCity.Click(goods);
            MainCity.Click("ShopPopGeneral/yesBtn");
            Assert.True(MainCity.Run(() => Diamonds == diamonds - 20, 300), "diamonds: " + Diamonds);
            Assert.Equal(jades + 5, ElviTix.Manager.BagData.Instance.CountItem(501));
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("ShopPopGeneral"), 300));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + goods + "/mVipLimitText").Contains("text=\"0 left\""), 100), MainCity.Do("show " + MainCity.CT + goods));
            // Bought: the server refuses it again.
            com.elvitix.mo.message.CSBuyPromotion again = (com.elvitix.mo.message.CSBuyPromotion)PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSBuyPromotion);
            again.pLogicId = 1;
            Assert.NotEqual(0, Answer(again, com.elvitix.mo.message.MessageID.SCBuyPromotion));
            Assert.Equal(diamonds - 20, Diamonds);
            MainCity.Click("ActivityWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void TheGuildFestivalFromTheCityPaysTheOwnRewardOfARepairOnce()
        {
            MainCity.Enter();
            // The festival is a guild's: out of one, the first listed guild is joined (and left at the end).
            MainCity.Click("MainWindow/m_Town/Guild");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("Sociaty") || MainCity.IsOpen("SociatyJoin"), 500));
            bool joined = MainCity.IsOpen("SociatyJoin");
            if (joined)
            {
                MainCity.Click("SociatyJoin/m_BtnQuickJoin");
            }
            MainCity.Click("Sociaty/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
            // The server runs its days (group 48) from an hour ago: the city's entry opens its window.
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 100);
            MainCity.Click("MainWindow/m_Town/Festival/activeRoot/mActivityBtn");
            // SociatyAction 1: a repair for 100 coins gives 10 points, the first own reward's step (ConstDefinition 381).
            int coins = Coins;
            MainCity.Click("FestivalActiveWindow/Actions/1");
            Assert.True(MainCity.Run(() => Coins == coins - 100, 300), "coins: " + Coins);
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "FestivalActiveWindow/Feed/Grid").Contains("made a repair: +10\""), 300), MainCity.Do("show " + MainCity.CT + "FestivalActiveWindow/Feed"));
            // The own reward (JsonRward 4801: two soul jades) is claimed once: its button goes off and the server refuses it again.
            int jades = ElviTix.Manager.BagData.Instance.CountItem(501);
            MainCity.Click("FestivalActiveWindow/MyReward/Claim");
            Assert.True(MainCity.Run(() => ElviTix.Manager.BagData.Instance.CountItem(501) == jades + 2, 300), "jades: " + ElviTix.Manager.BagData.Instance.CountItem(501));
            Assert.StartsWith("disabled: ", MainCity.Do("click " + MainCity.CT + "FestivalActiveWindow/MyReward/Claim"));
            com.elvitix.mo.message.CSOpenMyReward again = (com.elvitix.mo.message.CSOpenMyReward)PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSOpenMyReward);
            again.SetPlayerId(PlayerManager.GetInstance().playerSerId);
            again.SetMyRewardId(1);
            Assert.NotEqual(0, Answer(again, com.elvitix.mo.message.MessageID.SCOpenMyReward));
            Assert.Equal(jades + 2, ElviTix.Manager.BagData.Instance.CountItem(501));
            MainCity.Click("FestivalActiveWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            if (joined)
            {
                // MsgConfig 142: no and yes.
                const string yes = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_BtnGrid/btn1";
                MainCity.Click("MainWindow/m_Town/Guild");
                MainCity.Click("Sociaty/Buildings/Members");
                MainCity.Click("SociatyMember/quitButton");
                Assert.True(MainCity.Run(() => UICamera.FindPath(yes) != null, 100));
                MainCity.Run(() => false, 100);
                Assert.Equal("clicked " + yes, MainCity.Do("click " + yes));
                Assert.True(MainCity.WaitFor("MainWindow", 500));
            }
        }

        [Fact]
        public void TheTaskListsKeepAchievementsApartFromTheDailyTasks()
        {
            MainCity.Enter();
            // The mission window lists what AchievementFilter(false) keeps, the achievements window
            // what AchievementFilter() keeps, whatever state the task is in.
            BaseTask daily = TaskManager.Instance.FindTaskByID(1);
            ElviTix.TableUtility.MissionBase row = new ElviTix.TableUtility.MissionBase();
            row.init("2\t0\t0\tFirst win\t\t1\tR12>=1\t\t1\t[]\t0\t\t\t0\tR12>=1\t8".Split('\t'));
            BaseTask achievement = new BaseTask(row);
            Assert.True(new AchievementFilter().FilterTarget(achievement));
            Assert.False(new AchievementFilter().FilterTarget(daily));
            Assert.True(new AchievementFilter(false, false).FilterTarget(daily));
            Assert.False(new AchievementFilter(false, false).FilterTarget(achievement));
        }

        [Fact]
        public void ARechargeFromTheCityIsLeftUnpaid()
        {
            MainCity.Enter();
            // diamonds charged before (set here: billing pays nothing) count toward VIP 1 (VipBase: 60) at VIP 0
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_charge_diamon, 40);
            MainCity.Click("MainWindow/m_PlayerView/moreDiamondBtn");
            int diamonds = Diamonds;
            // The products come from the server; buying one goes to the billing stand-in, which never pays.
            // Its price label reads as a price.
            Assert.True(MainCity.Run(() => MainCity.IsOpen("RechargeWindow/grid/1"), 300), MainCity.Do("show " + MainCity.CT + "RechargeWindow"));
            Assert.Matches("text=\"[0-9.]+\"", MainCity.Do("show " + MainCity.CT + "RechargeWindow/grid/1"));
            // and its currency (GRoot's m_UseCurrency, ConstDefinition 371's names)
            Assert.Contains("priceTypeLabel text=\"CNY\"", MainCity.Do("show " + MainCity.CT + "RechargeWindow/grid/1"));
            Assert.Matches("vipLevel1 text=\"0\"[\\s\\S]*vipLevelInfo text=\"40/60\"", MainCity.Do("show " + MainCity.CT + "RechargeWindow"));
            MainCity.Click("RechargeWindow/grid/1");
            MainCity.Run(() => false, 200);
            Assert.Equal(diamonds, Diamonds);
            Assert.True(MainCity.IsOpen("RechargeWindow"));
            // The privileges open the VIP window at level 1 (VipBase), and its next button the next level.
            MainCity.Click("RechargeWindow/privilegeBtn");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "VIPWindow/m_VipNum").Contains("text=\"1\""), 300), MainCity.Do("show " + MainCity.CT + "VIPWindow"));
            MainCity.Click("VIPWindow/m_NextVip");
            Assert.Contains("text=\"2\"", MainCity.Do("show " + MainCity.CT + "VIPWindow/m_VipNum"));
            MainCity.Click("VIPWindow/DefaultCloseButton");
            MainCity.Click("RechargeWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            // the other tests play a player who has charged nothing
            lock (MainCity.Server.Accounts) MainCity.Server.Accounts.ByNickName(MainCity.PlayerName).Currencies[(int)com.elvitix.mo.message.PlayerAttType.player_charge_diamon] = 0;
            PlayerManager.GetInstance().mrmb = 0;
        }
    

        [Fact]
        public void TheDrawActivityFromTheCityDrawsACardForItsPrice()
        {
            MainCity.Enter();
            // The city's building opens the draw activity's window (group 110): eight cards dealt by
            // the server from the pools ItemGroup 59-61 (exp potions, coin pouches, enhance stones).
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            System.Func<int> prizes = () => ElviTix.Manager.BagData.Instance.CountItem(5001) + ElviTix.Manager.BagData.Instance.CountItem(5002) + ElviTix.Manager.BagData.Instance.CountItem(5003);
            int tokens = ElviTix.Manager.BagData.Instance.CountItem(801);
            int held = prizes();
            // the server sends the activity's end, seven days on: the building tells the days left
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "MainWindow/m_Town/Cards/mTxtLeftTime").Contains("text=\"Ends in 6 days\""), 300), MainCity.Do("show " + MainCity.CT + "MainWindow/m_Town/Cards"));
            MainCity.Click("MainWindow/m_Town/Cards/Sign");
            // A card asks first, then is drawn for a card token (ConstDefinition 372) and shows its prize, which is put in the bag.
            MainCity.Click("ActivityDrawCards/Cards/Card3");
            MainCity.Click("ActivityDrawCards/Message/sureButton");
            string card = MainCity.CT + "ActivityDrawCards/Cards/Card3/m_lbDescrip";
            Assert.True(MainCity.Run(() => System.Text.RegularExpressions.Regex.IsMatch(MainCity.Do("show " + card), "text=\"(Exp potion|Coin pouch|Enhance stone)\""), 300), MainCity.Do("show " + card));
            Assert.True(prizes() > held, "prizes " + prizes());
            Assert.Equal(tokens - 1, ElviTix.Manager.BagData.Instance.CountItem(801));
            Assert.Equal(tokens - 1, me.Count(801));
            Assert.Contains("text=\"" + (tokens - 1) + "\"", MainCity.Do("show " + MainCity.CT + "ActivityDrawCards/m_CurrentCount"));
            // A tap on the opened card while the next draw's answer is on its way leaves that draw on its own card.
            MainCity.Click("ActivityDrawCards/Cards/Card5");
            MainCity.Click("ActivityDrawCards/Message/sureButton");
            System.Threading.Thread.Sleep(300);
            Assert.StartsWith("clicked", UICamera.Execute("click " + MainCity.CT + "ActivityDrawCards/Cards/Card3"));
            string next = MainCity.CT + "ActivityDrawCards/Cards/Card5/m_lbDescrip";
            Assert.True(MainCity.Run(() => System.Text.RegularExpressions.Regex.IsMatch(MainCity.Do("show " + next), "text=\"(Exp potion|Coin pouch|Enhance stone)\""), 300), MainCity.Do("show " + next));
            MainCity.Click("ActivityDrawCards/DefaultCloseButton");
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("ActivityDrawCards") && MainCity.IsOpen("MainWindow"), 300));
        }
        /// <summary>The city's entry opens the daily activities' chooser (activity groups 1 and 2).</summary>
        static void OpenActivities()
        {
            MainCity.Click("MainWindow/m_Town/Activities");
            Assert.True(MainCity.WaitFor("ActivityChooseWindow/Node2", 300), MainCity.Do("windows"));
        }

        /// <summary>Whether the chooser's tile shows TEXT on its label (once the window has taken its entry's message).</summary>
        static bool TileShows(string label, string text)
        {
            return MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ActivityChooseWindow/" + label).Contains("text=\"" + text), 300);
        }

        [Fact]
        public void TheActivityCopyIsChosenFoughtForItsTripleRewardAndItsRunsComeBackTheNextDay()
        {
            MainCity.Enter();
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_energy, 12);
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            int ore = ElviTix.Manager.BagData.Instance.CountItem(502);
            // the city's banner (ActivityBoard) shows an open activity's (the copy's, all day), its tap opens the activity window
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "MainWindow/m_Board/m_BtnPublish").Contains("sprite=activity_"), 300), MainCity.Do("show " + MainCity.CT + "MainWindow/m_Board"));
            MainCity.Click("MainWindow/m_Board/m_BtnPublish");
            Assert.True(MainCity.WaitFor("ActivityWindow", 300), MainCity.Do("windows"));
            Assert.Equal(ActivityStatement.opened, ActivityManager.Instance.CurrentActivity.State);
            MainCity.Click("ActivityWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300), MainCity.Do("windows"));
            // the copy's tile (ActivityGroup 1: two runs a day) opens its difficulty window
            OpenActivities();
            Assert.True(TileShows("Node1/m_ActDailyTimes", "2 left today"), MainCity.Do("show " + MainCity.CT + "ActivityChooseWindow/Node1"));
            MainCity.Click("ActivityChooseWindow/Node1");
            // the hard difficulty's triple-reward run (DungeonSchedule 412: 12 ore), fought as a copy is
            MainCity.Click("ActiveDifficultyYaoQian/Diff/2");
            Assert.Contains("text=\"X4\"", MainCity.Do("show " + MainCity.CT + "ActiveDifficultyYaoQian/Diff/2/reward0/m_ItemNum"));
            MainCity.Click("ActiveDifficultyYaoQian/m_NormalRoot/m_BtnTreble");
            MainCity.Click("ActiveDifficultyYaoQian/m_TrebleRoot/m_BtnTrebleStart");
            string slot = "ChooseHeroWindow/Scroll/m_Grid/A1#Tank/";
            Assert.True(MainCity.WaitFor(slot.TrimEnd('/'), 300), MainCity.Do("windows"));
            MainCity.Run(() => false, 100);
            if (MainCity.IsOpen(slot + "Toggle_False")) MainCity.Click(slot + "Toggle_False");
            MainCity.Click("ChooseHeroWindow/m_FightButton");
            Assert.True(MainCity.WaitFor("StatementWindow/itemViewBackBt", 4000), MainCity.Do("windows"));
            Assert.Equal(ore + 12, ElviTix.Manager.BagData.Instance.CountItem(502));
            MainCity.Click("StatementWindow/itemViewBackBt");
            Assert.True(MainCity.WaitFor("MainWindow", 1500), MainCity.Do("windows"));
            // one run used, as the server's state tells it; the next day (the server's day moved, the
            // client's daily reset) both are back
            OpenActivities();
            Assert.True(TileShows("Node1/m_ActDailyTimes", "1 left today"), MainCity.Do("show " + MainCity.CT + "ActivityChooseWindow/Node1"));
            Assert.Equal(1, me.ActivityUses[1]);
            MainCity.Click("ActivityChooseWindow/DefaultCloseButton");
            lock (MainCity.Server.Accounts) me.DayStarted -= 24 * 3600000L;
            typeof(GGameGateWay).GetMethod("OnDailyTask", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            Assert.True(MainCity.Run(() => ActivityManager.Instance.FindActivity(1).UsedCount == 0, 600));
            OpenActivities();
            Assert.True(TileShows("Node1/m_ActDailyTimes", "2 left today"), MainCity.Do("show " + MainCity.CT + "ActivityChooseWindow/Node1"));
            Assert.True(MainCity.Run(() => !me.ActivityUses.ContainsKey(1), 100));
            MainCity.Click("ActivityChooseWindow/DefaultCloseButton");
        }

        /// <summary>Moves the server's clock to today's HOUR:30 (UTC) and the client's with it, as the
        /// entry asks the server's time (CSGetSysInfo, sysinfo_time); -1 puts it back.</summary>
        static void ClockAt(int hour)
        {
            System.DateTime now = System.DateTime.UtcNow;
            GameServer.Server.ClockOffset = hour < 0 ? System.TimeSpan.Zero : now.Date.AddHours(hour).AddMinutes(30) - now;
            com.elvitix.mo.message.CSGetSysInfo time = (com.elvitix.mo.message.CSGetSysInfo)PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetSysInfo);
            time.AddInfoIDs((int)com.elvitix.mo.message.SysInfoID.sysinfo_time);
            MainToolkit.instance.Request(time, com.elvitix.mo.message.MessageID.SCGetSysInfo);
            Assert.True(MainCity.Run(() => System.Math.Abs((MoDateUtil.Now - GameServer.Server.Now.UtcDateTime).TotalMinutes) < 1, 300), MoDateUtil.Now.ToString());
        }

        [Fact]
        public void TheEnergyHandoutIsTakenInItsHoursOnceAndRefusedOutsideThem()
        {
            MainCity.Enter();
            ActivityObject handout = ActivityManager.Instance.FindActivity(2);
            // what the server counts on its clock while it is moved (the ghosts' refresh hours, the
            // energy coming back) is kept for the tests after this one
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            System.Collections.Generic.List<long[]> ghosts = new System.Collections.Generic.List<long[]>();
            foreach (GameServer.Ghost ghost in me.Ghosts.Values) ghosts.Add(new long[] { ghost.Id, ghost.Refreshed, ghost.Happy, ghost.Hungry });
            long energyFrom = me.EnergyFrom;
            try
            {
                // 12:30, in its first hours (ActivityGroup 2: 12:00-14:00 and 18:00-20:00): taken for 60
                // energy (the client counting the server's, come back on its clock)
                ClockAt(12);
                MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_energy, 0);
                int energy = (int)PlayerManager.GetInstance().energy;
                Assert.True(MainCity.Run(() => handout.State == ActivityStatement.opened, 600), handout.State.ToString());
                OpenActivities();
                MainCity.Click("ActivityChooseWindow/Node2");
                Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("Energy +60, now " + (energy + 60)), 300), MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay"));
                // once in those hours (its tile reads it used up); at 15:30 it waits for the next ones, and the server refuses it outside them
                Assert.Equal(ActivityStatement.onLimit, handout.State);
                Assert.True(TileShows("Node2/m_ActStatement", "Used up"), MainCity.Do("show " + MainCity.CT + "ActivityChooseWindow/Node2"));
                Assert.Equal(GameServer.Server.Refused, Answer(Take(2, 0), com.elvitix.mo.message.MessageID.SCTakeActivity));
                MainCity.Click("ActivityChooseWindow/DefaultCloseButton");
                ClockAt(15);
                OpenActivities();
                Assert.True(MainCity.Run(() => handout.State == ActivityStatement.waitting, 600), handout.State.ToString());
                Assert.True(TileShows("Node2/m_ActOpenTime", "Opens in 2h "), MainCity.Do("show " + MainCity.CT + "ActivityChooseWindow/Node2"));
                Assert.Equal(GameServer.Server.Refused, Answer(Take(2, 1), com.elvitix.mo.message.MessageID.SCTakeActivity));
                MainCity.Click("ActivityChooseWindow/DefaultCloseButton");
                // at 21:30, past both, it waits for the next day's, its time written out (Dictionary 240043)
                ClockAt(21);
                OpenActivities();
                Assert.True(MainCity.Run(() => System.Text.RegularExpressions.Regex.IsMatch(MainCity.Do("show " + MainCity.CT + "ActivityChooseWindow/Node2/m_ActOpenTime"), "text=\"Opens \\d{4}-\\d{2}-\\d{2} \\d{2}:00:00\""), 300),
                    MainCity.Do("show " + MainCity.CT + "ActivityChooseWindow/Node2"));
                MainCity.Click("ActivityChooseWindow/DefaultCloseButton");
            }
            finally
            {
                ClockAt(-1);
                lock (MainCity.Server.Accounts)
                {
                    foreach (long[] ghost in ghosts)
                    {
                        me.Ghosts[(int)ghost[0]].Refreshed = ghost[1];
                        me.Ghosts[(int)ghost[0]].Happy = (int)ghost[2];
                        me.Ghosts[(int)ghost[0]].Hungry = (int)ghost[3];
                    }
                    me.EnergyFrom = energyFrom;
                }
            }
        }

        static com.elvitix.mo.message.CSTakeActivity Take(int activity, int time)
        {
            com.elvitix.mo.message.CSTakeActivity take = (com.elvitix.mo.message.CSTakeActivity)PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSTakeActivity);
            take.SetActID(activity);
            take.SetTakeTime(time);
            return take;
        }

        [Fact]
        public void TheHaoTianTowerFromTheCityExploresForATokenBoughtInItsShop()
        {
            MainCity.Enter();
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 100);
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            int token = (int)com.elvitix.mo.message.PlayerAttType.haoTianToken;
            // The city's entry opens the tower's group (50) in the activity window; its guide button the tower's window.
            MainCity.Click("MainWindow/m_Town/HaoTian");
            MainCity.Click("ActivityWindow/m_detailsTrans/actDetail/m_BtnGuid");
            Assert.True(MainCity.WaitFor("HaoTian", 300), MainCity.Do("windows"));
            // Its shop (store 19) sells an explore token for 100 coins.
            long tokens = me.Currency(token);
            MainCity.Click("HaoTian/Shop/Button");
            MainCity.Click("PropShopWindow/m_Grids/1901");
            MainCity.Click("PropShopWindow/popTF/MainShop/Popup/btnYes");
            Assert.True(MainCity.Run(() => OperateActivityManager.Instance.ExploreTicket == tokens + 1, 300), "tokens " + OperateActivityManager.Instance.ExploreTicket);
            MainCity.Click("PropShopWindow/m_BtnClose");
            string tower = MainCity.CT + "HaoTian/";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + tower + "m_CurrentExploreTokens").Contains("text=\"" + (tokens + 1) + "\""), 300), MainCity.Do("show " + tower + "m_CurrentExploreTokens"));
            // The day's first explore (HTTower_main 1) takes a token, adds a book page and gives a box's reward.
            MainCity.Click("HaoTian/m_BtnExplore");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("HaoTian/m_RewardPop"), 300), MainCity.Do("show " + tower));
            Assert.Equal(tokens, me.Currency(token));
            Assert.Contains("text=\"+1\"", MainCity.Do("show " + tower + "m_RewardPop/m_GainedBookPage"));
            Assert.Matches("m_ItemName text=\"(Soul Jade|Exp potion|Coins)\"", MainCity.Do("show " + tower + "m_RewardPop/m_ExploreResult"));
            Assert.Contains("text=\"1/3\"", MainCity.Do("show " + tower + "m_BookPages"));
            // With no token left (a new player holds none), the next explore (HTTower_main 2) is refused.
            com.elvitix.mo.message.CSHaoTianExplore again = (com.elvitix.mo.message.CSHaoTianExplore)PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSHaoTianExplore);
            again.cost = 2;
            Assert.Equal(GameServer.Server.NoExploreTokens, Answer(again, com.elvitix.mo.message.MessageID.SCHaoTianExplore));
            MainCity.Click("HaoTian/m_RewardPop");
            MainCity.Click("HaoTian/DefaultCloseButton");
            MainCity.Click("ActivityWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300), MainCity.Do("windows"));
        }
    }
}
