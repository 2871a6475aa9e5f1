using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>The other game modes from the main city: ranks, biography, star map, gods wars,
    /// ruins, dispatch, coop, painkill, cubology.</summary>
    public class ModesOtherTests
    {
        [Fact]
        public void TheTowersChartsButtonShowsEachRankListLedByTheServersFirstWithItsValues()
        {
            MainCity.Enter();
            // a server player far up the tower, with the time of the fight that took it there
            GameServer.Account climber = MainCity.Server.Accounts.Others()[0], me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            int best = me.TowerBest, time = me.TowerTime;
            lock (MainCity.Server.Accounts)
            {
                climber.TowerBest = 90;
                climber.TowerTime = 83500;
                me.TowerBest = 2;
                me.TowerTime = 61000;
            }
            MainCity.Click("MainWindow/m_Town/Tower");
            MainCity.Click("TowerWindow/m_BtnCharts");
            // the tower list's first page, asked for when the list opens, is shown a place a row
            string grid = MainCity.CT + "ChartsMainWindow/Scroll/showGrid";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + grid).Contains("text=\"" + MainCity.PlayerName + "\""), 600), MainCity.Do("show " + grid));
            string top = MainCity.Do("show " + grid + "/r1");
            Assert.Contains("label_name text=\"" + climber.Player.NickName + "\"", top);
            Assert.Contains("label_f text=\"90\"", top);
            Assert.Contains("label_t text=\"01:23\"", top);
            Assert.Contains("label_lv text=\"Lv" + climber.Player.Level + "\"", top);
            // the player's own place: its best floor and that fight's time
            Assert.Contains("text=\"2\"", MainCity.Do("show " + MainCity.CT + "ChartsMainWindow/fightScoreTower"));
            Assert.Contains("text=\"01:01\"", MainCity.Do("show " + MainCity.CT + "ChartsMainWindow/usingTime"));
            // the other lists, each led by the server's first in it with the values it sends
            MainCity.Click("ChartsMainWindow/List/chartsList/GodsWars_rank_godswar");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + grid + "/r1").Contains("Label_PlayerName"), 600), MainCity.Do("show " + grid));
            GameServer.Account godsWarsFirst = MainCity.Server.Accounts.Arena[0];
            Assert.Contains("Label_PlayerName text=\"" + godsWarsFirst.Player.NickName + "\"", MainCity.Do("show " + grid + "/r1"));
            Assert.Contains("Label_Level text=\"Lv" + godsWarsFirst.Player.Level + "\"", MainCity.Do("show " + grid + "/r1"));
            GameServer.Gang richest = new System.Collections.Generic.List<GameServer.Gang>(MainCity.Server.Accounts.Gangs.Values).Find(g => g.Wealth == System.Linq.Enumerable.Max(MainCity.Server.Accounts.Gangs.Values, h => h.Wealth));
            // a guild page that another test of the shared game fetched is kept five minutes: it is made old
            RankManager.Instance.LocalRankList(com.elvitix.mo.message.RankMethod.rank_gang, 0)?.ResetTimeStamp();
            MainCity.Click("ChartsMainWindow/List/chartsList/Guild_rank_gang");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + grid + "/r1").Contains("_GangName text=\"" + richest.Name + "\""), 600), MainCity.Do("show " + grid));
            Assert.Contains("_MemberCount text=\"" + richest.Members.Count + "/", MainCity.Do("show " + grid + "/r1"));
            // the arena's list: a place clicked shows that player's lineup
            MainCity.Click("ChartsMainWindow/List/chartsList/Arena_arena_rank_season");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + grid + "/r1").Contains("nameLabel text=\""), 600), MainCity.Do("show " + grid));
            MainCity.Click("ChartsMainWindow/Scroll/showGrid/r1");
            Assert.True(MainCity.WaitFor("GodsWarsCheckWindow", 600), MainCity.Do("windows"));
            MainCity.Click("GodsWarsCheckWindow");
            MainCity.Click("ChartsMainWindow/DefaultCloseButton");
            MainCity.Click("TowerWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600));
            lock (MainCity.Server.Accounts)
            {
                climber.TowerBest = 0;
                me.TowerBest = best;
                me.TowerTime = time;
            }
        }

        [Fact]
        public void TheGodsWarsBuildingShowsThePlayersThreeRivalsFromTheServersRanking()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/GodsWars");
            // the window opens once the player's rank and the rivals ranked just above are answered
            Assert.True(MainCity.WaitFor("GodsWarsWindow", 600), MainCity.Do("windows"));
            // a new player is ranked last: the server's three players are its rivals, the nearest first
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/enemies/0/name").Contains("text=\"Player3\""), 300),
                MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/enemies"));
            Assert.Contains("text=\"Player1\"", MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/enemies/2/name"));
            Assert.Equal(GodsWarsWindow.globalMyRank - 1, GodsWarsWindow.enemies[0].higher.rank);
            // each rival's rank, as the server ranks it
            Assert.Contains("text=\"" + (GodsWarsWindow.globalMyRank - 1) + "\"", MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/enemies/0/rank"));
            // no wait for the next challenge runs: no reset is offered
            Assert.False(MainCity.IsOpen("GodsWarsWindow/btnReset"));
            // the reward of the player's rank stage (ConstDefinition 228: ranks 1-10 are stage 0, GodListReward 1)
            Assert.Contains("text=\"50\"", MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/rewards/0/count"));
            // the rule button shows the rules with the stage's reward
            MainCity.Click("GodsWarsWindow/btnRule");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/rules/0/count").Contains("text=\"50\""), 100), MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/rules"));
            // its texts read as words, none a Dictionary id
            Assert.DoesNotMatch("text=\"24\\d{4}\"", MainCity.Do("show " + MainCity.CT + "GodsWarsWindow"));
            // the nearest rival's heroes button (spy): its name, force and rank, and a head for the one hero it defends with
            MainCity.Click("GodsWarsWindow/enemies/0/heroes");
            Assert.True(MainCity.WaitFor("GodsWarsCheckWindow", 600), MainCity.Do("windows"));
            string shown = null;
            Assert.True(MainCity.Run(() => (shown = MainCity.Do("show " + MainCity.CT + "GodsWarsCheckWindow")).Contains("Label_NamePlayer text=\"Player3\""), 300), shown);
            Assert.Contains("Label_NumRushRank text=\"" + GodsWarsWindow.enemies[0].higher.winningNum + "\"", shown);
            Assert.Contains("Label_Number_WinRush text=\"" + (GodsWarsWindow.globalMyRank - 1) + "\"", shown);
            Assert.Contains("Label_BattlePower text=\"" + GodsWarsWindow.enemies[0].higher.winningNum + "\"", shown);
            Assert.Contains("rankContext text=\"Rank\"", shown);
            Assert.True(MainCity.IsOpen("GodsWarsCheckWindow/heroes/0/head"), shown);
            MainCity.Click("GodsWarsCheckWindow");
            MainCity.Click("GodsWarsWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600));
        }

        [Fact]
        public void AGodsWarsPlayerSpiedOnFromTheGodsWarsChartsShowsTheHeroesItDefendsWith()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/GodsWars");
            MainCity.Click("GodsWarsWindow/btnCharts");
            string grid = MainCity.CT + "ChartsMainWindow/Scroll/showGrid";
            GameServer.Account first = MainCity.Server.Accounts.Arena[0];
            Assert.True(MainCity.Run(() => MainCity.Do("show " + grid + "/r1").Contains("Label_PlayerName text=\"" + first.Player.NickName + "\""), 600), MainCity.Do("show " + grid));
            // the first's name and level, and a head for the one hero of its arena lineup, which it defends with
            MainCity.Click("ChartsMainWindow/Scroll/showGrid/r1");
            Assert.True(MainCity.WaitFor("GodsWarsCheckWindow", 600), MainCity.Do("windows"));
            string shown = null;
            Assert.True(MainCity.Run(() => (shown = MainCity.Do("show " + MainCity.CT + "GodsWarsCheckWindow")).Contains("Label_NamePlayer text=\"" + first.Player.NickName + "\""), 300), shown);
            Assert.True(shown.Contains("Label_LevelPlayer text=\"" + first.Player.Level + "\""), shown);
            Assert.True(MainCity.IsOpen("GodsWarsCheckWindow/heroes/0/head"), shown);
            Assert.False(MainCity.IsOpen("GodsWarsCheckWindow/heroes/1/head"), shown);
            MainCity.Click("GodsWarsCheckWindow");
            MainCity.Click("ChartsMainWindow/DefaultCloseButton");
            MainCity.Click("GodsWarsWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
        }

        [Fact]
        public void AGodsWarsRivalIsChallengedWithThePickedHeroAndPetFoughtAndTheRanksSwap()
        {
            MainCity.Enter();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            System.Collections.Generic.List<GameServer.Account> ranking = new System.Collections.Generic.List<GameServer.Account>(MainCity.Server.Accounts.Arena);
            MainCity.Click("MainWindow/m_Town/GodsWars");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/enemies/0/name").Contains("text=\"Player3\""), 300),
                MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/enemies"));
            int rank = GodsWarsWindow.globalMyRank;
            // the challenge's lineup: the rival's name, force and the hero it defends with (its arena lineup's)
            MainCity.Click("GodsWarsWindow/enemies/0/challenge");
            string window = MainCity.CT + "ArenaPlayoffChooseWindow/";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + window + "hisName").Contains("text=\"Player3\""), 600), MainCity.Do("windows"));
            Assert.Contains("text=\"" + GodsWarsWindow.currScore.winningNum + "\"", MainCity.Do("show " + window + "hisForce"));
            Assert.NotNull(UICamera.FindPath(window + "his/0/hero1"));
            // a hero picked takes the first place, and the team's force shows
            MainCity.Click("ArenaPlayoffChooseWindow/heroes/grid/HERO1");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("ArenaPlayoffChooseWindow/mine/0/hero"), 100), MainCity.Do("show " + window + "mine"));
            Assert.DoesNotContain("text=\"0\"", MainCity.Do("show " + window + "force"));
            // a fight needs a pet: the player holds one (artifact 2) and picks it
            // with no pet, the artifact button opens an empty choice
            System.Collections.Generic.List<PetData> pets = new System.Collections.Generic.List<PetData>(PetManager.GetInstance().ownedPets);
            PetManager.GetInstance().ownedPets.Clear();
            try
            {
                MainCity.Click("ArenaPlayoffChooseWindow/artifact");
                Assert.True(MainCity.WaitFor("ArtifactChooseWindow", 300), MainCity.Do("windows"));
                MainCity.Run(() => false, 30);
                Assert.Empty(UICamera.FindPath(MainCity.CT + "ArtifactChooseWindow/m_Grid").GetComponentsInChildren<ArtifactGridItem>());
                MainCity.Click("ArtifactChooseWindow/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("ArenaPlayoffChooseWindow", 300), MainCity.Do("windows"));
            }
            finally
            {
                PetManager.GetInstance().ownedPets.AddRange(pets);
            }
            GameServer.Artifact pet = new GameServer.Artifact { Id = 2 };
            GameServer.Account rival = MainCity.Server.Accounts.ByNickName("Player3");
            int force = (int)com.elvitix.mo.message.PlayerAttType.player_fight_max;
            long held = rival.Currency(force);
            lock (MainCity.Server.Accounts)
            {
                me.Artifacts[2] = pet;
                // the rival of half the player's team's force: a fight of some blows a side, which the player wins
                rival.Currencies[force] = int.Parse(System.Text.RegularExpressions.Regex.Match(MainCity.Do("show " + window + "force"), "text=\"(\\d+)\"").Groups[1].Value) / 2;
            }
            PetManager.GetInstance().AddArtifact(GameServer.Server.ArtifactMessage(pet));
            MainCity.Click("ArenaPlayoffChooseWindow/artifact");
            MainCity.Click("ArtifactChooseWindow/m_BtnYes");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + window + "artifact").Contains("sprite=Pet_MoonHound"), 300), MainCity.Do("show " + window + "artifact"));
            // the server's record is played in the arena's level with no exception, then the result: won, the places swapped;
            // the fight finds each row and skill it asks for
            string log = System.IO.Path.Combine(System.Environment.GetEnvironmentVariable("GAME_DATA"), "client.log");
            long logged = new System.IO.FileInfo(log).Length;
            // the fight is the last of the day's five challenges (ConstDefinition 236)
            const int used = (int)com.elvitix.mo.message.PlayerAttType.player_godswars_todaychgnum;
            lock (MainCity.Server.Accounts) me.Currencies[used] = 4;
            Assert.DoesNotContain("Exception:", ErrorsOf(() =>
            {
                MainCity.Click("ArenaPlayoffChooseWindow/ok");
                // with another hero held, the places left are asked about first (MsgConfig 17)
                const string yes = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_BtnGrid/btn1";
                if (MainCity.Run(() => UICamera.FindPath(yes) != null, 50))
                    MainCity.Do("click " + yes);
                Assert.True(MainCity.WaitFor("GodsWarsSummary", 3000), MainCity.Do("windows"));
            }));
            byte[] written = System.IO.File.ReadAllBytes(log);
            string fought = System.Text.Encoding.UTF8.GetString(written, (int)logged, written.Length - (int)logged);
            Assert.DoesNotContain("配表没有找到", fought);
            Assert.DoesNotContain("技能Id配置错误", fought);
            Assert.Equal(rank - 1, MainCity.Server.Accounts.Arena.IndexOf(me) + 1);
            Assert.Equal(rank, MainCity.Server.Accounts.Arena.IndexOf(rival) + 1);
            // its points are places: the player's now, the rival's before and what it lost
            string summary = MainCity.CT + "GodsWarsSummary/";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + summary + "points").Contains("text=\"" + (rank - 1) + "\""), 300), MainCity.Do("show " + summary));
            Assert.Contains("text=\"" + (rank - 1) + "(  1)\"", MainCity.Do("show " + summary + "hisPoints"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + summary + "win").Contains("text=\"Won"), 300), MainCity.Do("show " + summary));
            MainCity.Click("GodsWarsSummary/back");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/txtMyRank").Contains("text=\"" + (rank - 1) + "\""), 3000), MainCity.Do("windows"));
            // none is left: a challenge is refused (MsgConfig 264), and their buy (goods 502) asks 128 and gives them back for 10 diamonds
            Assert.Contains("text=\"0/5\"", MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/txtChallengeNum"));
            MainCity.Click("GodsWarsWindow/enemies/0/challenge");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("No gods wars challenges are left today"), 30));
            MainCity.Run(() => false, 30);
            Assert.False(MainCity.IsOpen("ArenaPlayoffChooseWindow"));
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 10);
            long diamonds = me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_diamond);
            MainCity.Click("GodsWarsWindow/btnReset");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer").Contains("challenges for 10 diamonds?"), 300));
            Answer("btn1");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/txtChallengeNum").Contains("text=\"5/5\""), 300));
            Assert.Equal(diamonds - 10, me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_diamond));
            Assert.False(MainCity.IsOpen("GodsWarsWindow/btnReset"));
            // the day's reset starts them again
            lock (MainCity.Server.Accounts) me.Currencies[used] = 2;
            HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(me, used), true);
            lock (MainCity.Server.Accounts) me.DayStarted -= 24 * 3600000L;
            PlayerManager.OnDailyTask();
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/txtChallengeNum").Contains("text=\"5/5\""), 300));
            // the battle record lists the fight, the newest first
            MainCity.Click("GodsWarsWindow/btnBattleRecord");
            string record = null;
            Assert.True(MainCity.Run(() => MainCity.IsOpen("GodsWarsBRWindow/records/grid/0") && (record = MainCity.Do("show " + MainCity.CT + "GodsWarsBRWindow/records/grid/0")).Contains("LabelPlayerName text=\"Player3\""), 600), MainCity.Do("show " + MainCity.CT + "GodsWarsBRWindow"));
            Assert.Contains(" ago\"", record);
            MainCity.Click("GodsWarsBRWindow/DefaultCloseButton");
            MainCity.Click("GodsWarsWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
            // the others play a new player ranked last with artifact 1 alone (as the artifact test leaves it)
            lock (MainCity.Server.Accounts)
            {
                rival.Currencies[force] = held;
                MainCity.Server.Accounts.Arena.Clear();
                MainCity.Server.Accounts.Arena.AddRange(ranking);
            }
            MainCity.TakeArtifact2Back(me);
            PetManager.GetInstance().CarriedHeroPetID = 0;
        }

        [Fact]
        public void TheGodsWarsButtonsOpenTheBattleRecordTheRewardPreviewAndTheDefence()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            // a wait before the next challenge, as the server's player_godswars_nextchgtime would tell it
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 10);
            long diamonds = account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_diamond);
            PlayerManager.GetInstance().mGodNextChangeTime = GameServer.Server.Now.AddMinutes(10).ToUnixTimeMilliseconds();
            try
            {
                MainCity.Click("MainWindow/m_Town/GodsWars");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GodsWarsWindow/rewards/0/count").Contains("text=\"50\""), 300));
                // its reset asks (MsgConfig 130) and, answered yes, ends the wait for ShopGoods 503's 10 diamonds
                MainCity.Click("GodsWarsWindow/btnReset");
                Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer").Contains("End the wait for the next challenge for 10 diamonds?"), 300));
                Answer("btn1");
                Assert.True(MainCity.Run(() => !MainCity.IsOpen("GodsWarsWindow/btnReset") && account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_diamond) == diamonds - 10, 300));
            }
            finally
            {
                PlayerManager.GetInstance().mGodNextChangeTime = 0;
            }
            // the battle record: a row for each gods wars fight the server keeps
            MainCity.Click("GodsWarsWindow/btnBattleRecord");
            Assert.True(MainCity.WaitFor("GodsWarsBRWindow", 600), MainCity.Do("windows"));
            int fought = account.BattleRecords.FindAll(r => r.arenaType == (int)com.elvitix.mo.message.ArenaType.GODSWARS).Count;
            Assert.True(MainCity.Run(() => UICamera.FindPath(MainCity.CT + "GodsWarsBRWindow/records/grid").GetComponentsInChildren<GodsWarsRecordItem>(true).Length == fought, 100));
            // a row's replay asks (MsgConfig 119): the record the server keeps is fetched and played to the summary
            MainCity.Click("GodsWarsBRWindow/records/grid/0/btnReplay");
            Assert.DoesNotContain("Exception:", ErrorsOf(() =>
            {
                Answer("btn1");
                Assert.True(MainCity.WaitFor("GodsWarsSummary", 3000), MainCity.Do("windows"));
            }));
            MainCity.Click("GodsWarsSummary/back");
            // the reward of the player's rank stage, previewed
            MainCity.Click("GodsWarsWindow/rewards/0");
            Assert.True(MainCity.WaitFor("RewardInfoWindow", 300), MainCity.Do("windows"));
            MainCity.Click("RewardInfoWindow/DefaultCloseButton");
            // the defence, in the arena's lineup window as a newly started client opens it (no lineup
            // window opened before): the hero the window's opening saved as the defence shows chosen
            ArenaUsualHeroWindow.m_curType = null;
            MainCity.Click("GodsWarsWindow/btnChangeDefend");
            string slot = "ArenaUsualHeroWindow/Scroll/m_Grid/A1#Tank/";
            Assert.True(MainCity.WaitFor(slot + "Toggle_True", 600), MainCity.Do("windows"));
            // taken out, the defence is not saved (MsgConfig 55); put back, it is
            MainCity.Click(slot + "Toggle_True");
            MainCity.Click("ArenaUsualHeroWindow/m_FightButton");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("at least one hero"), 100));
            MainCity.Click(slot + "Toggle_False");
            MainCity.Click("ArenaUsualHeroWindow/m_FightButton");
            Assert.True(MainCity.WaitFor("GodsWarsWindow", 600), MainCity.Do("windows"));
            Assert.Equal(new[] { 1 }, HeroManager.GetInstance().m_PvpSelectList);
            Assert.StartsWith("1|", account.Lineups[(int)com.elvitix.mo.message.LineupType.LINEUP_GODSWARS_DEFEND]);
            MainCity.Click("GodsWarsWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
        }

        [Fact]
        public void AHeroSentOnADispatchMissionFromTheSpiritsHouseIsAwayForTheMissionsTimeThenPaysItsReward()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/Spirits");
            MainCity.Click("SpriteMainWindow/dispatch");
            // the server's mission (DispatchTaskType 1), synced when the game was entered, is ready
            string mission = "UI_Dispatch/m_Grid/32257/";
            Assert.True(MainCity.WaitFor(mission + "dispatchButton", 600), MainCity.Do("show " + MainCity.CT + "UI_Dispatch"));
            Assert.Equal(2, DispatchManager.GetInstance().missionList[0].state);
            // the row's task type and its time (ConstDefinition 182: 60 minutes)
            string row = MainCity.Do("show " + MainCity.CT + mission);
            Assert.Contains("labelBG text=\"Mining\"", row);
            Assert.Contains("missionNeedTime text=\"[00ff00]Time 60 min\"", row);
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            int exp = me.DispatchExp;
            MainCity.Click(mission + "dispatchButton");
            MainCity.Click("UI_DispatchTask/autoSelectBtn");
            // the success of a level 1 mission (ConstDefinition 174: 60) and the one hero picked (170: 10 more)
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "UI_DispatchTask/allRate").Contains("  70%\""), 100), MainCity.Do("show " + MainCity.CT + "UI_DispatchTask/allRate"));
            // the mission window's rate line and dispatch button (Dictionary 120645, 120647)
            Assert.Contains("recommend text=\"[ff9000]Success rate\"", MainCity.Do("show " + MainCity.CT + "UI_DispatchTask/recommend"));
            Assert.Contains("m_Label text=\"Dispatch\"", MainCity.Do("show " + MainCity.CT + "UI_DispatchTask/mDismissButton"));
            // by hand, the hero taken off, then picked again: it flies to its slot (TableEffect 1292) and the rate rises once it lands
            string hero = "UI_DispatchTask/dispatchLayer/heroes/In_1/m_HeadIconBtn";
            MainCity.Click(hero);
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "UI_DispatchTask/allRate").Contains("  60%\""), 100), MainCity.Do("show " + MainCity.CT + "UI_DispatchTask/allRate"));
            MainCity.Click(hero);
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "UI_DispatchTask/allRate").Contains("  70%\""), 100), MainCity.Do("show " + MainCity.CT + "UI_DispatchTask/allRate"));
            MainCity.Click("UI_DispatchTask/mDismissButton");
            // the server takes the hero and the mission counts down its hour on the server's time
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + mission + "missionNeedTime").Contains("[ff0000]Time left 00:"), 600),
                MainCity.Do("show " + MainCity.CT + mission + "missionNeedTime"));
            Assert.Contains("m_Label text=\"Under way\"", MainCity.Do("show " + MainCity.CT + mission + "dispatchButton"));
            Assert.Equal(1, DispatchManager.GetInstance().missionList[0].state);
            long away = DispatchManager.GetInstance().missionList[0].endtimer - System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            Assert.InRange(away, 59 * 60000L, 60 * 60000L);
            Assert.Equal("1", DispatchManager.GetInstance().missionList[0].strActors);
            // the hour passes (on both sides): the mission done pays its reward (DispatchTaskType 1: five iron ores) and is ready again
            long ended = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 1000;
            me.Dispatched[1] = new System.Collections.Generic.KeyValuePair<string, long>("1", ended);
            DispatchManager.GetInstance().missionList[0].endtimer = ended;
            int ores = ElviTix.Manager.BagData.Instance.CountItem(502);
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + mission + "dispatchButton").Contains("m_Label text=\"Claim\""), 100));
            string errors = ErrorsOf(() =>
            {
                MainCity.Click(mission + "dispatchButton");
                Assert.True(MainCity.Run(() => ElviTix.Manager.BagData.Instance.CountItem(502) == ores + 5, 600));
                // the claim's award: its chest opens on the ores, and once taken the window shows the next mission, ready
                Assert.True(MainCity.WaitFor("UI_Dispatch/m_GetAwards", 600), MainCity.Do("show " + MainCity.CT + "UI_Dispatch"));
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "UI_Dispatch/m_TreasureDisplay/_rewardItem").Contains("m_ItemNum text=\"X5\""), 300), MainCity.Do("show " + MainCity.CT + "UI_Dispatch/m_TreasureDisplay"));
                MainCity.Click("UI_Dispatch/m_GetAwards");
                Assert.True(MainCity.Run(() => !MainCity.IsOpen("UI_Dispatch/m_TreasureDisplay") && DispatchManager.GetInstance().missionList.Count == 1
                    && DispatchManager.GetInstance().missionList[0].state == 2 && MainCity.IsOpen(mission + "dispatchButton"), 600), MainCity.Do("show " + MainCity.CT + "UI_Dispatch"));
            });
            Assert.DoesNotContain("Exception:", errors);
            Assert.False(me.Dispatched.ContainsKey(1));
            // the next mission of the same row is a new one (the paid one's id is dropped)
            Assert.Equal(101, DispatchManager.GetInstance().missionList[0].id);
            // the mission's experience (1) fills the dispatch bar (DispatchBase 1: 100 a level), kept after a new login
            string bar = "m_PercentLabel text=\"" + (exp + 1) + "/100\"";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "UI_Dispatch/m_PercentLabel").Contains(bar), 600), MainCity.Do("show " + MainCity.CT + "UI_Dispatch"));
            Assert.Equal(exp + 1, me.DispatchExp);
            MainCity.Click("UI_Dispatch/DefaultCloseButton");
            MainCity.Click("SpriteMainWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600));
            MainCity.LogInAgain();
            MainCity.Click("MainWindow/m_Town/Spirits");
            MainCity.Click("SpriteMainWindow/dispatch");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "UI_Dispatch/m_PercentLabel").Contains(bar), 600), MainCity.Do("show " + MainCity.CT + "UI_Dispatch"));
            MainCity.Click("UI_Dispatch/DefaultCloseButton");
            MainCity.Click("SpriteMainWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600));
        }

        [Fact]
        public void TheDispatchMissionsAllHeroesListShowsTheHeroesAndItsCloseBringsBackTheMission()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/Spirits");
            MainCity.Click("SpriteMainWindow/dispatch");
            string mission = "UI_Dispatch/m_Grid/32257/dispatchButton";
            Assert.True(MainCity.WaitFor(mission, 600), MainCity.Do("show " + MainCity.CT + "UI_Dispatch"));
            MainCity.Click(mission);
            string errors = ErrorsOf(() =>
            {
                MainCity.Click("UI_DispatchTask/AllHeroesBtn");
                // a row a hero of ConstDefinition 30 (1,2,3): the player's own first (hero 1), the others to come
                string list = MainCity.Do("show " + MainCity.CT + "UI_DispatchTask/dismissTask/allHeroes");
                Assert.Contains("A__1", list);
                Assert.Contains("C__2", list);
                Assert.Contains("m_HeroName text=\"[ffffff]Knight[-]\"", list);
                Assert.False(MainCity.IsOpen("UI_DispatchTask/dispatchLayer"));
                MainCity.Click("UI_DispatchTask/dismissTask/UIHeroClose");
                Assert.True(MainCity.Run(() => MainCity.IsOpen("UI_DispatchTask/dispatchLayer/heroes/In_1") && !MainCity.IsOpen("UI_DispatchTask/dismissTask"), 300));
            });
            Assert.DoesNotContain("Exception", errors);
            MainCity.Click("UI_DispatchTask/DefaultCloseButton");
            MainCity.Click("UI_Dispatch/DefaultCloseButton");
            MainCity.Click("SpriteMainWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600));
        }

        [Fact]
        public void LightingTheFirstTwoStarsOfTheHerosStarMapPaysTheirGoldAndLightsThem()
        {
            MainCity.Enter();
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 20);
            int before = (int)PlayerManager.GetInstance().nGold;
            MainCity.Click("MainWindow/m_Btn3");
            MainCity.Click("HeroListWindow/Scroll/m_Grid/E_1");
            MainCity.Click("HeroDetailWindow/m_StarMap");
            // the hero's first star (TableStarMap 10101, hero 1 sector 1 block 1) is the next to light
            Assert.True(MainCity.WaitFor("Starmap/mapPage/itemMount/UI_Starmap_1(Clone)/up/0101/UI_Star(Clone)", 600), MainCity.Do("windows"));
            Assert.Equal(0, StarMapManager.CurrentSelectedHero.starid);
            MainCity.Click("Starmap/FastLightTrue");
            Assert.True(MainCity.Run(() => StarMapManager.CurrentSelectedHero.starid == 10101, 600));
            Assert.True(MainCity.Run(() => (int)PlayerManager.GetInstance().nGold == before - 10, 300));
            // the next star: the light moves from the first along the view's curve, the buttons answer again
            Assert.Equal(10102, StarMapManager.GetNextStarId(StarMapManager.CurrentSelectedHero));
            MainCity.Click("Starmap/FastLightTrue");
            Assert.True(MainCity.Run(() => StarMapManager.CurrentSelectedHero.starid == 10102 && ButtonAgent.enable_press, 900));
            Assert.True(MainCity.Run(() => (int)PlayerManager.GetInstance().nGold == before - 20, 300));
            MainCity.Click("Starmap/DefaultCloseButton");
            MainCity.Click("HeroDetailWindow/DefaultCloseButton");
            MainCity.Click("HeroListWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600));
        }

        [Fact]
        public void StarIdsGoBlockByBlockAndRollIntoTheNextSectorAfterItsLastBlock()
        {
            MainCity.Enter();
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(1);
            int[] sectors = StarMapManager.g_maxBlockNumArr;
            int lit = hero.starid;
            try
            {
                // two sectors of 5 and 3 stars (ids: hero * 10000 + sector * 100 + block)
                StarMapManager.g_maxBlockNumArr = new int[] { 5, 3 };
                hero.starid = 0;
                Assert.Equal(10101, StarMapManager.GetNextStarId(hero));
                hero.starid = 10104;
                Assert.Equal(10105, StarMapManager.GetNextStarId(hero));
                hero.starid = 10105;
                Assert.Equal(10201, StarMapManager.GetNextStarId(hero));
                // back: the first block of a sector follows the last block of the one before
                Assert.Equal(10105, StarMapManager.GetPreviousStarId(10201));
                Assert.Equal(10201, StarMapManager.GetPreviousStarId(10202));
                Assert.Equal(0, StarMapManager.GetPreviousStarId(10101));
            }
            finally
            {
                StarMapManager.g_maxBlockNumArr = sectors;
                hero.starid = lit;
            }
        }
        /// <summary>Plays the steps and gives what the engine wrote on its error output meanwhile (where
        /// an exception in a message or coroutine is told).</summary>
        internal static string ErrorsOf(System.Action steps)
        {
            System.IO.TextWriter console = System.Console.Error;
            System.IO.StringWriter errors = new System.IO.StringWriter();
            System.Console.SetError(errors);
            try
            {
                steps();
            }
            finally
            {
                System.Console.SetError(console);
            }
            return errors.ToString();
        }

        const string Dialog = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_BtnGrid/";
        const string RuinsTile = "Sociaty/Activities/Grid/ruins/";

        /// <summary>Clicks a button of the dialog that the last step opened (btn0 no, btn1 yes).</summary>
        static void Answer(string button)
        {
            Assert.True(MainCity.Run(() => UICamera.FindPath(Dialog + button) != null, 100));
            MainCity.Run(() => false, 100);
            Assert.Equal("clicked " + Dialog + button, MainCity.Do("click " + Dialog + button));
        }

        /// <summary>The guild window; out of a guild, the first listed one is joined (true: left
        /// again by LeaveGuild at the test's end).</summary>
        static bool OpenGuildWindow()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/Guild");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("Sociaty") || MainCity.IsOpen("SociatyJoin"), 500));
            if (!MainCity.IsOpen("SociatyJoin"))
            {
                return false;
            }
            MainCity.Click("SociatyJoin/m_BtnQuickJoin");
            Assert.True(MainCity.WaitFor("Sociaty", 500));
            return true;
        }

        /// <summary>From the guild window, the guild joined is left (MsgConfig 142) for the main city.</summary>
        static void LeaveGuild()
        {
            MainCity.Click("Sociaty/Buildings/Members");
            MainCity.Click("SociatyMember/quitButton");
            Answer("btn1");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
        }

        [Fact]
        public void ABoughtRuinsTicketOpensTheRuinsWindowOnItsThreeAreasWithTheServersRecordOfItsOpenerAndWhoJoined()
        {
            // the ruins are a guild's, of mates to invite (not a guild of one)
            bool joined = OpenGuildWindow();
            if (ElviTix.Sociaty.SociatyManager.instance.mMySociety.mGangType == 1)
            {
                LeaveGuild();
                joined = OpenGuildWindow();
            }
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 10);
            int diamonds = (int)PlayerManager.GetInstance().m_Diamond;
            MainCity.Click(RuinsTile + "btnBuy");
            // MsgConfig 149: no and yes; the ticket (ShopGoods 22) costs 10 diamonds
            Answer("btn1");
            // the random copy request then answers the hour-long ruins the ticket opened
            Assert.True(MainCity.Run(() => MainCity.IsOpen(RuinsTile + "btnGo"), 300), MainCity.Do("show " + MainCity.CT + RuinsTile));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + RuinsTile + "txtTimer").Contains("text=\"Closes in "), 100), MainCity.Do("show " + MainCity.CT + RuinsTile));
            Assert.Equal(diamonds - 10, (int)PlayerManager.GetInstance().m_Diamond);
            RuinsData ruins = DataManager.instance.mActData[DataManager.CURRENT_RUINS];
            Assert.Equal((int)PlayerManager.GetInstance().level, ruins.level);
            Assert.False(MainCity.IsOpen(RuinsTile + "btnBuy"));
            // MsgConfig 153 asks whether to go in now: yes
            Answer("btn1");
            Assert.True(MainCity.WaitFor("RuinsActivity", 500), MainCity.Do("windows"));
            // the window asks for the ruins (CSUpdRunisInfo): its opener, the player, is the only one in
            Assert.True(MainCity.Run(() => ruins.isRefresh, 300));
            Assert.Equal(PlayerManager.GetInstance().playerId, ruins.mOpenPlayer);
            Assert.Equal(new long[] { PlayerManager.GetInstance().playerId }, ruins.mJoinMemberInfo);
            string window = null;
            // the hour counts down from 01:00:00 on the server's time (a second of real time)
            Assert.True(MainCity.Run(() => (window = MainCity.Do("show " + MainCity.CT + "RuinsActivity")).Contains("mTxtLeftTime text=\"Time left 00:"), 1500), window);
            // of the opener and the two its VIP 0 may invite (VipBase raid)
            Assert.Contains("mTxtInviteMembers text=\"Joined 1/3\"", window);
            // the areas of its SocityRuinsCfg row (1, named by the ruins' id), none fought yet
            Assert.Contains("desc text=\"A fallen gate\"", window);
            Assert.Contains("lv text=\"Lv 30\"", MainCity.Do("show " + MainCity.CT + "RuinsActivity/Areas/2/lv"));
            Assert.False(MainCity.IsOpen("RuinsActivity/Areas/0/complete"));
            // nothing fought yet, its opener has no fight log to view
            Assert.False(MainCity.IsOpen("RuinsActivity/mBtnRecord"));
            // the opener invites a mate (the guild's leader, a server player), who joins (CSRunisInvite)
            MainCity.Click("RuinsActivity/mBtnInvite");
            int mate;
            lock (MainCity.Server.Accounts) mate = MainCity.Server.Accounts.Others()[0].Player.Pid;
            Transform row = null;
            Assert.True(MainCity.Run(() => (row = InviteRow(mate)) != null, 300), MainCity.Do("windows"));
            // a row a mate, by name; as many as the opener's VIP allows may be invited
            Assert.Contains("label_Name text=\"" + MainCity.Server.Accounts.ByPid(mate).Player.NickName + " (", MainCity.Do("show " + MainCity.CT + "InviteWindow/mGridSupport/" + row.name));
            Assert.Contains("text=\"2 more may be invited\"", MainCity.Do("show " + MainCity.CT + "InviteWindow/Label"));
            // none picked, nobody is invited (MsgConfig 141)
            MainCity.Click("InviteWindow/ButtonSure");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("Pick a mate to invite first"), 300));
            MainCity.Click("InviteWindow/mGridSupport/" + row.name);
            MainCity.Click("InviteWindow/ButtonSure");
            Assert.True(MainCity.Run(() => ruins.mJoinMemberInfo.Count == 2, 300));
            Assert.Equal(mate, ruins.mJoinMemberInfo[1]);
            MainCity.Click("InviteWindow/DefaultCloseButton");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "RuinsActivity/mTxtInviteMembers").Contains("text=\"Joined 2/3\""), 300));
            // reopened, the window knows him invited: a tap on him says so (MsgConfig 146)
            MainCity.Click("RuinsActivity/mBtnInvite");
            Assert.True(MainCity.Run(() => (row = InviteRow(mate)) != null, 300), MainCity.Do("windows"));
            MainCity.Click("InviteWindow/mGridSupport/" + row.name);
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("That mate is invited already"), 300));
            MainCity.Click("InviteWindow/DefaultCloseButton");
            // each area entered (CSLockCopy) opens the lineup for its fight, in the area's copy
            const string slot = "ChooseHeroWindow/Scroll/m_Grid/A1#Tank/";
            for (int area = 0; area < 3; area++)
            {
                MainCity.Click("RuinsActivity/Areas/" + area + "/go");
                Assert.True(MainCity.WaitFor(slot.TrimEnd('/'), 600), MainCity.Do("windows"));
                MainCity.Run(() => false, 100);
                if (MainCity.IsOpen(slot + "Toggle_False")) MainCity.Click(slot + "Toggle_False");
                long coins = PlayerManager.GetInstance().m_Coin;
                MainCity.Click("ChooseHeroWindow/m_FightButton");
                Assert.True(MainCity.WaitFor("BattleWindow", 1500), MainCity.Do("windows"));
                // won: the area is the player's (CSReleaseCopy) and pays 100 coins (JsonRward
                // 3101); the last one won ends the ruins (MsgConfig 144) before the copy's result
                if (area < 2)
                {
                    Assert.True(MainCity.WaitFor("StatementWindow/itemViewBackBt", 2500), MainCity.Do("windows"));
                    MainCity.Click("StatementWindow/itemViewBackBt");
                }
                else
                {
                    Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_LabelTextContent").Contains("areas are won"), 1500));
                    Answer("btn0");
                }
                Assert.Equal(RuinsData.RuinsState.victory, ruins.mFogState[area]);
                // back in the ruins, the area's reward shows in its box, and the area is complete
                Assert.True(MainCity.WaitFor("RuinsRewardWindow", 1500), MainCity.Do("windows"));
                string box = null;
                Assert.True(MainCity.Run(() => (box = MainCity.Do("show " + MainCity.CT + "RuinsRewardWindow")).Contains("num text=\"100\""), 300), box);
                Assert.True(PlayerManager.GetInstance().m_Coin >= coins + 100);
                MainCity.Run(() => false, 100);
                MainCity.Click("RuinsRewardWindow");
                Assert.True(MainCity.WaitFor("RuinsActivity", 600), MainCity.Do("windows"));
                Assert.True(MainCity.Run(() => MainCity.IsOpen("RuinsActivity/Areas/" + area + "/complete"), 300));
                // an area won before (its victory shown once) tells who won it
                if (area == 1)
                {
                    Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "RuinsActivity/Areas/0/log").Contains("text=\"" + MainCity.PlayerName + " won the West hall\""), 300), MainCity.Do("show " + MainCity.CT + "RuinsActivity/Areas/0"));
                }
                // the fights fought show in the fight log, which its record button opens, a row an area
                string log = null;
                Assert.DoesNotContain("Exception:", ErrorsOf(() =>
                {
                    MainCity.Click("RuinsActivity/mBtnRecord");
                    Assert.True(MainCity.WaitFor("RuinsFightLog", 300), MainCity.Do("windows"));
                    Assert.True(MainCity.Run(() => (log = MainCity.Do("show " + MainCity.CT + "RuinsFightLog")).Contains("text=\"" + MainCity.PlayerName + " fought in the West hall\""), 300), log);
                }));
                Assert.Equal(area + 1, UICamera.FindPath(MainCity.CT + "RuinsFightLog/m_GridView").GetComponentsInChildren<RuinsFightGridItem>().Length);
                Assert.Equal(area + 1, log.Split("Ruins_Win").Length - 1);
                MainCity.Click("RuinsFightLog/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("RuinsActivity", 300), MainCity.Do("windows"));
            }
            // all three won, the ruins is over; opened again, its opener takes its reward once
            // (CSRunisPayoff): the areas' 300 coins
            Assert.True(ruins.IsGangMemberChange);
            MainCity.Click("RuinsActivity/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 500), MainCity.Do("windows"));
            Assert.Equal(0, GGameLogic.fightType);
            MainCity.Click("MainWindow/m_Town/Guild");
            Assert.True(MainCity.WaitFor("Sociaty", 500));
            MainCity.Click(RuinsTile + "btnGo");
            Assert.True(MainCity.WaitFor("RuinsActivity/mBtnReward", 500), MainCity.Do("windows"));
            long before = PlayerManager.GetInstance().m_Coin;
            MainCity.Click("RuinsActivity/mBtnReward");
            Assert.True(MainCity.Run(() => PlayerManager.GetInstance().m_Coin == before + 300, 300));
            Assert.True(MainCity.Run(() => ruins.IsRuinsRewards, 300));
            MainCity.Click("RuinsActivity/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("Sociaty", 500));
            if (joined)
            {
                LeaveGuild();
                return;
            }
            MainCity.Click("Sociaty/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
        }

        /// <summary>The ruins invite window's row of that guild member (null until listed).</summary>
        static Transform InviteRow(int pid)
        {
            foreach (Transform row in UICamera.FindPath(MainCity.CT + "InviteWindow/mGridSupport").transform)
            {
                RuinsInviteGridItem item = row.GetComponent<RuinsInviteGridItem>();
                if (item != null && row.gameObject.activeSelf && item.mGangMember.pid == pid) return row;
            }
            return null;
        }

        /// <summary>The coop box window's row of that guild member (null until listed).</summary>
        static Transform MemberRow(int pid)
        {
            foreach (Transform row in UICamera.FindPath(MainCity.CT + "CoopBoxWindow/LeftPart/mGridSupport").transform)
            {
                CoopBoxGridItem item = row.GetComponent<CoopBoxGridItem>();
                if (item != null && row.gameObject.activeSelf && item.mGangMember.pid == pid) return row;
            }
            return null;
        }

        [Fact]
        public void AGuildCoopBoxUsedFromTheBagShowsTheServersCountOfHelpsInvitesAMateWhoHelpsAndOpens()
        {
            // a coop box is opened with guild mates' help: the player is put in the server's
            // guild (of two with the player), out of a guild of one (which message 148 refuses)
            bool joined = OpenGuildWindow();
            if (ElviTix.Sociaty.SociatyManager.instance.mMySociety.mGangType == 1)
            {
                LeaveGuild();
                joined = OpenGuildWindow();
            }
            MainCity.Click("Sociaty/DefaultCloseButton");
            // the box a new player holds (ItemBase 8001), used from the bag
            MainCity.Click("MainWindow/m_Btn2");
            MainCity.Click("BagWindow/Scroll/m_Grid/coopbox[8001]");
            MainCity.Click("BagWindow/useItem");
            // CSCoopBoxSync: no mate has helped yet, of the one it needs (CoopBoxTable 8001)
            // (as MainCity's windows: later on a busy machine; a refusal's note tells why not)
            Assert.True(MainCity.WaitFor("CoopBoxWindow", 1500), MainCity.Do("windows") + MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer"));
            Assert.Equal(0, DataManager.instance.mCoopBoxData.getById(8001).progress);
            string count = MainCity.CT + "CoopBoxWindow/RightPart/processNum";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + count).Contains("text=\"0/1\""), 100), MainCity.Do("show " + count));
            Assert.Contains("text=\"Opened once a guild mate helps\"", MainCity.Do("show " + MainCity.CT + "CoopBoxWindow/RightPart/Label"));
            Assert.True(MainCity.IsOpen("CoopBoxWindow/RightPart/BtnSelect"));
            Assert.False(MainCity.IsOpen("CoopBoxWindow/RightPart/BtnOpen"));
            // and its reward (JsonRward 8001: 200 coins)
            Assert.Contains("m_ItemNum text=\"X200\"", MainCity.Do("show " + MainCity.CT + "CoopBoxWindow/RightPart/rewards"));
            // its button lists the guild's members to invite: the leader (a server player) is
            // picked and invited (CSCoopBoxInvite), and the window steps back to the bag
            MainCity.Click("CoopBoxWindow/RightPart/BtnSelect");
            int mate;
            lock (MainCity.Server.Accounts) mate = MainCity.Server.Accounts.Others()[0].Player.Pid;
            Transform row = null;
            Assert.True(MainCity.Run(() => (row = MemberRow(mate)) != null, 100));
            // the player is no mate of his own; a row shows the mate's name
            Assert.Null(MemberRow(PlayerManager.GetInstance().pPid));
            Assert.Contains("nameText text=\"" + MainCity.Server.Accounts.ByPid(mate).Player.NickName + "\"", MainCity.Do("show " + MainCity.CT + "CoopBoxWindow/LeftPart/mGridSupport/" + row.name));
            MainCity.Click("CoopBoxWindow/LeftPart/mGridSupport/" + row.name);
            MainCity.Click("CoopBoxWindow/LeftPart/ButtonSure");
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("CoopBoxWindow"), 300));
            // used again, the box lists the mate as invited and helping (the server's players help at once): it opens
            MainCity.Click("BagWindow/Scroll/m_Grid/coopbox[8001]");
            MainCity.Click("BagWindow/useItem");
            Assert.True(MainCity.WaitFor("CoopBoxWindow/RightPart/BtnOpen", 1500), MainCity.Do("windows"));
            Assert.Equal(new[] { mate }, DataManager.instance.mCoopBoxData.getById(8001).mInviteIds);
            Assert.Equal(1, DataManager.instance.mCoopBoxData.getById(8001).progress);
            // opened: the box is used up and its 200 coins paid (CSCoopBoxUse)
            int boxes = ElviTix.Manager.BagData.Instance.CountItem(8001);
            long coins = PlayerManager.GetInstance().m_Coin;
            MainCity.Click("CoopBoxWindow/RightPart/BtnOpen");
            Assert.True(MainCity.Run(() => PlayerManager.GetInstance().m_Coin == coins + 200, 300));
            Assert.Equal(boxes - 1, ElviTix.Manager.BagData.Instance.CountItem(8001));
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("CoopBoxWindow"), 300));
            MainCity.Click("BagWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
            if (joined)
            {
                MainCity.Click("MainWindow/m_Town/Guild");
                LeaveGuild();
            }
        }

        [Fact]
        public void AMatesCoopBoxInvitationComesByMailAndIsHelpedFromIt()
        {
            // a guild leader of the server's own, inviting the player to help open its guild
            // chest (CoopBoxTable 8001), mails the invitation; it comes at once
            MainCity.Enter();
            GameServer.Account leader = MainCity.Server.Accounts.Others()[0], me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            lock (MainCity.Server.Accounts) MainCity.Server.InviteToCoopBox(leader, 8001, me);
            MainCity.Click("ChatMiniWindow");
            MainCity.Click("ChatWindow/tabs/mail");
            const string mails = MainCity.CT + "ChatWindow/mMail";
            Transform mail = null;
            Assert.True(MainCity.Run(() => (mail = UICamera.FindPath(mails).transform.Cast<Transform>().FirstOrDefault(m => MainCity.Do("show " + mails + "/" + m.name).Contains(leader.Player.NickName + " asks you to help open a guild chest"))) != null, 300), MainCity.Do("show " + mails));
            // its link asks (MsgConfig 5); yes helps (CSCoopBoxLink), and the mail goes
            MainCity.Click("ChatWindow/mMail/" + mail.name + "/mount/Link");
            Answer("btn1");
            Assert.True(MainCity.Run(() => UICamera.FindPath(mails + "/" + mail.name) == null, 300));
            lock (MainCity.Server.Accounts) Assert.Equal(1, leader.CoopBoxInvites[8001][me.Player.Pid]);
            MainCity.Click("ChatWindow/m_BtnClose");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
        }

        [Fact]
        public void AGuildOfOneHasNoMateToOpenACoopBoxWith()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/Guild");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("Sociaty") || MainCity.IsOpen("SociatyJoin"), 500));
            string before = MainCity.IsOpen("Sociaty") ? ElviTix.Sociaty.SociatyManager.instance.mMySociety.Name : null;
            if (before != null)
            {
                LeaveGuild();
                MainCity.Click("MainWindow/m_Town/Guild");
            }
            // a guild of the player's own, for its price (ConstDefinition 67: 20 diamonds, topped
            // up on the server for the shared game)
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 20);
            Assert.True(MainCity.Run(() => PlayerManager.GetInstance().m_Diamond >= 20, 300));
            MainCity.Type("SociatyJoin/m_NewGangName/m_Label", "Chest keepers");
            MainCity.Type("SociatyJoin/m_NewGangPurpose/m_Label", "Alone");
            MainCity.Click("SociatyJoin/m_BtnCreateGang");
            Assert.True(MainCity.WaitFor("Sociaty", 500));
            MainCity.Click("Sociaty/DefaultCloseButton");
            // its coop box is refused before the window (MsgConfig 148)
            MainCity.Click("MainWindow/m_Btn2");
            MainCity.Click("BagWindow/Scroll/m_Grid/coopbox[8001]");
            MainCity.Click("BagWindow/useItem");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("No guild mate can help yet"), 300));
            Assert.False(MainCity.IsOpen("CoopBoxWindow"));
            MainCity.Click("BagWindow/DefaultCloseButton");
            // the guild of one is left; out of a guild, the box offers to find one (MsgConfig 1021): not now
            MainCity.Click("MainWindow/m_Town/Guild");
            LeaveGuild();
            MainCity.Click("MainWindow/m_Btn2");
            MainCity.Click("BagWindow/Scroll/m_Grid/coopbox[8001]");
            MainCity.Click("BagWindow/useItem");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_LabelTextContent").Contains("Join a guild to open a guild chest"), 300));
            Answer("btn0");
            MainCity.Click("BagWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
            // and the guild the player was in is joined again
            if (before != null && before != "Chest keepers")
            {
                MainCity.Click("MainWindow/m_Town/Guild");
                MainCity.Click("SociatyJoin/m_BtnQuickJoin");
                Assert.True(MainCity.WaitFor("Sociaty", 500));
                MainCity.Click("Sociaty/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("MainWindow", 500));
            }
        }
    }
}
