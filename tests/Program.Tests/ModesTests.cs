using Xunit;

namespace Program.Tests
{
    /// <summary>The game modes from the main city's buildings.</summary>
    public class ModesTests
    {
        const string DialogBox = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer";
        const string Chapter1 = "FightFBWindow/scrollPage/itemMount/Chapter1(Clone)/normal/";
        const string Slot = "ChooseHeroWindow/Scroll/m_Grid/A1#Tank/";

        [Fact]
        public void CampaignCopyWonWithThreeStarsShowsItsStarsOpensTheNextCopyAndIsSwept()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/Campaign");
            Assert.True(MainCity.WaitFor(Chapter1 + "1/FBItem(Clone)/bossPass/bossOpenIcon", 600), MainCity.Do("windows"));
            Assert.True(MainCity.IsOpen(Chapter1 + "2/FBItem(Clone)/bossPass/bossLockIcon"));
            Assert.False(MainCity.IsOpen(Chapter1 + "2/FBItem(Clone)/bossPass/bossOpenIcon"));
            MainCity.Click(Chapter1 + "1/FBItem(Clone)/bossPass/bossOpenIcon");
            // not played yet: no star won
            Assert.True(MainCity.WaitFor("FightFBViewWindow", 600));
            Assert.False(MainCity.IsOpen("FightFBViewWindow/stars/0"));
            // and no sweep before three stars
            Assert.True(MainCity.Run(() => !SweepButton().isEnabled, 100));
            long coins = PlayerManager.GetInstance().PlayerGold;
            Fight();
            // the hero beats the copy's monsters and loses none: three stars go with the result
            Assert.True(MainCity.WaitFor("StatementWindow", 2500), MainCity.Do("windows"));
            Assert.Equal((int)FBData.FBState.Star3, DataManager.Instance.fbData.copyInfo(1).state);
            Assert.Equal((int)FBData.FBState.Unlock, DataManager.Instance.fbData.copyInfo(2).state);
            // the result window lights the three stars, shows the copy's items, then its back button
            Assert.True(MainCity.WaitFor("StatementWindow/itemViewBackBt", 1500), MainCity.Do("show " + MainCity.CT + "StatementWindow"));
            Assert.True(MainCity.IsOpen("StatementWindow/goals/2/star"));
            Assert.Contains("text=\"x2\"", MainCity.Do("show " + MainCity.CT + "StatementWindow/itemView/scroll/mounts/0"));
            MainCity.Click("StatementWindow/itemViewBackBt");
            // back in the main city with the copy's coins counted
            Assert.True(MainCity.WaitFor("MainWindow", 1500), MainCity.Do("windows"));
            Assert.Equal(coins + 10, (long)PlayerManager.GetInstance().PlayerGold);
            // the map: copy 1 with its three stars, copy 2 open
            MainCity.Click("MainWindow/m_Town/Campaign");
            Assert.True(MainCity.WaitFor(Chapter1 + "2/FBItem(Clone)/bossPass/bossOpenIcon", 600), MainCity.Do("show " + MainCity.CT + Chapter1 + "1"));
            // the stars won light one after another
            Assert.True(MainCity.WaitFor(Chapter1 + "1/FBItem(Clone)/bossPass/stars/2", 600), MainCity.Do("show " + MainCity.CT + Chapter1 + "1"));

