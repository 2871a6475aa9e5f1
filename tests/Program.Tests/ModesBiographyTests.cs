using Xunit;

namespace Program.Tests
{
    /// <summary>The biography and the other modes that no other test opens.</summary>
    public class ModesBiographyTests
    {
        const string Map = "BiographyWindow/layeredViewport/mapPage/itemMount/UI_BiogragyMap(Clone)/up/";

        [Fact]
        public void ABiographysRoadIsWalkedAStepAPointItsRewardsTakenAndItsRouteWalkedAgain()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/Biography");
            // the biography the server synced: its start point (1101) done and the next one open, two of four
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BiographyMainWindow/m_BiogList/m_GridSupport/0/BG/SubTitle").Contains("text=\"50%\""), 300));
            MainCity.Click("BiographyMainWindow/m_BiogList/m_GridSupport/0/BG");
            // the first going-through's chest, not earned yet, shows what it holds
            MainCity.Click("BiographyMainWindow/m_FirstReward");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BiographyMainWindow/m_RewardShow").Contains("m_ItemNum text=\"X100\""), 300), MainCity.Do("show " + MainCity.CT + "BiographyMainWindow/m_RewardShow"));
            MainCity.Click("BiographyMainWindow/m_RewardShow/m_RewardShowCloseBtn");
            MainCity.Click("BiographyMainWindow/m_BiogDetails/m_OperationBtn");
            int ores = ElviTix.Manager.BagData.Instance.CountItem(502);
            // the end point (1103) is not next to the hero: no step is taken
            MainCity.Click(Map + "03/UI_BiographyItem(Clone)");
            MainCity.Run(() => false, 50);
            Assert.Equal(1101, BiographyManager.GetInstance().mCurTaskLineId);
            Assert.Equal(10, PlayerManager.GetInstance().power);
            // the reward point next to it: the server takes a step and pays its three Iron Ores, shown on the map
            MainCity.Click(Map + "02/UI_BiographyItem(Clone)");
            string rewards = MainCity.CT + "BiographyWindow/m_RewardsWindow/m_get_rewards/inside/RewardPrefab(Clone)/m_ItemNum";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + rewards).Contains("text=\"X3\""), 600), MainCity.Do("show " + MainCity.CT + "BiographyWindow/m_RewardsWindow"));
            Assert.Equal(1102, BiographyManager.GetInstance().mCurTaskLineId);
            Assert.Equal(9, PlayerManager.GetInstance().power);
            // the map's step counter follows (of ConstDefinition 299's ten)
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BiographyWindow/m_step_num").Contains("text=\"9/10\""), 100), MainCity.Do("show " + MainCity.CT + "BiographyWindow/m_step_num"));
            Assert.Equal(ores + 3, ElviTix.Manager.BagData.Instance.CountItem(502));
            // the reward shown, the point is done and the choice point (1104) can be walked to
            Assert.True(MainCity.Run(() => BiographyManager.GetInstance().curIndex == BiographyManager.State.None && !MainCity.IsOpen("BiographyWindow/m_RewardsWindow"), 600));
            Assert.Equal(com.elvitix.mo.message.BiographyState.SUCCEED, BiographyManager.GetInstance().GetStateById(1102));
            Assert.Equal(com.elvitix.mo.message.BiographyState.TOUCHABLE, BiographyManager.GetInstance().GetStateById(1104));
            // its story asks a question; the answer the server takes makes the point done, and the end point can be walked to
            MainCity.Click(Map + "04/UI_BiographyItem(Clone)");
            const string question = "UI_Root/WinRoot/CT1/SitcomQuestionWindow/";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + question + "btns/0").Contains("text=\"Show him the road\""), 600), MainCity.Do("show " + question));
            Assert.Equal("clicked " + question + "btns/0", MainCity.Do("click " + question + "btns/0"));
            Assert.True(MainCity.Run(() => BiographyManager.GetInstance().GetStateById(1104) == com.elvitix.mo.message.BiographyState.SUCCEED && BiographyManager.GetInstance().curIndex == BiographyManager.State.None, 600));
            Assert.False(UICamera.FindPath(question).activeInHierarchy);
            Assert.Equal(1, BiographyManager.GetInstance().result);
            Assert.Equal(com.elvitix.mo.message.BiographyState.TOUCHABLE, BiographyManager.GetInstance().GetStateById(1103));
            // the end point ends the road: back in the biography's details, its first going-through pays 100 coins
            MainCity.Click(Map + "03/UI_BiographyItem(Clone)");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("BiographyMainWindow/m_BiogDetails"), 600), MainCity.Do("windows"));
            Assert.Equal(1103, BiographyManager.GetInstance().mCurTaskLineId);
            // ended, its button resets the road
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BiographyMainWindow/m_BiogDetails/m_OperationBtn").Contains("text=\"Reset\""), 100), MainCity.Do("show " + MainCity.CT + "BiographyMainWindow/m_BiogDetails/m_OperationBtn"));
            // its list counts every point done
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BiographyMainWindow/m_BiogList/m_GridSupport/0/BG/SubTitle").Contains("text=\"100%\""), 300));
            long coins = PlayerManager.GetInstance().m_Coin;
            MainCity.Click("BiographyMainWindow/m_FirstReward");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "RewardDisplayWindow/rewardRoot/rewardView/m_ItemNum").Contains("text=\"X100\""), 300), MainCity.Do("windows"));
            Assert.Equal(coins + 100, PlayerManager.GetInstance().m_Coin);
            Assert.True(DataManager.Instance.BiographyData.getById(1).IsEnd);
            MainCity.Click("RewardDisplayWindow/DefaultCloseButton");
            // every point open, the reward of the whole road (20 diamonds) is taken once
            long diamonds = PlayerManager.GetInstance().m_Diamond;
            MainCity.Click("BiographyMainWindow/m_PerfectReward");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "RewardDisplayWindow/rewardRoot/rewardView/m_ItemNum").Contains("text=\"X20\""), 300), MainCity.Do("windows"));
            Assert.Equal(diamonds + 20, PlayerManager.GetInstance().m_Diamond);
            Assert.True(DataManager.Instance.BiographyData.getById(1).Reward);
            MainCity.Click("RewardDisplayWindow/DefaultCloseButton");
            // ended, the road is walked again from its chapter's start, the one route of BiographyMain 1
            MainCity.Click("BiographyMainWindow/m_BiogDetails/m_OperationBtn");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BiographyMainWindow/m_SelectDetails/0/Label").Contains("text=\"100%\""), 300));
            Assert.False(MainCity.IsOpen("BiographyMainWindow/m_SelectDetails/1"));
            MainCity.Click("BiographyMainWindow/m_SelectDetails/0");
            Assert.True(MainCity.WaitFor("BiographyWindow", 600), MainCity.Do("windows"));
            Assert.Equal(1101, BiographyManager.GetInstance().mCurTaskLineId);
            // seven steps left, one is bought for ShopDynamicPrice 30's first price; VIP 0's one buy a
            // day spent, the next offers VIP 1's two (MsgConfig 349)
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 10);
            long held = PlayerManager.GetInstance().m_Diamond;
            const string dialog = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/";
            MainCity.Click("BiographyWindow/m_BuyStep");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + dialog + "m_LabelTextContent").Contains("Buy 1 steps for 10 diamonds?"), 100), MainCity.Do("show " + dialog));
            MainCity.Do("click " + dialog + "m_BtnGrid/btn1");
            Assert.True(MainCity.Run(() => PlayerManager.GetInstance().power == 8, 300), PlayerManager.GetInstance().power.ToString());
            Assert.Equal(held - 10, PlayerManager.GetInstance().m_Diamond);
            MainCity.Click("BiographyWindow/m_BuyStep");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + dialog + "m_LabelTextContent").Contains("VIP 1 buys steps 2 times a day"), 100), MainCity.Do("show " + dialog));
            MainCity.Do("click " + dialog + "m_BtnGrid/btn0");
            MainCity.Click("BiographyWindow/DefaultCloseButton");
            MainCity.Click("BiographyMainWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
            // opened again, the window shows its list, not the details it came back to last
            MainCity.Click("MainWindow/m_Town/Biography");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BiographyMainWindow/m_BiogList/m_GridSupport/0/BG/SubTitle").Contains("%\""), 300));
            Assert.False(MainCity.IsOpen("BiographyMainWindow/m_BiogDetails"));
            MainCity.Click("BiographyMainWindow/DefaultCloseButton");
            // logged in again, the road's end stays: its first going-through is not offered again
            MainCity.LogInAgain();
            Assert.True(MainCity.Run(() => DataManager.Instance.BiographyData.getById(1).IsEnd, 300));
        }

        [Fact]
        public void ABiographysPointsCountTowardItsProgressOncePastUnlockedAndItsEndPointEndsTheRoad()
        {
            MainCity.Enter();
            BiographyManager manager = BiographyManager.GetInstance();
            BiographyData.Biography biography = DataManager.Instance.BiographyData.getById(1);
            System.Collections.Generic.List<int> states = biography.flagStateList;
            int at = biography.curCFlagID;
            try
            {
                // a cell's point: biography * 1000 + chapter * 100 + the cell in the chapter (ConstDefinition 296 a chapter)
                Assert.Equal(1101, manager.BiogItemId(1, 0));
                Assert.Equal(1103, manager.BiogItemId(1, 2));
                biography.flagStateList = new System.Collections.Generic.List<int> { 6, 3, 1 };
                // done (SUCCEED) counts, shown (UNLOCKED) and hidden (LOCK) do not: one of three
                Assert.Equal(33, manager.BiographySchedule(1));
                biography.flagStateList[1] = 4;
                Assert.Equal(66, manager.BiographySchedule(1));
                // the road ends on its last end point (type 8), not on its start
                biography.curCFlagID = 1101;
                Assert.False(manager.IsInTheEnd(1));
                biography.curCFlagID = 1103;
                Assert.True(manager.IsInTheEnd(1));
            }
            finally
            {
                biography.flagStateList = states;
                biography.curCFlagID = at;
                manager.setFbState(1);
            }
        }

        [Fact]
        public void AnOfferingAtTheGuildNestTakesItsCostAndLeavesOneOfferingLess()
        {
            // the nest is a guild's
            OpenTheGuildNest();
            string nest = MainCity.CT + "PainkillWindow/";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + nest + "feteNumLabel").Contains("text=\"[60c727]3\""), 300));
            // the offering's cost the server names: a soul jade
            MainCity.Click("PainkillWindow/openFeteBtn");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + nest + "fete/feteConsume/m_ItemName").Contains("Soul Jade"), 300), MainCity.Do("show " + nest + "fete"));
            int jade = ElviTix.Manager.BagData.Instance.CountItem(501);
            MainCity.Click("PainkillWindow/fete/feteBtn");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + nest + "feteNumLabel").Contains("text=\"[60c727]2\""), 300), MainCity.Do("show " + nest + "feteNumLabel"));
            // the offering raises the nest's first buff (ConstDefinition 386: 10% an offering), not to its top
            Assert.True(MainCity.Run(() => MainCity.Do("show " + nest + "buffValues").Contains("text=\"10%\""), 300), MainCity.Do("show " + nest + "buffValues"));
            // the nest's buff is not at its top (PainkillManager.ChallengeBuff: 1 + ConstDefinition 394) after one offering: no MsgConfig 399
            Assert.False(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("The nest's buff is at its top"), 100));
            Assert.Equal(jade - 1, ElviTix.Manager.BagData.Instance.CountItem(501));
            MainCity.Click("PainkillWindow/DefaultCloseButton");
            // the day's offerings and clearings spent, the next day (the server's day moved) the
            // reopened nest has them all again
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            lock (MainCity.Server.Accounts)
            {
                me.Fetes = me.Clearings = 3;
                me.DayStarted -= 24 * 3600000L;
            }
            MainCity.Click("Sociaty/socially_clean_the_devil");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + nest + "feteNumLabel").Contains("text=\"[60c727]3\""), 300), MainCity.Do("show " + nest + "feteNumLabel"));
            Assert.Contains("text=\"Clearings left: 3\"", MainCity.Do("show " + nest + "clearNumLabel"));
            MainCity.Click("PainkillWindow/DefaultCloseButton");
            MainCity.Click("Sociaty/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
        }

        [Fact]
        public void TheGuildsOpenNestIsClearedInItsFightItsBoxTakenAndAClearingBought()
        {
            OpenTheGuildNest();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            GameServer.Gang gang = MainCity.Server.Accounts.Gangs[me.GangId];
            // the guild's first nest is open (its fighting mark), the next waits its turn
            string nest = "PainkillWindow/nests/0/m_Share(Clone)";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + nest).Contains("m_FBName text=\"Slime nest\""), 300));
            Assert.True(MainCity.IsOpen(nest + "/m_Fighting"));
            Assert.False(MainCity.IsOpen("PainkillWindow/nests/1/m_Share(Clone)/m_Fighting"));
            Assert.Contains("m_FBName text=\"Wolf nest\"", MainCity.Do("show " + MainCity.CT + "PainkillWindow/nests/1/m_Share(Clone)"));
            // opened (CSGetClearNestInfo), it is fought in its copy (DevilClean 1: copy 301)
            MainCity.Click(nest);
            MainCity.Click("PainkillWindow/nestUI/doit");
            // the lineup left, the next battle is no nest's; the nest's fight is chosen again
            MainCity.Click("ChooseHeroWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("PainkillWindow/nestUI", 600), MainCity.Do("windows"));
            Assert.Equal(0, GGameLogic.curGameState);
            MainCity.Click("PainkillWindow/nestUI/doit");
            const string slot = "ChooseHeroWindow/Scroll/m_Grid/A1#Tank/";
            Assert.True(MainCity.WaitFor(slot.TrimEnd('/'), 600), MainCity.Do("windows"));
            MainCity.Run(() => false, 100);
            if (MainCity.IsOpen(slot + "Toggle_False")) MainCity.Click(slot + "Toggle_False");
            MainCity.Click("ChooseHeroWindow/m_FightButton");
            Assert.True(MainCity.WaitFor("BattleWindow", 1500), MainCity.Do("windows"));
            Assert.Equal(301, me.InBattle);
            // won, the nest is cleared for the guild by the player, and the next battle is no nest's
            Assert.True(MainCity.WaitFor("StatementWindow/itemViewBackBt", 2500), MainCity.Do("windows"));
            MainCity.Click("StatementWindow/itemViewBackBt");
            Assert.True(MainCity.WaitFor("MainWindow", 1500), MainCity.Do("windows"));
            Assert.Equal(new[] { MainCity.PlayerName }, gang.NestClearers);
            Assert.Equal(0, GGameLogic.curGameState);
            // back at the nest: the player's name on it (MsgConfig 394) and its box unlocked
            OpenTheGuildNest();
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + nest + "/m_PlayerName").Contains("text=\"" + MainCity.PlayerName + "\""), 300));
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("You cleared the nest"), 300));
            Assert.False(MainCity.IsOpen(nest + "/m_RewardBox/m_BoxLock"));
            Assert.Contains("text=\"Clearings left: 2\"", MainCity.Do("show " + MainCity.CT + "PainkillWindow/clearNumLabel"));
            // the box opened (CSGetNestReward) pays its 150 coins (JsonRward 3201) and is gone
            long coins = me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin);
            MainCity.Click(nest + "/m_RewardBox");
            MainCity.Click("PainkillWindow/treaDisplay/_mount");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("PainkillWindow/treaDisplay/_rewardItem"), 300));
            Assert.Equal(coins + 150, me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin));
            // tapped again once its coins have flown out, it closes
            Assert.True(MainCity.Run(() => MainCity.Do("click " + MainCity.CT + "PainkillWindow/treaDisplay/_mount") != null && !MainCity.IsOpen("PainkillWindow/treaDisplay"), 600));
            Assert.False(MainCity.IsOpen(nest + "/m_RewardBox"));
            // no clearing left today, the next nest offers one for ConstDefinition 393's coins (CSBuyClearNum) and opens
            me.Clearings = 3; // ConstDefinition 387
            const string yes = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_BtnGrid/btn1";
            // with no coins the server refuses the clearing (MsgConfig 383)
            int coin = (int)com.elvitix.mo.message.PlayerAttType.player_coin;
            long held;
            lock (MainCity.Server.Accounts)
            {
                held = me.Currency(coin);
                me.Currencies[coin] = 0;
            }
            for (int round = 0; round < 2; round++)
            {
                MainCity.Click("PainkillWindow/nests/1/m_Share(Clone)");
                Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer").Contains("Buy one for 6 coins?"), 300));
                MainCity.Run(() => false, 100);
                Assert.Equal("clicked " + yes, MainCity.Do("click " + yes));
                if (round == 0)
                {
                    Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("The clearing could not be bought"), 300));
                    Assert.Equal(0, me.ClearingsBought);
                    lock (MainCity.Server.Accounts) me.Currencies[coin] = held;
                    MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 100);
                    coins = PlayerManager.GetInstance().m_Coin;
                }
            }
            Assert.True(MainCity.Run(() => MainCity.IsOpen("PainkillWindow/nestUI"), 600));
            Assert.Equal(coins - 6, PlayerManager.GetInstance().m_Coin);
            Assert.Equal(coins - 6, me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin));
            Assert.Equal(1, me.ClearingsBought);
            MainCity.Click("PainkillWindow/nestUI/closeNestUI");
            MainCity.Click("PainkillWindow/DefaultCloseButton");
            MainCity.Click("Sociaty/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
            // the other tests find the guild's nests and today's clearings as they were
            lock (MainCity.Server.Accounts)
            {
                gang.NestClearers.Clear();
                me.NestRewards.Clear();
                me.Clearings = me.ClearingsBought = 0;
            }
        }

        /// <summary>The guild nest's window; out of a guild, the first listed one is joined.</summary>
        static void OpenTheGuildNest()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/Guild");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("Sociaty") || MainCity.IsOpen("SociatyJoin"), 500));
            if (MainCity.IsOpen("SociatyJoin"))
            {
                MainCity.Click("SociatyJoin/m_BtnQuickJoin");
            }
            MainCity.Click("Sociaty/socially_clean_the_devil");
        }
    }
}
