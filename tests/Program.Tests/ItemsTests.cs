using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Heroes, bag, equipment, gems, artifacts and pets, from the main city.</summary>
    public class ItemsTests
    {
        const string HeroList = "HeroListWindow/";

        [Fact]
        public void HeroListShowsTheNewPlayersHero()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Btn3");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + HeroList + "Scroll/m_Grid/E_1/m_HeroName").Contains("Knight"), 300),
                MainCity.Do("show " + MainCity.CT + HeroList + "Scroll/m_Grid"));
            // its experience (Dictionary 240273) and, as the hero is owned, no filter note (240080)
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(1);
            Assert.Contains("m_ExpLabel text=\"" + hero.exp + "/", MainCity.Do("show " + MainCity.CT + HeroList + "Scroll/m_Grid/E_1"));
            Assert.Contains("m_FilterLabel text=\"\"", MainCity.Do("show " + MainCity.CT + HeroList + "Scroll/m_Grid/E_1"));
            MainCity.Click(HeroList + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void UsingCoinPouchesFromTheBagRaisesTheCoins()
        {
            MainCity.Enter();
            int before = (int)PlayerManager.GetInstance().nGold;
            // three pouches at start, more if the draw activity's test drew some
            int pouches = ElviTix.Manager.BagData.Instance.CountItem(5001);
            MainCity.Click("MainWindow/m_Btn2");
            MainCity.Click("BagWindow/Scroll/m_Grid/item[5001]");
            MainCity.Click("BagWindow/useItem");
            // all pouches (ItemBase 5001: coins, 100 a pouch, at most 10 a use) are used up
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BagWindow/Scroll/m_Grid/item[5001]").StartsWith("no object"), 300));
            MainCity.Click("BagWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            Assert.Equal(before + 100 * pouches, (int)PlayerManager.GetInstance().nGold);
        }

        const string Dialog = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_BtnGrid/";

        [Fact]
        public void AnExpPotionFromTheBagFillsTheHerosExperienceAndTheHeroLevelsUpForSoulJade()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Btn2");
            MainCity.Click("BagWindow/Scroll/m_Grid/item[5002]");
            MainCity.Click("BagWindow/useItem");
            // the hero list opens to take the potion (ItemBase 5002: hero experience, 100 a potion)
            MainCity.Click(HeroList + "Scroll/m_Grid/E_1");
            MainCity.Run(() => false, 100);
            // the list counts the potions left (Dictionary 240274)
            Assert.Contains("text=\"Potions left: ", MainCity.Do("show " + MainCity.CT + HeroList + "m_TxtExpCaptureNum"));
            MainCity.Click(HeroList + "DefaultCloseButton");
            MainCity.Click("BagWindow/DefaultCloseButton");
            MainCity.Click("MainWindow/m_Btn3");
            MainCity.Click(HeroList + "Scroll/m_Grid/E_1");
            Assert.True(MainCity.WaitFor("HeroDetailWindow", 300));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_HeroExpLabel").Contains("\"100/100\""), 100),
                MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_HeroExpLabel"));
            // the level-up asks for the soul jade of the hero's LevelUp row (1) and is confirmed
            int jade = ElviTix.Manager.BagData.Instance.CountItem(501);
            int levelled = (int)TaskDataProvider.Instance.GetValue("DS_4");
            Assert.Contains("\"Level up\"", MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_LevelUp"));
            MainCity.Click("HeroDetailWindow/m_LevelUp");
            Assert.True(MainCity.Run(() => UICamera.FindPath(Dialog + "btn1") != null, 300), MainCity.Do("windows"));
            MainCity.Run(() => false, 50);
            // the upgrade window's level-up mode shows none of its pages
            Assert.False(MainCity.IsOpen("UpGradeWindow/m_EquipRoot"), MainCity.Do("show " + MainCity.CT + "UpGradeWindow"));
            Assert.Equal("clicked " + Dialog + "btn1", MainCity.Do("click " + Dialog + "btn1"));
            Assert.True(MainCity.Run(() => HeroManager.GetInstance().GetUnlockedActor(1).level == 2, 300));
            Assert.Equal(jade - 1, ElviTix.Manager.BagData.Instance.CountItem(501));
            // The server counts the level in today's task data (DS_4): the daily task MissionBase 5 is done.
            Assert.Equal(levelled + 1, (int)TaskDataProvider.Instance.GetValue("DS_4"));
            Assert.True(MainCity.Run(() => TaskManager.Instance.FindTaskByID(5).State == TaskState.complish, 300), "task 5 " + TaskManager.Instance.FindTaskByID(5).State);
            // back in the hero's detail: level 2, and the attack the code computes for it
            MainCity.Click("UpGradeWindow/mBtnMainClose");
            Assert.True(MainCity.WaitFor("HeroDetailWindow/m_HeroLevel", 300));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_HeroLevel").Contains("\"Lv2\""), 100));
            Assert.Contains(Attack(HeroManager.GetInstance().GetUnlockedActor(1)), MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_AttributeLabel"));
            // the level's 100 experience was spent: level 2 counts from 0 of its 200
            Assert.Contains("\"0/200\"", MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_HeroExpLabel"));
            MainCity.Click("HeroDetailWindow/DefaultCloseButton");
            MainCity.Click(HeroList + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void TheOneKeyBreakUpInTheBagSellsTheSwordForCoinsAndLeavesThePieceBrokenUpAlone()
        {
            MainCity.Enter();
            int before = (int)PlayerManager.GetInstance().nGold;
            int steel = ElviTix.Manager.BagData.Instance.CountItem(6002);
            int stones = ElviTix.Manager.BagData.Instance.CountItem(514);
            MainCity.Click("MainWindow/m_Btn2");
            // a piece no hero wears, of the kind broken up together (ItemBase PROTOTYPE below 2)
            MainCity.Click("BagWindow/Scroll/m_Grid/equipment[6001]");
            // its break-up button and its type line read words (Dictionary 240021, 240037: a weapon)
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BagWindow/onekeyDecompose").Contains("\"Break up all\"")
                && MainCity.Do("show " + MainCity.CT + "BagWindow/m_EquipRoot/m_EquipType").Contains("\"Weapon\""), 100), MainCity.Do("show " + MainCity.CT + "BagWindow"));
            MainCity.Click("BagWindow/onekeyDecompose");
            // the break-up dialog (MsgConfig 28) with its own yes button
            string yes = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_PrefabRoot/DLG/m_BtnYes";
            Assert.True(MainCity.Run(() => UICamera.FindPath(yes) != null && UICamera.FindPath(yes).activeInHierarchy, 200));
            MainCity.Run(() => false, 50);
            // what it gives: the recast material of its corps (its job 1: a recast stone)
            Assert.Contains("m_TxtConent text=\"Break up Iron sword for Recast Stone?\"", MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_PrefabRoot/DLG"));
            Assert.Equal("clicked " + yes, MainCity.Do("click " + yes));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BagWindow/Scroll/m_Grid/equipment[6001]").StartsWith("no object"), 3000));
            // a piece never enhanced brings its sell price (ItemBase) in coins
            Assert.Equal(before + 1, (int)PlayerManager.GetInstance().nGold);
            Assert.Equal(stones + 1, ElviTix.Manager.BagData.Instance.CountItem(514));
            // the steel sword (PROTOTYPE 2) is left to be broken up alone
            Assert.Equal(steel, ElviTix.Manager.BagData.Instance.CountItem(6002));
            // its first socket, empty, tells where its gems are found (ConstDefinition 136: the item store), and that opens
            MainCity.Click("BagWindow/Scroll/m_Grid/equipment[6002]");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BagWindow/m_EquipRoot/m_EquipLevel").Contains("\"Level 1\""), 100), MainCity.Do("show " + MainCity.CT + "BagWindow/m_EquipRoot/m_EquipLevel"));
            // its physical attack at level 1 (AffixModel 6002: 5 a level)
            Assert.Contains("\"5\"", MainCity.Do("show " + MainCity.CT + "BagWindow/m_EquipRoot/m_EquipAtt1Value"));
            MainCity.Click("BagWindow/m_EquipRoot/Gem1");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ItemPathWindow/pathGrid").Contains("\"Item store\""), 300), MainCity.Do("windows"));
            Assert.Contains("\"Gem\"", MainCity.Do("show " + MainCity.CT + "ItemPathWindow/nameLabel"));
            MainCity.Click("ItemPathWindow/pathGrid/p0");
            Assert.True(MainCity.WaitFor("PropShopWindow/m_Grids/36", 300), MainCity.Do("windows"));
            MainCity.Click("PropShopWindow/m_BtnClose");
            MainCity.Click("ItemPathWindow/DefaultCloseButton");
            MainCity.Click("BagWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            // the dialog is gone when its run ends
            Assert.True(MainCity.Run(() => UICamera.FindPath(yes) == null || !UICamera.FindPath(yes).activeInHierarchy, 300));
        }

        [Fact]
        public void TheBagsTabsFilterItsList()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Btn2");
            System.Func<string> grid = () => MainCity.Do("show " + MainCity.CT + "BagWindow/Scroll/m_Grid");
            Assert.True(MainCity.Run(() => grid().Contains("hero_fragment[100001]"), 300), grid());
            // the equipment tab lists the pieces alone; the first tab, everything again
            MainCity.Click("BagWindow/m_TabPages/Tab1/Toggle");
            Assert.True(MainCity.Run(() => !grid().Contains("hero_fragment[100001]") && grid().Contains("equipment[6002]"), 300), grid());
            Assert.Contains("checked=no", MainCity.Do("show " + MainCity.CT + "BagWindow/m_TabPages/Tab0/Toggle"));
            MainCity.Click("BagWindow/m_TabPages/Tab0/Toggle");
            Assert.True(MainCity.Run(() => grid().Contains("hero_fragment[100001]"), 300), grid());
            MainCity.Click("BagWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void AHeroNotOwnedOpensItsProfileFromTheHeroList()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            GameServer.Reward stones = new GameServer.Reward(account);
            stones.Item(100002, -account.Count(100002));
            TaskManager.PutReward(stones.Message, false, null, "test");
            MainCity.Click("MainWindow/m_Btn3");
            // with none of its stones (a new player holds enough to compose it) it offers its profile
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + HeroList + "Scroll/m_Grid/M_2").Contains("\"Profile\""), 300), MainCity.Do("show " + MainCity.CT + HeroList + "Scroll/m_Grid/M_2"));
            MainCity.Click(HeroList + "Scroll/m_Grid/M_2");
            Assert.True(MainCity.WaitFor("HeroProfileWindow", 300), MainCity.Do("windows"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "HeroProfileWindow/_name").Contains("\"Knight\""), 100), MainCity.Do("show " + MainCity.CT + "HeroProfileWindow"));
            Assert.Contains("\"Gained from its soul stones\"", MainCity.Do("show " + MainCity.CT + "HeroProfileWindow/_chengjiuLabel"));
            // its model is set up once in the window
            MainCity.Run(() => false, 20);
            Assert.Equal(1, UICamera.FindPath(MainCity.CT + "HeroProfileWindow/_modelPanel").transform.childCount);
            MainCity.Click("HeroProfileWindow/DefaultCloseButton");
            MainCity.Click(HeroList + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void ASkillOfTheHerosTreeIsRaisedALevelForASkillPointOnBothSides()
        {
            MainCity.Enter();
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(1);
            MainCity.Click("MainWindow/m_Btn3");
            MainCity.Click(HeroList + "Scroll/m_Grid/E_1");
            // slot 1 (HeroSkills 101: three levels) is not learned yet; a new hero holds a point
            string skill = "HeroDetailWindow/m_HeroSkillTreeV2/Skill1";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + skill).Contains("0/3"), 300), MainCity.Do("show " + MainCity.CT + skill));
            int points = hero.SkillPoints;
            Assert.True(points >= 1);
            MainCity.Click(skill);
            MainCity.Click("SkillDescriptWindow/m_lvUpBtn");
            Assert.True(MainCity.Run(() => hero.GetTalentLv(1) == 1, 300), MainCity.Do("windows"));
            Assert.Equal(points - 1, hero.SkillPoints);
            GameServer.Hero kept = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName).Heroes[1];
            Assert.Equal(1, kept.Skills[1]);
            Assert.Equal(points - 1, kept.SkillPoints);
            // the window shows the learned level and the next; closed, the tree shows it too
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "SkillDescriptWindow").Contains("Iron Skin Lv2"), 100), MainCity.Do("show " + MainCity.CT + "SkillDescriptWindow"));
            Assert.Contains("nlvDesc text=\"Next level: a tougher Iron Skin\"", MainCity.Do("show " + MainCity.CT + "SkillDescriptWindow/view/nlvDesc"));
            MainCity.Click("SkillDescriptWindow/DefaultCloseButton");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + skill).Contains("1/3"), 300), MainCity.Do("windows") + MainCity.Do("show " + MainCity.CT + skill));
            MainCity.Click("HeroDetailWindow/DefaultCloseButton");
            MainCity.Click(HeroList + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void TheHerosSpentSkillPointsComeBackForTheResetsPrice()
        {
            MainCity.Enter();
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 10);
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(1);
            GameServer.Hero kept = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName).Heroes[1];
            long coins = PlayerManager.GetInstance().PlayerGold;
            int points = hero.SkillPoints, spent = System.Linq.Enumerable.Sum(kept.Skills) - kept.Skills[12];
            Assert.True(spent > 0);
            MainCity.Click("MainWindow/m_Btn3");
            MainCity.Click(HeroList + "Scroll/m_Grid/E_1");
            // the reset asks (MsgConfig 37) and, confirmed, costs ConstDefinition 1's 10 coins
            MainCity.Click("HeroDetailWindow/m_HeroSkillTreeV2/m_ResetSkillPoint");
            Assert.True(MainCity.Run(() => UICamera.FindPath(Dialog + "btn1") != null, 300), MainCity.Do("windows"));
            Assert.Contains("for 10 coins", MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay"));
            Assert.Equal("clicked " + Dialog + "btn1", MainCity.Do("click " + Dialog + "btn1"));
            // each slot's levels come back as points, the skills at level 0 on both sides
            Assert.True(MainCity.Run(() => hero.SkillPoints == points + spent, 300), "points " + hero.SkillPoints);
            Assert.Equal(coins - 10, (long)PlayerManager.GetInstance().PlayerGold);
            Assert.Equal(0, hero.GetTalentLv(0));
            Assert.Equal(0, System.Linq.Enumerable.Sum(kept.Skills) - kept.Skills[12]);
            Assert.Equal(points + spent, kept.SkillPoints);
            // the points fly back to the tree's count, and the reset's button goes
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_HeroSkillTreeV2/m_SkillPoint").Contains("\"" + (points + spent) + "\""), 300),
                MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_HeroSkillTreeV2/m_SkillPoint"));
            Assert.False(MainCity.IsOpen("HeroDetailWindow/m_HeroSkillTreeV2/m_ResetSkillPoint"));
            // the hero learns its auto skill (slot 0) again for a point, as a new hero knows it
            MainCity.Click("HeroDetailWindow/m_HeroSkillTreeV2/Skill0");
            MainCity.Click("SkillDescriptWindow/m_lvUpBtn");
            Assert.True(MainCity.Run(() => hero.GetTalentLv(0) == 1, 300), MainCity.Do("windows"));
            MainCity.Click("SkillDescriptWindow/DefaultCloseButton");
            MainCity.Click("HeroDetailWindow/DefaultCloseButton");
            MainCity.Click(HeroList + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void TheHerosCittaIsRaisedALevelForAScrollAndCoinsOnBothSides()
        {
            MainCity.Enter();
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 110);
            GameServer.Hero kept = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName).Heroes[1];
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(1);
            int scrolls = ElviTix.Manager.BagData.Instance.CountItem(503);
            int coins = (int)PlayerManager.GetInstance().nGold;
            MainCity.Click("MainWindow/m_Btn3");
            MainCity.Click(HeroList + "Scroll/m_Grid/E_1");
            MainCity.Click("HeroDetailWindow/m_CittaBtn");
            // a new hero knows its citta's first grade at level 1; a level takes a scroll and 10 coins (CittaBase 11)
            string window = "CittaUpGradeWindow/";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + window + "LvTxtLabel").Contains("\"LV1\""), 300), MainCity.Do("show " + MainCity.CT + window));
            Assert.Contains("/1\"", MainCity.Do("show " + MainCity.CT + window + "rightPage/Costs"));
            Assert.Contains("Name text=\"Physical defence\"", MainCity.Do("show " + MainCity.CT + window + "Atts/Att1"));
            // its scrolls gone, the page refreshes short of one: the one bought below enables the level button again
            GameServer.Reward gone = new GameServer.Reward(MainCity.Server.Accounts.ByNickName(MainCity.PlayerName));
            gone.Item(503, -scrolls);
            TaskManager.PutReward(gone.Message, false, null, "test");
            Assert.True(MainCity.Run(() => ElviTix.Manager.BagData.Instance.CountItem(503) == 0, 300));
            scrolls = 0;
            // the scroll tells where it is found (ItemBase PATH: LeadPath 2, the item store), which sells one for 100 coins (ShopGoods 32)
            MainCity.Click(window + "rightPage/Costs/Stuff(Clone)");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ItemPathWindow/pathGrid").Contains("\"Item store\""), 300), MainCity.Do("windows"));
            MainCity.Click("ItemPathWindow/pathGrid/p0");
            MainCity.Click("PropShopWindow/m_Grids/32");
            MainCity.Click("PropShopWindow/popTF/MainShop/Popup/btnYes");
            Assert.True(MainCity.Run(() => ElviTix.Manager.BagData.Instance.CountItem(503) == scrolls + 1, 300), MainCity.Do("windows"));
            Assert.Equal(coins - 100, (int)PlayerManager.GetInstance().nGold);
            MainCity.Click("PropShopWindow/m_BtnClose");
            MainCity.Click("ItemPathWindow/DefaultCloseButton");
            scrolls++;
            coins -= 100;
            MainCity.Click(window + "rightPage/upLevelOnceBtn");
            Assert.True(MainCity.Run(() => kept.CittaLevel == 2 && (int)hero.m_HeroCitta == 2, 300), MainCity.Do("windows"));
            Assert.Equal(scrolls - 1, ElviTix.Manager.BagData.Instance.CountItem(503));
            Assert.Equal(coins - 10, (int)PlayerManager.GetInstance().nGold);
            // once the price has flown in, the window shows the level and the defence it gives (10 a level above the first)
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + window + "LvTxtLabel").Contains("\"LV2\""), 600), MainCity.Do("show " + MainCity.CT + window));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + window + "Atts/Att1/Count").Contains("\"10\""), 600), MainCity.Do("show " + MainCity.CT + window));
            MainCity.Click(window + "DefaultCloseButton");
            MainCity.Click("HeroDetailWindow/DefaultCloseButton");
            MainCity.Click(HeroList + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            // the other tests play a new hero: its citta at level 1
            lock (MainCity.Server.Accounts)
            {
                kept.CittaLevel = 1;
                HeroManager.GetInstance().UpdateUnlockedHero(GameServer.Server.HeroMessage(kept));
            }
        }

        [Fact]
        public void HeroDetailShowsTheHerosLevelAndName()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Btn3");
            MainCity.Click(HeroList + "Scroll/m_Grid/E_1");
            Assert.True(MainCity.WaitFor("HeroDetailWindow", 300), MainCity.Do("windows"));
            MainCity.Run(() => false, 50);
            Assert.Contains("\"Lv" + HeroManager.GetInstance().GetUnlockedActor(1).level + "\"", MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_HeroLevel"));
            Assert.Contains("\"Knight\"", MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_HeroName"));
            // the advance button, the bond's name (hero 1's Fetters row 1: Dictionary 242601), the growth, the final skill and the auto skill in words (Dictionary 240039, 240562, SkillBase 201, 101)
            Assert.Contains("\"Advance\"", MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_AdvanceBtn"));
            Assert.Contains("\"Sworn knights: two Knights", MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_TxtFetters"));
            Assert.Contains("text=\"Growth 1.5 / 1.1 / 1.3 / 1\"", MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_HeroAbility"));
            Assert.Contains("\"Power Strike\"", MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_Skill_Final"));
            Assert.Matches("m_SubTitle text=\"A heavy", MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_Skill_Final"));
            Assert.Matches("m_Label text=\"Hit\"\\s+m_SubTitle text=\"The hero", MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_Skill_Trans"));
            // the final skill's info: its description, its level with no top level (no HeroSkills row) and its cost as energy spent (Dictionary 240304, 240099, 240100)
            MainCity.Click("HeroDetailWindow/m_Skill_Final");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "SkillDescriptWindow/view").Contains("descript0 text=\"A heavy blow"), 300), MainCity.Do("windows"));
            Assert.Matches("flvDesc text=\"Learned 1\"[\\s\\S]*skillCD text=\"Costs 100 energy\"", MainCity.Do("show " + MainCity.CT + "SkillDescriptWindow/view"));
            // and as energy icons, a count above 0 (SkillBase 201's column 35)
            Assert.Contains("skillEnergyCost text=\"Energy 4\"", MainCity.Do("show " + MainCity.CT + "SkillDescriptWindow/view"));
            MainCity.Click("SkillDescriptWindow/DefaultCloseButton");
            MainCity.Click("HeroDetailWindow/DefaultCloseButton");
            MainCity.Click(HeroList + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }
    

        [Fact]
        public void ALineupPickedForACopyIsSavedAndReadBackAfterLoggingInAgain()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/Campaign");
            string copy1 = "FightFBWindow/scrollPage/itemMount/Chapter1(Clone)/normal/1/FBItem(Clone)/bossPass/bossOpenIcon";
            Assert.True(MainCity.WaitFor(copy1, 600), MainCity.Do("windows"));
            MainCity.Click(copy1);
            MainCity.Click("FightFBViewWindow/fightBtn");
            string slot = "ChooseHeroWindow/Scroll/m_Grid/A1#Tank/";
            // hero 1 is picked (unless a lineup saved before holds it already)
            Assert.True(MainCity.WaitFor(slot.TrimEnd('/'), 300), MainCity.Do("show " + MainCity.CT + "ChooseHeroWindow/Scroll/m_Grid"));
            MainCity.Run(() => false, 100);
            if (MainCity.IsOpen(slot + "Toggle_False")) MainCity.Click(slot + "Toggle_False");
            Assert.True(MainCity.WaitFor(slot + "Toggle_True", 100));
            Assert.Contains("\"1/1\"", MainCity.Do("show " + MainCity.CT + "ChooseHeroWindow/m_TankStat"));
            // the fight button saves the lineup ("heroes|pet") with the server, then enters the battle
            MainCity.Click("ChooseHeroWindow/m_FightButton");
            Assert.True(MainCity.WaitFor("BattleWindow", 600), MainCity.Do("windows"));
            SceneManager.GetInstance().loadScene("Main", null, true);
            Assert.True(MainCity.WaitFor("MainWindow", 1500));
            // an empty team saved as GetLineup writes it ("|0") is read back too, and the login goes on
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            lock (MainCity.Server.Accounts) me.Lineups[(int)com.elvitix.mo.message.LineupType.LINEUP_GODSWARS_DEFEND] = "|0";
            // logged in again, the player's attributes bring the saved lineup back
            MainCity.LogInAgain();
            Assert.True(MainCity.Run(() => HeroManager.GetInstance().m_FightHeroId.Count == 1, 100));
            Assert.Equal(1, HeroManager.GetInstance().m_FightHeroId[0]);
        }

        [Fact]
        public void TwoBondedHeroesAreLinkedInTheLineupAndTheFightRaisesThePartner()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            // hero 2 joins: heroes 1 and 2 are sworn knights (HeroBase FETTERS 1, 2; Fetters rows 1, 2)
            account.Heroes[2] = new GameServer.Hero { Id = 2, Star = 1 };
            MainToolkit.GetInstance().Request(PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetHeroInfo), com.elvitix.mo.message.MessageID.SCGetHeroInfoRet);
            Assert.True(MainCity.Run(() => HeroManager.GetInstance().GetUnlockedActor(2) != null, 300), "hero 2 did not join");
            // picked together for copy 1, each model lights its bond marker and shows the bond's words
            System.Collections.Generic.Dictionary<int, string> lineups = new System.Collections.Generic.Dictionary<int, string>(account.Lineups);
            MainCity.Click("MainWindow/m_Town/Campaign");
            string copy1 = "FightFBWindow/scrollPage/itemMount/Chapter1(Clone)/normal/1/FBItem(Clone)/bossPass/bossOpenIcon";
            Assert.True(MainCity.WaitFor(copy1, 600), MainCity.Do("windows"));
            MainCity.Click(copy1);
            MainCity.Click("FightFBViewWindow/fightBtn");
            Assert.True(MainCity.WaitFor("ChooseHeroWindow/Scroll/m_Grid", 300), MainCity.Do("windows"));
            MainCity.Run(() => false, 100);
            foreach (string slot in new[] { "A1#Tank", "A2#NearWarrior" })
            {
                string path = "ChooseHeroWindow/Scroll/m_Grid/" + slot + "/";
                if (MainCity.IsOpen(path + "Toggle_False")) MainCity.Click(path + "Toggle_False");
            }
            string model = "ChooseHeroWindow/m_ModelRoot/chose_";
            Assert.True(MainCity.Run(() => MainCity.IsOpen(model + "1/Fetter0") && MainCity.IsOpen(model + "2/Fetter0"), 300), MainCity.Do("show " + MainCity.CT + "ChooseHeroWindow/m_ModelRoot"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + model + "2/m_TxtFetter").Contains("\"Sworn knights: attack +10%\""), 300), MainCity.Do("show " + MainCity.CT + model + "2"));
            // in the fight hero 2's attack rises by its bond's 10% of its base (TableBuff 501, the partner's;
            // the fight's start lays the battle buffs at its spawn and again as it begins)
            ActorData knight = HeroManager.GetInstance().GetUnlockedActor(2);
            float before = (float)knight.m_FightAttribute[0].m_AttackAdd;
            float baseAttack = (float)knight.m_FightAttribute[1].m_AttackAdd + (float)knight.m_FightAttribute[2].m_AttackAdd;
            MainCity.Click("ChooseHeroWindow/m_FightButton");
            Assert.True(MainCity.WaitFor("BattleWindow", 600), MainCity.Do("windows"));
            MainCity.Story();
            Assert.True(HeroManager.GetInstance().m_HeroList.Find(h => h.m_ActorData.HeroId == 2).buffPool.HasBuff(0), "no bond buff");
            Assert.True((float)knight.m_FightAttribute[0].m_AttackAdd >= before + baseAttack * 0.1f - 0.001f, "attack " + (float)knight.m_FightAttribute[0].m_AttackAdd);
            SceneManager.GetInstance().loadScene("Main", null, true);
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
            // in the arena's lineup too a row's words show over the partner its buff raises: with hero 2's row
            // wordless for a while (a bond one way), hero 1's words over hero 2 alone
            ElviTix.TableUtility.Fetters second = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Fetters>(2);
            second.init("2\t\t0\t\t502\t0\t242601".Split('\t'));
            MainCity.Click("MainWindow/m_Town/Arena");
            MainCity.Click("ArenaWindow/m_BtnChangeUsa");
            MainCity.Click("ArenaUsualHeroWindow/Scroll/m_Grid/A2#NearWarrior/Toggle_False");
            string arena = "ArenaUsualHeroWindow/m_ModelRoot/chose_";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + arena + "2/fetterDescLabel").Contains("\"Sworn knights: attack +10%\""), 300), MainCity.Do("show " + MainCity.CT + "ArenaUsualHeroWindow/m_ModelRoot"));
            Assert.False(MainCity.IsOpen(arena + "1/fetterDescLabel"), MainCity.Do("show " + MainCity.CT + arena + "1"));
            second.init("2\t\t0\t\t502\t242602\t242601".Split('\t'));
            MainCity.Click("ArenaUsualHeroWindow/DefaultCloseButton");
            MainCity.Click("ArenaWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
            // the other tests play a new player: hero 1 alone, copy 1 not won
            account.Heroes.Remove(2);
            HeroManager.GetInstance().m_ArenaSelectList.Remove(2);
            HeroManager.GetInstance().m_Heros.Remove(2);
            HeroManager.GetInstance().m_FightHeroId.Remove(2);
            account.Lineups = lineups;
            account.Copies.Remove(1);
            DataManager.Instance.fbDataSelf.setFbState(GameServer.Server.CopyStates(account));
        }

        /// <summary>The hero's physical attack (attribute 110003) as ActorData computes it from the rows:
        /// HeroBase MAINATK 100 + level x HeroGrow ATKGROW 10 x GENALICOE 1 x the quality's scale
        /// (HeroQuality ATKPROPPEN: 1 at quality 1, 1.5 at quality 2).</summary>
        internal static string Attack(ActorData hero)
        {
            return "Physical attack:[-] [31281b]" + (100 + hero.level * 10 * (hero.quality == 2 ? 1.5f : 1f)) + "[-]";
        }

        [Fact]
        public void TheHeroAdvancesForItsSoulStonesAndItsAttackRisesWithTheNextQuality()
        {
            MainCity.Enter();
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(1);
            MainCity.Click("MainWindow/m_Btn3");
            MainCity.Click(HeroList + "Scroll/m_Grid/E_1");
            MainCity.Click("HeroDetailWindow/m_AdvanceBtn");
            // the advance page asks what Compose 1 asks at quality 1: 10 soul stones (the player has 10) and 100 coins
            string page = "UpGradeWindow/m_HeroUpGradeRoot/mUpgradeCompose/";
            Assert.True(MainCity.WaitFor(page + "m_UpGradeBtn_True", 300), MainCity.Do("show " + MainCity.CT + page));
            Assert.Contains("10/10", MainCity.Do("show " + MainCity.CT + page + "Uses/Use1"));
            // in words (Dictionary 110042, 120045, 240589), no gain in attack speed (HeroBase SPEED: the hero's 1)
            Assert.Contains("m_TxtTitle text=\"Advance\"", MainCity.Do("show " + MainCity.CT + "UpGradeWindow/m_TxtTitle"));
            Assert.Contains("m_TxtDescription text=\"Advancing ", MainCity.Do("show " + MainCity.CT + "UpGradeWindow/m_TxtDescription"));
            Assert.Contains("text=\"[57f0a6]Advances up to quality ", MainCity.Do("show " + MainCity.CT + page + "m_TxtHeroUpGrade"));
            // a material tells where it is found (ItemBase PATH: LeadPath 1, the campaign)
            MainCity.Click(page + "Uses/Use1/m_SharedRoot(Clone)");
            Assert.True(MainCity.WaitFor("ItemPathWindow", 300), MainCity.Do("windows"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ItemPathWindow").Contains("\"Campaign\""), 100), MainCity.Do("show " + MainCity.CT + "ItemPathWindow"));
            MainCity.Click("ItemPathWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor(page + "m_UpGradeBtn_True", 300), MainCity.Do("windows"));
            // the soul button offers the hero's stones for hero souls (HeroSoul 1, MsgConfig 216): ten souls held give ten stones
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            GameServer.Reward souls = new GameServer.Reward(account);
            souls.Item(864, 10 - account.Count(864));
            TaskManager.PutReward(souls.Message, false, null, "test");
            MainCity.Click(page + "m_HeroSoulBtn");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_LabelTextContent").Contains("\"Use 10 hero souls for 10 soul stones of Knight?\""), 300), MainCity.Do("windows"));
            MainCity.Run(() => false, 50);
            Assert.Equal("clicked " + Dialog + "btn1", MainCity.Do("click " + Dialog + "btn1"));
            Assert.True(MainCity.Run(() => ElviTix.Manager.BagData.Instance.CountItem(100001) == 20 && ElviTix.Manager.BagData.Instance.CountItem(864) == 0, 300), MainCity.Do("show " + MainCity.CT + page));
            Assert.Equal(20, account.Count(100001));
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 100);
            int coins = (int)PlayerManager.GetInstance().nGold;
            MainCity.Click(page + "m_UpGradeBtn_True");
            Assert.True(MainCity.Run(() => hero.quality == 2, 300));
            Assert.Equal(10, ElviTix.Manager.BagData.Instance.CountItem(100001));
            Assert.Equal(coins - 100, (int)PlayerManager.GetInstance().nGold);
            // when its effects are over the page goes back to the hero's detail by itself
            Assert.True(MainCity.Run(() => MainCity.IsOpen("HeroDetailWindow/m_AttributeLabel") && !MainCity.IsOpen("UpGradeWindow"), 3000), MainCity.Do("windows"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_AttributeLabel").Contains(Attack(hero)), 100),
                MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_AttributeLabel"));
            MainCity.Click("HeroDetailWindow/DefaultCloseButton");
            MainCity.Click(HeroList + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }
    

        [Fact]
        public void AnAwardOfCopy1TappedShowsItsInfoWindowAndATapClosesIt()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/Campaign");
            MainCity.Click("FightFBWindow/scrollPage/itemMount/Chapter1(Clone)/normal/1/FBItem(Clone)/bossPass/bossOpenIcon");
            // the copy's first award, iron ore (ItemBase 502): its name and description (Dictionary 100502)
            MainCity.Click("FightFBViewWindow/awards/0/item");
            Assert.True(MainCity.WaitFor("ItemInfoWindow", 300), MainCity.Do("windows"));
            string shown = MainCity.Do("show " + MainCity.CT + "ItemInfoWindow");
            Assert.Contains("equipName text=\"Iron Ore\"", shown);
            Assert.Contains("tip text=\"Ore for forging", shown);
            MainCity.Click("ItemInfoWindow");
            Assert.True(MainCity.Run(() => UICamera.FindPath(MainCity.CT + "ItemInfoWindow") == null, 100), MainCity.Do("windows"));
            MainCity.Click("FightFBViewWindow/DefaultCloseButton");
            MainCity.Click("FightFBWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void AnEquipmentsChatLinkTappedShowsItsInfoWindowWithItsTwoAttributes()
        {
            MainCity.Enter();
            GameServer.Account other = MainCity.Server.Accounts.Others()[0];
            GameServer.Equip helm = System.Linq.Enumerable.First(other.Equips.Values, e => e.EquipId == 6003);
            MainCity.Click("ChatMiniWindow");
            Assert.True(MainCity.WaitFor("ChatWindow", 500));
            // another player's line linking his helm, raised to level 2, as the chat's add menu sends it
            int level = helm.Level;
            lock (MainCity.Server.Accounts)
            {
                helm.Level = 2;
                Assert.True(MainCity.Server.Say(other, (int)ChatData.ChatType.World, 0, "§" + (int)ChatData.ElementType.Equip + helm.Uid + ":[Leather helm]"));
            }
            UILabel link = null;
            Assert.True(MainCity.Run(() => (link = System.Linq.Enumerable.LastOrDefault(UICamera.FindPath(MainCity.CT + "ChatWindow/mChat").GetComponentsInChildren<UILabel>(), l => l.name == "Equip" && l.text == "[Leather helm]")) != null, 300), MainCity.Do("show " + MainCity.CT + "ChatWindow/mChat"));
            link.name = "HelmLink";
            string path = link.name;
            for (Transform t = link.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            Assert.Equal("clicked " + path, MainCity.Do("click " + path));
            // its window (the server's answer, SCGetEquipInfoRet): the helm's two attributes (AffixModel 6003:
            // physical and magic defence, 5 a level)
            string shown = null;
            Assert.True(MainCity.Run(() => (shown = MainCity.Do("show " + MainCity.CT + "ItemInfoWindow")).Contains("equipName text=\"Leather helm"), 300), shown);
            Assert.Contains("equipSingleAttName text=\"Physical defence\"", shown);
            Assert.Contains("equipAttName1 text=\"Magic defence\"", shown);
            Assert.True(shown.Contains("equipAttValue1 text=\"[fff800]10[-]\""), shown);
            lock (MainCity.Server.Accounts) helm.Level = level;
            MainCity.Click("ItemInfoWindow");
            Assert.True(MainCity.Run(() => UICamera.FindPath(MainCity.CT + "ItemInfoWindow") == null, 100), MainCity.Do("windows"));
            MainCity.Click("ChatWindow/m_BtnClose");
            Assert.True(MainCity.WaitFor("MainWindow", 500), MainCity.Do("windows"));
        }

        [Fact]
        public void TheDrawsDiamondPoolListsItsHeroAndItemAndARowShowsItsInfo()
        {
            MainCity.Enter();
            const string pool = "DrawWindow/m_ShowDiamPoolPanel/";
            MainCity.Click("MainWindow/m_Town/Draw");
            MainCity.Click("DrawWindow/m_BtnShowDiamPool");
            // ConstDefinition 999 and 1000: hero 1 and item 1, heroes first
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + pool + "Scroll/gridGrop/HeroItem0/m_ItemName").Contains("\"Knight\"")
                && MainCity.Do("show " + MainCity.CT + pool + "Scroll/gridGrop/ItemItem0/m_ItemName").Contains("\"Trinket\""), 100), MainCity.Do("show " + MainCity.CT + pool));
            MainCity.Click(pool + "Scroll/gridGrop/ItemItem0");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "RewardInfoWindow/m_name").Contains("\"Trinket\"")
                && MainCity.Do("show " + MainCity.CT + "RewardInfoWindow/m_Critdes").Contains("\"A small keepsake\""), 300), MainCity.Do("windows"));
            MainCity.Click("RewardInfoWindow/DefaultCloseButton");
            MainCity.Click(pool + "NewCloseButton");
            Assert.True(MainCity.Run(() => !MainCity.IsOpen(pool), 30));
            MainCity.Click("DrawWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        /// <summary>The server's draw picks the first hero of its pool.</summary>
        class FirstPick : System.Random
        {
            public override int Next(int maxValue) { return 1; }
        }

        [Fact]
        public void ADrawnHeroIsShownAndTheDrawGoesOnToItsCard()
        {
            MainCity.Enter();
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            // a scratch pool on the server: hero 2, not the player's (one the hero list offers, ConstDefinition 176)
            System.Collections.Generic.Dictionary<int, ElviTix.TableUtility.TableBase> consts = GameServer.Tables.All<ElviTix.TableUtility.ConstDefinition>();
            ElviTix.TableUtility.TableBase heroes = consts[999];
            ElviTix.TableUtility.ConstDefinition scratch = new ElviTix.TableUtility.ConstDefinition();
            scratch.init(new[] { "999", "0", "0", "2" });
            consts[999] = scratch;
            System.Random random = MainCity.Server.Random;
            MainCity.Server.Random = new FirstPick();
            // a show view whose rarity sprite is not assigned still shows the hero and its back button ends it
            SpecialDrawCard show = ((GameObject)Resources.Load("UI/UI_DrawShow")).GetComponent<SpecialDrawCard>();
            UISprite rarity = show.m_SprHeroRarity;
            show.m_SprHeroRarity = null;
            try
            {
                MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 10);
                MainCity.Click("MainWindow/m_Town/Draw");
                MainCity.Click("DrawWindow/m_BtnOneDiam");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "DrawWindow/RewardShow/m_ItemName").Contains("\"Knight\""), 1500), MainCity.Do("show " + MainCity.CT + "DrawWindow"));
                Assert.NotNull(HeroManager.GetInstance().GetUnlockedActor(2));
                MainCity.Click("DrawWindow/RewardShow/m_BtnBack");
                Assert.True(MainCity.Run(() => !MainCity.IsOpen("DrawWindow/RewardShow") && MainCity.IsOpen("DrawWindow/m_DrawItemInfo"), 600), MainCity.Do("show " + MainCity.CT + "DrawWindow"));
                MainCity.Click("DrawWindow/m_BtnGoOn");
                Assert.True(MainCity.Run(() => !MainCity.IsOpen("DrawWindow/m_DrawItemInfo"), 300));
                MainCity.Click("DrawWindow/DefaultCloseButton");
                // the hero list shows the drawn hero by its star's colour, and its detail opens from there
                MainCity.Click("MainWindow/m_Btn3");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + HeroList + "Scroll/m_Grid/E_2/m_HeroName").Contains("\"[ffffff]Knight[-]\""), 300), MainCity.Do("show " + MainCity.CT + HeroList + "Scroll/m_Grid"));
                MainCity.Click(HeroList + "Scroll/m_Grid/E_2");
                Assert.True(MainCity.WaitFor("HeroDetailWindow", 300), MainCity.Do("windows"));
                MainCity.Click("HeroDetailWindow/DefaultCloseButton");
                MainCity.Click(HeroList + "DefaultCloseButton");
                Assert.True(MainCity.WaitFor("MainWindow", 300));
            }
            finally
            {
                show.m_SprHeroRarity = rarity;
                consts[999] = heroes;
                MainCity.Server.Random = random;
                // The other tests play a new player: hero 1 alone.
                account.Heroes.Remove(2);
                HeroManager.GetInstance().m_Heros.Remove(2);
            }
        }

        [Fact]
        public void AtStarSixTheHerosTransformSkillIsUnlockedInItsDetailAndLockedAgain()
        {
            MainCity.Enter();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            GameServer.Hero held = me.Heroes[1];
            int star = held.Star;
            // the hero stands at star 6 (VersionHero 1's transform star), on the server and, as a
            // reply would tell it, in the client
            lock (MainCity.Server.Accounts)
            {
                held.Star = 6;
                HeroManager.GetInstance().UpdateUnlockedHero(GameServer.Server.HeroMessage(held));
            }
            System.Func<bool> unlocked = () => HeroToolkit.IsHeroTransformUnlocked(HeroManager.GetInstance().GetUnlockedActor(1));
            MainCity.Click("MainWindow/m_Btn3");
            MainCity.Click(HeroList + "Scroll/m_Grid/E_1");
            // its transform skill (HeroSkills 102) is unlocked by a tap and kept on the server
            MainCity.Click("HeroDetailWindow/m_Skill_Trans");
            Assert.True(MainCity.Run(() => unlocked() && held.Skills[2] == 1, 300), MainCity.Do("windows"));
            Assert.True(MainCity.Run(() => MainCity.IsOpen("HeroDetailWindow/m_LockChange") && !MainCity.IsOpen("HeroDetailWindow/m_Translock"), 100));
            // locked again once the player confirms (MsgConfig 9103)
            MainCity.Click("HeroDetailWindow/m_LockChange");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer").Contains("Lock the transform skill again?"), 100));
            MainCity.Do("click " + Dialog + "btn1");
            Assert.True(MainCity.Run(() => !unlocked() && held.Skills[2] == 0, 300), MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer"));
            lock (MainCity.Server.Accounts)
            {
                held.Star = star;
                HeroManager.GetInstance().UpdateUnlockedHero(GameServer.Server.HeroMessage(held));
            }
            MainCity.Click("HeroDetailWindow/DefaultCloseButton");
            MainCity.Click(HeroList + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }
}
}