            // won with three stars, the copy is swept once: a ticket for what a win gives (two Iron Ores);
            // its experience (60, from 1) raises no level
            GameServer.Account swept = MainCity.Server.Accounts.All().Find(a => a.Player.NickName == MainCity.PlayerName);
            lock (MainCity.Server.Accounts)
            {
                swept.Player.Exp = 1;
            }
            MainCity.Click(Chapter1 + "1/FBItem(Clone)/bossPass/bossOpenIcon");
            int tickets = ElviTix.Manager.BagData.Instance.CountItem(512), ores = ElviTix.Manager.BagData.Instance.CountItem(502);
            Assert.True(MainCity.Run(() => SweepButton().isEnabled, 100));
            MainCity.Click("FightFBViewWindow/tenbtn");
            Assert.True(MainCity.WaitFor("MoopingUpResultWindow/Scroll/mount/Run(Clone)/rewards/0/UI_FBSummary_Item(Clone)", 600), MainCity.Do("windows"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "MoopingUpResultWindow/Scroll/mount/Run(Clone)/rewards/0").Contains("text=\"x2\""), 300));
            // the run's title, and the coins and experience it paid
            Assert.Contains("titleLb text=\"Sweep 1\"", MainCity.Do("show " + MainCity.CT + "MoopingUpResultWindow/Scroll/mount/Run(Clone)"));
            Assert.Contains("coinLb text=\"10\"", MainCity.Do("show " + MainCity.CT + "MoopingUpResultWindow/Scroll/mount/Run(Clone)"));
            Assert.Equal(tickets - 1, ElviTix.Manager.BagData.Instance.CountItem(512));
            Assert.Equal(ores + 2, ElviTix.Manager.BagData.Instance.CountItem(502));
            MainCity.Click("MoopingUpResultWindow/closeBt");
            MainCity.Click("FightFBViewWindow/DefaultCloseButton");
            // back in the city, its experience bar shows the experience the sweep paid at once
            MainCity.Click("FightFBWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "MainWindow/m_PlayerView/expLabel").Contains("text=\"61\""), 100), MainCity.Do("show " + MainCity.CT + "MainWindow/m_PlayerView"));

            // copy 2, opened by the win, is fought to its end against its own monster group; a fight lost
            // (its blows land as the dice fall) is fought again from the city, as a player would
            for (int tries = 1; ; tries++)
            {
                MainCity.Click("MainWindow/m_Town/Campaign");
                Assert.True(MainCity.WaitFor(Chapter1 + "2/FBItem(Clone)/bossPass/bossOpenIcon", 600), MainCity.Do("windows"));
                MainCity.Click(Chapter1 + "2/FBItem(Clone)/bossPass/bossOpenIcon");
                Fight();
                bool lost = false;
                Assert.True(MainCity.Run(() => MainCity.IsOpen("StatementWindow/itemViewBackBt") || (lost = MainCity.IsOpen("StatementWindow") && !DataManager.Instance.fightData_.isFirstWinning), 3000), MainCity.Do("windows"));
                if (!lost || tries == 3) break;
                MainCity.Click("StatementWindow/failView/failViewBackBt");
                Assert.True(MainCity.WaitFor("MainWindow", 1500), MainCity.Do("windows"));
            }
            Assert.True(MainCity.IsOpen("StatementWindow/itemViewBackBt"), MainCity.Do("windows"));
            Assert.All(MonsterManager.GetInstance().monsterGroupList[0], goblin => Assert.Equal(2, (int)goblin.m_ActorData.mHeroNextLv));
            Assert.Equal((int)FBData.FBState.Star3, DataManager.Instance.fbData.copyInfo(2).state);
            MainCity.Click("StatementWindow/itemViewBackBt");
            Assert.True(MainCity.WaitFor("MainWindow", 1500), MainCity.Do("windows"));
            // the elite copy 1-1, won and fought once today (two of its three fights left), swept once: one left
            GameServer.Account account = MainCity.Server.Accounts.All().Find(a => a.Player.NickName == MainCity.PlayerName);
            GameServer.Copy elite = account.Copy(1001);
            int star = elite.Star, times = elite.TimesToday;
            lock (MainCity.Server.Accounts)
            {
                elite.Star = 5;
                elite.TimesToday = 1;
            }
            DataManager.Instance.fbDataSelf.setFbState(GameServer.Server.CopyStates(account));
            DataManager.Instance.fbDataSelf.copyInfo(1001).todayCount = 1;
            MainCity.Click("MainWindow/m_Town/Campaign");
            MainCity.Click("FightFBWindow/bt_profess");
            MainCity.Click(Chapter1 + "1001/FBItem(Clone)/bossPass/bossOpenIcon");
            MainCity.Click("FightFBViewWindow/tenbtn");
            Assert.True(MainCity.WaitFor("MoopingUpResultWindow/closeBt", 600), MainCity.Do("windows"));
            MainCity.Click("MoopingUpResultWindow/closeBt");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "FightFBViewWindow/moneyTable").Contains("text=\"Fights left today: 1\""), 100), MainCity.Do("show " + MainCity.CT + "FightFBViewWindow/moneyTable"));
            MainCity.Click("FightFBViewWindow/DefaultCloseButton");
            MainCity.Click("FightFBWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 1500), MainCity.Do("windows"));
            lock (MainCity.Server.Accounts)
            {
                elite.Star = star;
                elite.TimesToday = times;
            }
            DataManager.Instance.fbDataSelf.copyInfo(1001).todayCount = times;
            // the other tests play a new player: copy 1 not won, copy 2 locked
            account.Copies.Remove(1);
            account.Copies.Remove(2);
            account.Copies.Remove(3);
            DataManager.Instance.fbDataSelf.setFbState(GameServer.Server.CopyStates(account));
        }

        /// <summary>From the copy's view: its fight button, the lineup (a slot a hero, chosen unless a
        /// saved lineup holds it already: ItemsTests saves one), into the battle.</summary>
        static void Fight()
        {
            MainCity.Click("FightFBViewWindow/fightBtn");
            Assert.True(MainCity.WaitFor(Slot.TrimEnd('/'), 600), MainCity.Do("show " + MainCity.CT + "ChooseHeroWindow/Scroll"));
            MainCity.Run(() => false, 100);
            if (MainCity.IsOpen(Slot + "Toggle_False")) MainCity.Click(Slot + "Toggle_False");
            Assert.True(MainCity.IsOpen(Slot + "Toggle_True"));
            MainCity.Click("ChooseHeroWindow/m_FightButton");
            Assert.True(MainCity.WaitFor("BattleWindow", 1500), MainCity.Do("windows"));
            MainCity.Story();
        }

        [Fact]
        public void TowerTreasureFloorTakenThenFightFloorWonEachOpenTheNextFloor()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/Tower");
            // the player stands on the first floor, a treasure floor, and its box shows
            Assert.True(MainCity.Run(() => Title().Contains("Floor 一"), 1500), Title());
            MainCity.Run(() => false, 300);
            Assert.True(MainCity.IsOpen("TowerWindow/m_TreasureDisplay"));
            // a tower seen in perspective (intensity 20) lays its floors out on its first frame: a floor
            // 200 above the view point (the widget's lower left corner) stands at 0.6 of its size
            UnityEngine.GameObject world = new UnityEngine.GameObject("perspective");
            world.AddComponent<UIWidget>();
            world.AddComponent<Fake3D>().m_Perspective = new UnityEngine.Vector2(20, 0);
            UnityEngine.Transform floor = new UnityEngine.GameObject("floor").transform;
            floor.parent = world.transform;
            floor.localPosition = new UnityEngine.Vector3(100, 150, 0);
            MainCity.Run(() => false, 2);
            Assert.True(System.Math.Abs(floor.localScale.x - 0.6f) < 0.001f && System.Math.Abs(floor.localPosition.x - 40f) < 0.001f, floor.localScale + " " + floor.localPosition);
            UnityEngine.Object.Destroy(world);
            // and on the tower its floor shows its chest
            Assert.Contains("m_ItemIcon2 sprite=Tower.tianti_treasure0", MainCity.Do("show " + MainCity.CT + "TowerWindow/world/m_TowerWorld/R0/m_ItemView"));
            // the first click takes the floor's reward from the server (200 coins), the second closes the box
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            long coins = account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin);
            MainCity.Click("TowerWindow/m_TreasureDisplay/_mount");
            MainCity.Run(() => false, 300);
            Assert.Equal(coins + 200, account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin));
            MainCity.Click("TowerWindow/m_TreasureDisplay/_mount");
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("TowerWindow/m_TreasureDisplay"), 600));
            // the figure climbs on to the second floor
            Assert.True(MainCity.Run(() => Title().Contains("Floor 二"), 600), Title());
            MainCity.Click("TowerWindow/DefaultCloseButton");
            // back in the tower, the player stands on the second floor, a fight with monster group 1
            MainCity.Click("MainWindow/m_Town/Tower");
            Assert.True(MainCity.Run(() => Title().Contains("Floor 二"), 1500), Title());
            // the hero fights (chosen now, unless the last lineup kept him); the first fight is left
            // from the settings (MsgConfig 90's yes) for the tower, on its floor, the next fight no tower's
            for (int left = 1; left >= 0; left--)
            {
                MainCity.Click("TowerWindow/m_BtnFight");
                Assert.True(MainCity.WaitFor("ChooseHeroWindow/Scroll/m_Grid/A1#Tank", 600), MainCity.Do("windows"));
                MainCity.Run(() => false, 100);
                if (MainCity.IsOpen(Slot + "Toggle_False"))
                    MainCity.Click(Slot + "Toggle_False");
                Assert.True(MainCity.IsOpen(Slot + "Toggle_True"));
                MainCity.Click("ChooseHeroWindow/m_FightButton");
                Assert.True(MainCity.WaitFor("BattleWindow", 1500), MainCity.Do("windows"));
                if (left == 0) break;
                Assert.True(MainCity.Run(() => BattleSceneManager.GetInstance().IsFighting(), 600), "the fight did not begin");
                Assert.Equal("clicked " + MainCity.CT + "BattleWindow/settingBt", MainCity.Do("click " + MainCity.CT + "BattleWindow/settingBt"));
                MainCity.Click("BattleSetWindow/_ButtonBack");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + DialogBox).Contains("Leave the battle?"), 300));
                Assert.Equal("clicked " + DialogBox + "/m_BtnGrid/btn1", MainCity.Do("click " + DialogBox + "/m_BtnGrid/btn1"));
                Assert.True(MainCity.WaitFor("TowerWindow", 1500), MainCity.Do("windows"));
                Assert.True(MainCity.Run(() => Title().Contains("Floor 二"), 1500) && GGameLogic.fightType == 0, Title());
            }
            // won: the floor is cleared and the third opens; the tower's summary counts up the fight's time, which the server keeps
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            Assert.True(MainCity.WaitFor("TowerSummaryWindow/word/time", 2500), MainCity.Do("windows"));
            Assert.True(me.TowerFloor == 3 && me.TowerTime > 0, me.TowerTime.ToString());
            string time = string.Format("{0:D2}:{1:D2}", (me.TowerTime + 999) / 1000 / 60, (me.TowerTime + 999) / 1000 % 60);
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "TowerSummaryWindow/word/time").Contains("text=\"" + time + "\""), 600), time);
            // then it goes back to the city and the tower, where the next fight is a copy's again
            Assert.True(MainCity.WaitFor("TowerWindow", 1500), MainCity.Do("windows"));
            Assert.Equal(0, GGameLogic.fightType);
            Assert.True(MainCity.Run(() => Title().Contains("Floor 三"), 1500), Title());
            // the third floor's box, the last floor: the top is reached, and shows there (floor 3, laid out whole)
            MainCity.Run(() => false, 300);
            MainCity.Click("TowerWindow/m_TreasureDisplay/_mount");
            Assert.True(MainCity.Run(() => me.TowerFloor == 4, 300));
            MainCity.Click("TowerWindow/DefaultCloseButton");
            MainCity.Click("MainWindow/m_Town/Tower");
            Assert.True(MainCity.Run(() => UICamera.FindPath(MainCity.CT + "TowerWindow").GetComponent<TowerWindow>().focusable, 1500), "the top's tower is not laid out");
            Assert.Contains("Floor 三", Title());
            // reset: its Yes stands only in the question its button opens; the player starts again from the first floor, on both sides
            Assert.False(UICamera.FindPath(MainCity.CT + "TowerWindow").GetComponent<TowerWindow>().m_ResetYes.gameObject.activeInHierarchy);
            MainCity.Click("TowerWindow/m_BtnReset");
            MainCity.Click("TowerWindow/m_ResetDialog/m_ResetYes");
            Assert.True(MainCity.Run(() => SkyPath.instance.lastCurFloor == 0 && !MainCity.IsOpen("TowerWindow/resetEff"), 1500), MainCity.Do("show " + MainCity.CT + "TowerWindow/resetEff"));
            Assert.Contains("Floor 一", Title());
            // the figure, sent back down, arrives on the first floor and finds its box there
            Assert.True(MainCity.Run(() => MainCity.IsOpen("TowerWindow/m_TreasureDisplay"), 300), MainCity.Do("show " + MainCity.CT + "TowerWindow/m_TreasureDisplay"));
            MainCity.Click("TowerWindow/DefaultCloseButton");
            MainCity.Click("MainWindow/m_Town/Tower");
            Assert.True(MainCity.Run(() => Title().Contains("Floor 一"), 1500), Title());
            Assert.Equal(1, account.TowerFloor);
            // and the first floor's box pays again
            coins = account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin);
            MainCity.Run(() => false, 300);
            MainCity.Click("TowerWindow/m_TreasureDisplay/_mount");
            Assert.True(MainCity.Run(() => account.TowerFloor == 2, 300));
            Assert.Equal(coins + 200, account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin));
            MainCity.Click("TowerWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600));
        }

        [Fact]
        public void CopyStatesFromTheServerOpenAChapterOnlyAtItsDifficulty()
        {
            MainCity.Enter();
            FBData fb = new FBData();
            // the player's copy states, one byte a copy id: copy 1 won with three stars, copy 2 open
            byte[] states = new byte[12];
            states[1] = (byte)FBData.FBState.Star3;
            states[2] = (byte)FBData.FBState.Unlock;
            fb.setFbState(states);
            Assert.Equal((int)FBData.FBState.Star3, fb.copyInfo(1).state);
            Assert.Equal((int)FBData.FBState.Lock, fb.copyInfo(11).state);
            // copies past the states sent stay locked
            Assert.Equal((int)FBData.FBState.Lock, fb.copyInfo(20).state);
            Assert.True(fb.isChapterUnlock(1));
            Assert.False(fb.isChapterUnlock(2));
            // chapter 1's copies are normal ones: at the elite difficulty it is closed
            fb.difficulty = 2;
            Assert.False(fb.isChapterUnlock(1));
        }

        [Fact]
        public void ArenaOpensFromTheMainCityWithThePlayersSeasonRankAndTheDansDailyReward()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.All().Find(a => a.Player.NickName == MainCity.PlayerName);
            MainCity.Click("MainWindow/m_Town/Arena");
            // the season's rank by arena points, as the server ranks the player among all it holds
            Assert.True(MainCity.Run(() => !MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtMyRank").Contains("text=\"\""), 600));
            GameServer.Account[] ranked = MainCity.Server.Accounts.All().FindAll(a => a.Player.Pid != 0).ToArray();
            int rank = System.Array.FindAll(ranked, a => a.Currency((int)com.elvitix.mo.message.PlayerAttType.player_arena_point) > account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_arena_point)
                || a.Currency((int)com.elvitix.mo.message.PlayerAttType.player_arena_point) == account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_arena_point) && a.Player.Pid < account.Player.Pid).Length + 1;
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtMyRank").Contains("text=\"" + rank + "\""), 600),
                MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtMyRank"));
            // the player's best force, as the server keeps it (a new player's: the heroes it defends with)
            Assert.True(PlayerManager.GetInstance().mFighting > 0);
            Assert.Contains("text=\"" + System.Math.Max(RecordManager.Instance.mPlayerData.GetInt(ChooseHeroWindow.LastForceTicksKey, 0), PlayerManager.GetInstance().mFighting) + "\"", MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtMyForce"));
            // the point race runs: its fight button shows, and the first dan's daily reward (100 coins) waits for the day's wins
            Assert.True(MainCity.IsOpen("ArenaWindow/raceRow/fight"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/pages/1/rewards/0/count").Contains("text=\"100\""), 300));
            Assert.True(MainCity.IsOpen("ArenaWindow/pages/1/rewards/0/lock"));
            Assert.Contains("text=\"Bronze: the daily reward\"", MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtPageRewardTitle"));
            // its texts read as words, none a Dictionary id
            Assert.DoesNotMatch("text=\"24\\d{4}\"", MainCity.Do("show " + MainCity.CT + "ArenaWindow"));
            MainCity.Click("ArenaWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
        }

        [Fact]
        public void ArenaMatchPlayedFromTheArenaWindowMovesThePlayersPointsAndRank()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.All().Find(a => a.Player.NickName == MainCity.PlayerName);
            int point = (int)com.elvitix.mo.message.PlayerAttType.player_arena_point;
            // points to lose: the new player, first by two points, meets the nearest in points, a stronger
            // rival (the server's own players' heroes are of their levels); a hero's force comes from
            // its attributes, its equipment and the player's artifacts, on the client and alike on the server
            // (the arena's force before a lineup is saved)
            GameServer.Account rival;
            long held;
            lock (MainCity.Server.Accounts)
            {
                System.Collections.Generic.List<GameServer.Account> others = MainCity.Server.Accounts.Others();
                others.Sort((a, b) => a.Currency(point) != b.Currency(point) ? b.Currency(point).CompareTo(a.Currency(point)) : a.Player.Pid.CompareTo(b.Player.Pid));
                rival = others[0];
                held = rival.Currency(point);
                rival.Currencies[point] = held + 20;
                account.Currencies[point] = held + 22;
            }
            long before = account.Currency(point);
            Assert.Equal(1, MainCity.Server.ArenaRank(account));
            ActorData mine = HeroManager.GetInstance().GetUnlockedActor(1);
            mine.ResetForce();
            Assert.True(mine.Force > 0);
            Assert.Equal(UnityEngine.Mathf.CeilToInt(mine.Force), GameServer.Server.HeroForce(account, account.Heroes[1]));
            Assert.True(GameServer.Server.HeroForce(rival, rival.Heroes[1]) > GameServer.Server.HeroForce(account, account.Heroes[1]));
            MainCity.Click("MainWindow/m_Town/Arena");
            int level = account.Heroes[1].Level;
            bool played = false;
            try
            {
                // matched: the room's pick, one hero a side; the artifact is the room's to give
                // the fight, with no exception, then its result: lost, five points off
                Assert.DoesNotContain("Exception:", ModesOtherTests.ErrorsOf(() =>
                {
                    Pick();
                    Assert.True(MainCity.WaitFor("ArenaSummaryWindow", 3000), MainCity.Do("windows"));
                }));
                Assert.Equal(before - GameServer.Server.ArenaLossPoints, account.Currency(point));
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaSummaryWindow/score/change").Contains("text=\"" + GameServer.Server.ArenaLossPoints + "\""), 100),
                    MainCity.Do("show " + MainCity.CT + "ArenaSummaryWindow/score"));
                Assert.Contains("text=\"" + (before - GameServer.Server.ArenaLossPoints) + "\"", MainCity.Do("show " + MainCity.CT + "ArenaSummaryWindow/score/new"));
                // the rank falls below the rival's, and the client is told the change
                int after = MainCity.Server.ArenaRank(account);
                Assert.True(after > 1);
                Assert.Equal(1 - after, ArenaSummaryWindow.mRankingChg);
                // back in the city's arena window with the new points
                MainCity.Click("ArenaSummaryWindow/back");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtArenaPoints").Contains("text=\"" + (before - GameServer.Server.ArenaLossPoints) + "\""), 1500),
                    MainCity.Do("windows") + MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtArenaPoints"));
                // the new rank, and the match in the records against the rival
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtMyRank").Contains("text=\"" + after + "\""), 600),
                    MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtMyRank"));
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/records/grid/0").Contains("chgTypeTxt text=\"" + rival.Player.NickName + "\""), 600),
                    MainCity.Do("show " + MainCity.CT + "ArenaWindow/records"));
                // the record's talk bubble says a line of a loss (Dictionary 240208-240219), in words
                MainCity.Click("ArenaWindow/records/grid/0/btnRecord");
                Assert.Matches("m_Label text=\"[A-Z][^\"]+\"", MainCity.Do("show " + MainCity.CT + "ArenaWindow/records/grid/0/btnRandomTalk"));
                // the same rival, still the nearest in points, now weaker (the player's hero trained past
                // its level on the server): won, ten points on and first again
                lock (MainCity.Server.Accounts) account.Heroes[1].Level = rival.Heroes[1].Level + 1;
                Assert.True(GameServer.Server.HeroForce(rival, rival.Heroes[1]) < GameServer.Server.HeroForce(account, account.Heroes[1]));
                Pick();
                Assert.True(MainCity.WaitFor("ArenaSummaryWindow", 3000), MainCity.Do("windows"));
                long won = before - GameServer.Server.ArenaLossPoints + GameServer.Server.ArenaWinPoints;
                Assert.Equal(won, account.Currency(point));
                Assert.Equal(1, MainCity.Server.ArenaRank(account));
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaSummaryWindow/score/new").Contains("text=\"" + won + "\""), 100),
                    MainCity.Do("show " + MainCity.CT + "ArenaSummaryWindow/score"));
                MainCity.Click("ArenaSummaryWindow/back");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtMyRank").Contains("text=\"1\""), 600),
                    MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtMyRank"));
                // the win rate of the server's count of the point race's wins and losses
                float wins = account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_arena_winningNum), losses = account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_arena_failureNum);
                Assert.True(wins >= 1 && losses >= 1);
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtWinPer").Contains("text=\"" + string.Format("{0:0.##%}", wins / (wins + losses)) + "\""), 600),
                    MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtWinPer"));
                // the stronger side still, the player gives the next fight up (MsgConfig 108, yes): lost, five points off
                MainCity.Click("ArenaWindow/raceRow/fight");
                Assert.True(MainCity.WaitFor("ArenaLineUpWindow/ok", 3000), MainCity.Do("windows"));
                MainCity.Click("ArenaLineUpWindow/heroes/grid/HERO1");
                MainCity.Click("ArenaLineUpWindow/ok");
                Assert.True(MainCity.WaitFor("BattleWindow/arenaLayout/giveupBt", 3000), MainCity.Do("windows"));
                MainCity.Click("BattleWindow/arenaLayout/giveupBt");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + DialogBox).Contains("Give up the fight? It counts as a loss."), 300));
                Assert.Equal("clicked " + DialogBox + "/m_BtnGrid/btn1", MainCity.Do("click " + DialogBox + "/m_BtnGrid/btn1"));
                Assert.True(MainCity.WaitFor("ArenaSummaryWindow", 3000), MainCity.Do("windows"));
                Assert.Equal(won - GameServer.Server.ArenaLossPoints, account.Currency(point));
                MainCity.Click("ArenaSummaryWindow/back");
                Assert.True(MainCity.WaitFor("ArenaWindow", 1500), MainCity.Do("windows"));
                MainCity.Click("ArenaWindow/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
                // the client started again (a new run holds no race info, and a logout drops the records):
                // the arena, opened before on this device, opens with the server's records and rewards
                ArenaWindow.mRaceInfo = null;
                RankManager.Destroy();
                MainCity.Click("MainWindow/m_Town/Arena");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/records/grid/0").Contains("chgTypeTxt text=\"" + rival.Player.NickName + "\""), 600),
                    MainCity.Do("show " + MainCity.CT + "ArenaWindow/records"));
                Assert.True(MainCity.Run(() => !MainCity.Do("show " + MainCity.CT + "ArenaWindow/pages/1/rewards/0/count").Contains("text=\"\""), 300),
                    MainCity.Do("show " + MainCity.CT + "ArenaWindow/pages/1"));
                MainCity.Click("ArenaWindow/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
                played = true;
            }
            finally
            {
                // the rival's points and the hero's level back as they were: the season's rank the client keeps is asked again
                lock (MainCity.Server.Accounts)
                {
                    rival.Currencies[point] = held;
                    account.Heroes[1].Level = level;
                }
                RankManager.Instance.LocalRankList(com.elvitix.mo.message.RankMethod.arena_rank_season, 0).ResetTimeStamp();
                // a match that failed leaves its room and the arena's windows for the city, so the next tests start there
                if (!played)
                {
                    ArenaProcessManager.Instance.StopFight();
                    WindowActor.Instance.JumpToWindow("ArenaWindow", WindowActor.JumpType.forback);
                    if (MainCity.WaitFor("ArenaWindow", 100))
                    {
                        // the match it asked for is given up, so the window may close
                        UICamera.FindPath(MainCity.CT + "ArenaWindow").GetComponent<ArenaWindow>().matchLock = false;
                        MainCity.Do("click " + MainCity.CT + "ArenaWindow/DefaultCloseButton");
                    }
                    MainCity.WaitFor("MainWindow", 600);
                }
            }
        }

        [Fact]
        public void TheArenasDayRewardIsEarnedByTheDaysWinsAndTakenOnce()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            int point = (int)com.elvitix.mo.message.PlayerAttType.player_arena_point;
            int dayWins = (int)com.elvitix.mo.message.PlayerAttType.player_arena_point_daywin;
            // a day's wins one short of ConstDefinition 297's, against a weaker rival (the player's hero trained past its level)
            GameServer.Account rival = MainCity.Server.Accounts.Others()[0];
            long[] held = { account.Currency(point), rival.Currency(point) };
            int level = account.Heroes[1].Level;
            lock (MainCity.Server.Accounts)
            {
                rival.Currencies[point] = 5000;
                account.Currencies[point] = 5000;
                account.Currencies[dayWins] = MainToolkit.ConstInteger(297) - 1;
                account.Heroes[1].Level = rival.Heroes[1].Level + 1;
                HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(account, dayWins), true);
            }
            try
            {
                MainCity.Click("MainWindow/m_Town/Arena");
                Assert.True(MainCity.Run(() => MainCity.IsOpen("ArenaWindow/pages/1/rewards/0/lock"), 300));
                Pick();
                Assert.True(MainCity.WaitFor("ArenaSummaryWindow", 3000), MainCity.Do("windows"));
                MainCity.Click("ArenaSummaryWindow/back");
                // the day's wins reached, the first dan's daily reward waits, unlocked, for its button
                Assert.True(MainCity.Run(() => MainCity.IsOpen("ArenaWindow/pages/1/get") && !MainCity.IsOpen("ArenaWindow/pages/1/rewards/0/lock"), 1500), MainCity.Do("windows") + MainCity.Do("show " + MainCity.CT + "ArenaWindow/pages/1"));
                Assert.Contains("text=\"Take\"", MainCity.Do("show " + MainCity.CT + "ArenaWindow/pages/1/get"));
                long coins = PlayerManager.GetInstance().PlayerGold;
                MainCity.Click("ArenaWindow/pages/1/get");
                // its 100 coins fly in, then their notice shows; taken once, the button reads so
                Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("100"), 600), MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer"));
                Assert.Equal(coins + 100, (long)PlayerManager.GetInstance().PlayerGold);
                Assert.Empty(account.ArenaRewards);
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/pages/1/get").Contains("text=\"Taken\""), 300), MainCity.Do("show " + MainCity.CT + "ArenaWindow/pages/1"));
                // the day's wins opened the stronger challenge: switched on, the arena shows its points and its own list, where the player stands
                MainCity.Click("ArenaWindow/mTCStrong/strong");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/mTxtStrongState").Contains("text=\"The stronger challenge: on\""), 300), MainCity.Do("show " + MainCity.CT + "ArenaWindow/mTxtStrongState"));
                Assert.Contains("text=\"Stronger points\"", MainCity.Do("show " + MainCity.CT + "ArenaWindow/mTxtPointName"));
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtMyRank").Contains("text=\"1\""), 600), MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtMyRank"));
                // and off again
                MainCity.Click("ArenaWindow/mTCStrong/strong");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/mTxtStrongState").Contains("text=\"The stronger challenge: off\""), 300), MainCity.Do("show " + MainCity.CT + "ArenaWindow/mTxtStrongState"));
                Assert.Contains("text=\"Arena points\"", MainCity.Do("show " + MainCity.CT + "ArenaWindow/mTxtPointName"));
                MainCity.Click("ArenaWindow/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
            }
            finally
            {
                lock (MainCity.Server.Accounts)
                {
                    account.Currencies[point] = held[0];
                    rival.Currencies[point] = held[1];
                    account.Heroes[1].Level = level;
                    // the other arena tests play a day with the stronger challenge closed
                    account.Currencies[(int)com.elvitix.mo.message.PlayerAttType.player_arena_stronger_state] = 0;
                    HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(account, (int)com.elvitix.mo.message.PlayerAttType.player_arena_stronger_state), true);
                }
                RankManager.Instance.LocalRankList(com.elvitix.mo.message.RankMethod.arena_rank_season, 0)?.ResetTimeStamp();
            }
        }

        [Fact]
        public void TheTowersHelpOpensAndClosesBackToTheTowerAnEnemysFaceOpensItsInfoAndItsShopSells()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            int floor = account.TowerFloor;
            // the second floor, a fight with monster group 1
            lock (MainCity.Server.Accounts) account.TowerFloor = 2;
            try
            {
                MainCity.Click("MainWindow/m_Town/Tower");
                Assert.True(MainCity.Run(() => UICamera.FindPath(MainCity.CT + "TowerWindow").GetComponent<TowerWindow>().focusable, 1500), MainCity.Do("windows"));
                // the help, with the tower activity's reward, closes back to the tower
                MainCity.Click("TowerWindow/m_BtnHelp");
                Assert.True(MainCity.WaitFor("TowerHelp", 600), MainCity.Do("windows"));
                MainCity.Click("TowerHelp/DefaultCloseButton");
                Assert.True(MainCity.Run(() => !MainCity.IsOpen("TowerHelp") && MainCity.IsOpen("TowerWindow"), 600), MainCity.Do("windows"));
                // the next floor's enemies turn their faces on the drums; the first one's tap opens its info, with its name
                string name = SkyPath.instance.GetNode(1).heros[0].strName;
                // the heroes' states it keeps on the device (a fresh record: all alive, 0xFF) read back as kept
                Assert.Equal(new byte[] { 0xFF, 0x00, 0x80 }, BitBuffer.Decode(BitBuffer.Encode(new BitBuffer(new byte[] { 0xFF, 0x00, 0x80 }, 1)), 1).Bytes);
                MainCity.Click("TowerWindow/monsters/0/0");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "HeroInfoPopWindow/HeroName").Contains("text=\"" + name + "\""), 600), name + MainCity.Do("windows"));
                MainCity.Click("HeroInfoPopWindow/DefaultCloseButton");
                // the tower activity's shop (store 9) sells its goods for coins (ShopGoods 901: soul jade for 100)
                MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 100);
                long coins = PlayerManager.GetInstance().PlayerGold;
                int jade = ElviTix.Manager.BagData.Instance.CountItem(501);
                MainCity.Click("TowerWindow/m_BtnShop");
                Assert.True(MainCity.WaitFor("PropShopWindow/m_Grids/901", 600), MainCity.Do("windows"));
                MainCity.Click("PropShopWindow/m_Grids/901");
                MainCity.Click("PropShopWindow/popTF/MainShop/Popup/btnYes");
                Assert.True(MainCity.Run(() => ElviTix.Manager.BagData.Instance.CountItem(501) == jade + 1, 300), MainCity.Do("windows"));
                Assert.Equal(coins - 100, (long)PlayerManager.GetInstance().PlayerGold);
                // the coins spent are given back for the other tests of the shared game
                MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, coins);
                MainCity.Click("PropShopWindow/m_BtnClose");
                Assert.True(MainCity.WaitFor("TowerWindow", 600), MainCity.Do("windows"));
                MainCity.Click("TowerWindow/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
            }
            finally
            {
                lock (MainCity.Server.Accounts) account.TowerFloor = floor;
            }
        }

        /// <summary>From the arena window, a point race is matched; once the room's pick is in (its
        /// OK shows), the player's hero is picked and confirmed.</summary>
        static void Pick()
        {
            MainCity.Click("ArenaWindow/raceRow/fight");
            Assert.True(MainCity.WaitFor("ArenaLineUpWindow/ok", 3000), MainCity.Do("windows") + MainCity.Do("show " + MainCity.CT + "ArenaLineUpWindow"));
            MainCity.Click("ArenaLineUpWindow/heroes/grid/HERO1");
            MainCity.Click("ArenaLineUpWindow/ok");
        }

        [Fact]
        public void PracticeInTheArenaIsFoughtAndLeavesThePointsAlone()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            long before = account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_arena_point);
            MainCity.Click("MainWindow/m_Town/Arena");
            // the lineup's close asks (MsgConfig 181); answered yes, the match is given up and left
            MainCity.Click("ArenaWindow/m_BtnNormalFight");
            Assert.True(MainCity.Run(() => !MainCity.Do("show " + MainCity.CT + "ArenaLineUpWindow/m_HisName").Contains("text=\"\""), 600));
            MainCity.Click("ArenaLineUpWindow/DefaultCloseButton");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + DialogBox).Contains("Leave the match?"), 300));
            Assert.Equal("clicked " + DialogBox + "/m_BtnGrid/btn1", MainCity.Do("click " + DialogBox + "/m_BtnGrid/btn1"));
            Assert.True(MainCity.WaitFor("ArenaWindow", 600), MainCity.Do("windows"));
            // the arena window is idle again: its rank list opens
            MainCity.Click("ArenaWindow/m_BtnRankList");
            Assert.True(MainCity.WaitFor("ChartsMainWindow", 600), MainCity.Do("windows"));
            MainCity.Click("ChartsMainWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("ArenaWindow", 600), MainCity.Do("windows"));
            MainCity.Click("ArenaWindow/m_BtnNormalFight");
            // the help line asks for the room's pick (Dictionary 240102: one hero, hidden from the rival)
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaLineUpWindow/m_TxtHelp").Contains("\"Choose 1 hero, hidden from your rival\""), 300),
                MainCity.Do("show " + MainCity.CT + "ArenaLineUpWindow/m_TxtHelp"));
            MainCity.Click("ArenaLineUpWindow/heroes/grid/HERO1");
            MainCity.Click("ArenaLineUpWindow/ok");
            Assert.True(MainCity.WaitFor("ArenaSummaryWindow", 3000), MainCity.Do("windows"));
            Assert.Equal(before, account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_arena_point));
            // the summary's replay asks (MsgConfig 119); answered yes, the record the server keeps plays to a summary again
            Assert.DoesNotContain("Exception:", ModesOtherTests.ErrorsOf(() =>
            {
                MainCity.Click("ArenaSummaryWindow/replay");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + DialogBox).Contains("Watch this fight's replay?"), 300));
                Assert.Equal("clicked " + DialogBox + "/m_BtnGrid/btn1", MainCity.Do("click " + DialogBox + "/m_BtnGrid/btn1"));
                Assert.True(MainCity.Run(() => !MainCity.IsOpen("ArenaSummaryWindow"), 600), MainCity.Do("windows"));
                // the replay shows its bar in place of the talk: its pause holds the fight, its play goes
                // on and its speed doubles it
                const string bar = "BattleWindow/arenaLayout/";
                Assert.True(MainCity.Run(() => MainCity.IsOpen(bar + "m_ArenaBattleReplayRoot") && !MainCity.IsOpen(bar + "talkBt"), 3000), MainCity.Do("windows"));
                foreach ((string button, float scale) in new[] { ("m_BtnPlay", 0f), ("m_BtnPlay", 1f), ("m_BtnQuick", 2f) })
                {
                    Assert.Equal("clicked " + MainCity.CT + bar + button, MainCity.Do("click " + MainCity.CT + bar + button));
                    Assert.True(MainCity.Run(() => UnityEngine.Time.timeScale == scale, 30), button + " " + UnityEngine.Time.timeScale);
                }
                Assert.True(MainCity.WaitFor("ArenaSummaryWindow", 3000), MainCity.Do("windows"));
            }));
            MainCity.Click("ArenaSummaryWindow/back");
            MainCity.Click("ArenaWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
        }

        [Fact]
        public void TheArenaLineupIsChangedFromTheArenaWindow()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            // a player who has fought no copy (the copy lineup is none of the arena's)
            System.Collections.Generic.List<int> copy = new System.Collections.Generic.List<int>(HeroManager.GetInstance().CopyTeam);
            HeroManager.GetInstance().CopyTeam.Clear();
            try
            {
                MainCity.Click("MainWindow/m_Town/Arena");
                MainCity.Click("ArenaWindow/m_BtnChangeUsa");
                string slot = "ArenaUsualHeroWindow/Scroll/m_Grid/A1#Tank/";
                Assert.True(MainCity.WaitFor(slot.TrimEnd('/'), 600), MainCity.Do("windows"));
                // the arena lineup's hero shows chosen
                Assert.True(MainCity.Run(() => MainCity.IsOpen(slot + "Toggle_True"), 100), MainCity.Do("show " + MainCity.CT + slot));
                // the first hero taken out: a lineup with no hero is not saved (MsgConfig 55); put back, it is
                MainCity.Click(slot + "Toggle_True");
                MainCity.Click("ArenaUsualHeroWindow/m_FightButton");
                Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("at least one hero"), 100));
                Assert.True(MainCity.IsOpen("ArenaUsualHeroWindow"));
                MainCity.Click(slot + "Toggle_False");
                Assert.True(MainCity.IsOpen(slot + "Toggle_True"));
                string force = MainCity.Do("show " + MainCity.CT + "ArenaUsualHeroWindow/m_FightMaxNum").Trim().Replace("m_FightMaxNum", "m_TxtMyForce");
                MainCity.Click("ArenaUsualHeroWindow/m_FightButton");
                Assert.True(MainCity.WaitFor("ArenaWindow", 600), MainCity.Do("windows"));
                // the arena's force is the lineup's best
                Assert.Equal(force, MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtMyForce").Trim());
                Assert.Equal(new[] { 1 }, HeroManager.GetInstance().ArenaTeam);
                Assert.StartsWith("1|", account.Lineups[(int)com.elvitix.mo.message.LineupType.LINEUP_ARENA]);
            }
            finally
            {
                HeroManager.GetInstance().CopyTeam.AddRange(copy);
            }
            MainCity.Click("ArenaWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
        }

        [Fact]
        public void ThePlayoffsOpenWhenTheSeasonsScheduleReachesThem()
        {
            MainCity.Enter();
            System.DateTime start = MainCity.Server.ArenaSeasonStart;
            try
            {
                // the point race over, the playoffs' preparation: the player's group is drawn and its
                // format opens over the arena (once a season); it goes on to the rivals
                MainCity.Server.ArenaSeasonStart = System.DateTime.UtcNow.Date.AddDays(-5);
                MainCity.Click("MainWindow/m_Town/Arena");
                MainCity.Click("ArenaPlayoffWindow/fight");
                Assert.True(MainCity.WaitFor("ArenaPlayoffChooseEnemyWindow/enemies/0", 600), MainCity.Do("windows"));
                GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
                string[] groups = { "Reward group", "Promote group", "Insurance group" };
                long group = account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_arena_playeroff_group);
                Assert.Contains(groups[group - 1], MainCity.Do("show " + MainCity.CT + "ArenaPlayoffChooseEnemyWindow/mTxtPlayoffGroup"));
                // back from the rivals the format stands over the arena (out of the windows' history) until closed
                MainCity.Click("ArenaPlayoffChooseEnemyWindow/DefaultCloseButton");
                MainCity.Click("ArenaPlayoffWindow/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("ArenaWindow", 600), MainCity.Do("windows"));
                Assert.False(MainCity.IsOpen("ArenaWindow/raceRow/fight"));
                MainCity.Click("ArenaWindow/DefaultCloseButton");
                // the playoffs' day, after a new login (the group is no longer known): the playoffs'
                // button stands in the point race's place
                MainCity.Server.ArenaSeasonStart = System.DateTime.UtcNow.Date.AddDays(-6);
                MainCity.LogInAgain();
                Assert.Equal(0, PlayerManager.GetInstance().mPlayoffGroup);
                MainCity.Click("MainWindow/m_Town/Arena");
                // the arena shows the group the server drew for the player's rank
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtMyGroup").Contains(groups[account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_arena_playeroff_group) - 1]), 600),
                    MainCity.Do("show " + MainCity.CT + "ArenaWindow/m_TxtMyGroup"));
                MainCity.Click("ArenaWindow/m_BtnPlayoff");
                // the rivals nearest in points, each with its points; the one picked (the second nearest) is faced in the lineup
                Assert.True(MainCity.WaitFor("ArenaPlayoffChooseEnemyWindow/enemies/1", 600), MainCity.Do("windows"));
                string name = System.Text.RegularExpressions.Regex.Match(MainCity.Do("show " + MainCity.CT + "ArenaPlayoffChooseEnemyWindow/enemies/1/name"), "text=\"([^\"]*)\"").Groups[1].Value;
                GameServer.Account rival = MainCity.Server.Accounts.ByNickName(name);
                Assert.NotNull(rival);
                int point = (int)com.elvitix.mo.message.PlayerAttType.player_arena_point;
                Assert.Contains("text=\"" + rival.Currency(point) + "\"", MainCity.Do("show " + MainCity.CT + "ArenaPlayoffChooseEnemyWindow/enemies/1/points"));
                // a star's reward, as the group's rewards show it: its iron ore
                int ore = ElviTix.Manager.BagData.Instance.CountItem(502);
                int perStar = int.Parse(System.Text.RegularExpressions.Regex.Match(MainCity.Do("show " + MainCity.CT + "ArenaPlayoffChooseEnemyWindow/rewards/1/count"), "text=\"(\\d+)\"").Groups[1].Value);
                MainCity.Click("ArenaPlayoffChooseEnemyWindow/enemies/1");
                MainCity.Click("ArenaPlayoffChooseEnemyWindow/fight");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaPlayoffChooseWindow/hisName").Contains("text=\"" + name + "\""), 600), MainCity.Do("windows"));
                Assert.Contains("text=\"" + MainCity.PlayerName + "\"", MainCity.Do("show " + MainCity.CT + "ArenaPlayoffChooseWindow/name"));
                // with a hero and a pet (artifact 2) picked, OK plays the fight against that rival to its result
                // with no exception: won (the player's hero trained past the rival's on the server), ten points
                // on, one of the day's challenges used
                long challenges = account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_arena_chgNum);
                long points = account.Currency(point);
                bool lent = !account.Artifacts.ContainsKey(2);
                GameServer.Artifact pet = new GameServer.Artifact { Id = 2 };
                int level = account.Heroes[1].Level;
                lock (MainCity.Server.Accounts)
                {
                    account.Artifacts[2] = pet;
                    account.Heroes[1].Level = rival.Heroes[1].Level + 1;
                }
                PetManager.GetInstance().AddArtifact(GameServer.Server.ArtifactMessage(pet));
                try
                {
                    MainCity.Click("ArenaPlayoffChooseWindow/heroes/grid/HERO1");
                    MainCity.Click("ArenaPlayoffChooseWindow/artifact");
                    MainCity.Click("ArtifactChooseWindow/m_BtnYes");
                    Assert.DoesNotContain("Exception:", ModesOtherTests.ErrorsOf(() =>
                    {
                        // the server's answer held, the close after OK asks first (MsgConfig 75): answered no, the match goes on
                        lock (MainCity.Server.Accounts)
                        {
                            MainCity.Click("ArenaPlayoffChooseWindow/ok");
                            // with another hero held, the places left are asked about first (MsgConfig 17)
                            const string yes = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_BtnGrid/btn1";
                            if (MainCity.Run(() => UICamera.FindPath(yes) != null, 50))
                                MainCity.Do("click " + yes);
                            MainCity.Click("ArenaPlayoffChooseWindow/DefaultCloseButton");
                            Assert.True(MainCity.Run(() => MainCity.Do("show " + DialogBox).Contains("\"Leave the match? Your lineup is already sent.\""), 100), MainCity.Do("show " + DialogBox));
                            MainCity.Do("click " + DialogBox + "/m_BtnGrid/btn0");
                        }
                        Assert.True(MainCity.WaitFor("ArenaSummaryWindow", 3000), MainCity.Do("windows"));
                    }));
                }
                finally
                {
                    // the others play the player with the artifacts and the hero's level it held
                    lock (MainCity.Server.Accounts) account.Heroes[1].Level = level;
                    if (lent)
                    {
                        MainCity.TakeArtifact2Back(account);
                        PetManager.GetInstance().CarriedHeroPetID = 0;
                    }
                }
                // the won fight's three goals met, each typed as words on its lit star (Dictionary 240725-240727)
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaSummaryWindow/goals/2/text").Contains("text=\"Win with no hero fallen\""), 300),
                    MainCity.Do("show " + MainCity.CT + "ArenaSummaryWindow/goals"));
                com.elvitix.mo.message.BRInfo fought = account.BattleRecords[0];
                Assert.Equal((int)com.elvitix.mo.message.ArenaType.PLAYOFF, fought.arenaType);
                Assert.Contains("\"name\":\"" + name + "\"", fought.resultMeta);
                Assert.Equal(1, fought.result);
                Assert.Equal(points + GameServer.Server.ArenaWinPoints, account.Currency(point));
                Assert.Equal(challenges + 1, account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_arena_chgNum));
                // back among the rivals: a challenge fewer, and the rival's points and a star for the win
                MainCity.Click("ArenaSummaryWindow/back");
                int limit = MainToolkit.ConstInteger(217);
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaPlayoffChooseEnemyWindow/mTxtResetChg").Contains(": " + (limit - challenges - 1) + "/" + limit), 600),
                    MainCity.Do("windows") + MainCity.Do("show " + MainCity.CT + "ArenaPlayoffChooseEnemyWindow/mTxtResetChg"));
                // the win's star reward, taken as the rivals come back, once
                Assert.True(MainCity.Run(() => ElviTix.Manager.BagData.Instance.CountItem(502) == ore + perStar, 600), ElviTix.Manager.BagData.Instance.CountItem(502) + " ore, " + perStar + " a star");
                Assert.DoesNotContain(account.ArenaRewards, r => r.type == (int)com.elvitix.mo.message.RewardType.RW_ARENA_PLAYOFF);
                string row = "name text=\"" + name + "\"\\s+force text=\"\\d+\"\\s+points text=\"" + rival.Currency(point) + "\"\\s+stars\\s+0\n";
                Assert.True(MainCity.Run(() => System.Text.RegularExpressions.Regex.IsMatch(MainCity.Do("show " + MainCity.CT + "ArenaPlayoffChooseEnemyWindow/enemies"), row), 600),
                    MainCity.Do("show " + MainCity.CT + "ArenaPlayoffChooseEnemyWindow/enemies"));
                MainCity.Click("ArenaPlayoffChooseEnemyWindow/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
                // the client started again (the rivals' lineups read back by their places in the list) once
                // the season's points have put the rival farthest: it keeps its row, its own points and star
                long held = rival.Currency(point);
                lock (MainCity.Server.Accounts) rival.Currencies[point] = account.Currency(point) + 100;
                try
                {
                    ArenaPlayoffChooseEnemyWindow.Clear();
                    MainCity.Click("MainWindow/m_Town/Arena");
                    MainCity.Click("ArenaWindow/m_BtnPlayoff");
                    row = "1 checked=no\\s+icon[^\\n]*\\s+name text=\"" + name + "\"\\s+force text=\"\\d+\"\\s+points text=\"" + rival.Currency(point) + "\"\\s+stars\\s+0\\s+fx \\(inactive\\)\\s+1 \\(inactive\\)";
                    Assert.True(MainCity.Run(() => System.Text.RegularExpressions.Regex.IsMatch(MainCity.Do("show " + MainCity.CT + "ArenaPlayoffChooseEnemyWindow/enemies"), row), 600),
                        MainCity.Do("show " + MainCity.CT + "ArenaPlayoffChooseEnemyWindow/enemies"));
                }
                finally
                {
                    lock (MainCity.Server.Accounts) rival.Currencies[point] = held;
                }
                MainCity.Click("ArenaPlayoffChooseEnemyWindow/DefaultCloseButton");
                MainCity.Click("ArenaWindow/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
            }
            finally
            {
                MainCity.Server.ArenaSeasonStart = start;
            }
        }

        static ButtonAgent SweepButton()
        {
            return UICamera.FindPath(MainCity.CT + "FightFBViewWindow/tenbtn").GetComponent<ButtonAgent>();
        }

        static string Title()
        {
            return MainCity.Do("show " + MainCity.CT + "TowerWindow/m_TxtTitle");
        }
    }
}
