using System;
using ElviTix.Manager;
using Xunit;

namespace Program.Tests
{
    /// <summary>Equipment, gems and artifacts, from the main city.</summary>
    public class ItemsEquipTests
    {
        const string Detail = "HeroDetailWindow/";
        const string Forge = "UpGradeWindow/m_EquipRoot/mLvUp/";

        [Fact]
        public void TheSteelSwordFromTheBagIsWornByTheHero()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Btn3");
            MainCity.Click("HeroListWindow/Scroll/m_Grid/E_1");
            // the first slot opens the bag on the pieces the hero may wear there
            MainCity.Click(Detail + "Equip1");
            MainCity.Click("BagWindow/Scroll/m_Grid/equipment[6002]");
            // its force: its physical and magic attack, 5 each, priced by AffixProperty 110003 and 110004
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BagWindow/m_EquipRoot/m_EquipCapacityLabel").Contains("text=\"10\""), 100), MainCity.Do("show " + MainCity.CT + "BagWindow/m_EquipRoot/m_EquipCapacityLabel"));
            MainCity.Click("BagWindow/equip");
            // the server's answer takes the bag back to the hero, who wears it
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + Detail + "Equip1/LvNum").Contains("Lv1") && !MainCity.IsOpen("BagWindow"), 500), MainCity.Do("windows"));
            Assert.Equal(6002, HeroManager.GetInstance().GetUnlockedActor(1).equips[0].itemID);
            MainCity.Click(Detail + "DefaultCloseButton");
            MainCity.Click("HeroListWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void ThreePiecesOfQualityTwoWornGiveTheHeroTheFirstResonanceStepShownInItsDetailAndTheForge()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Btn3");
            MainCity.Click("HeroListWindow/Scroll/m_Grid/E_1");
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(1);
            string before = string.Join(",", MainToolkit.EquipmentsStr(hero.copyEquips));
            // the steel sword (unless worn already) and the helm, then the leather armour: three
            // pieces of quality 2 (EquipmentMix, ItemBase), HeroExtra 1's first step
            if (hero.equips[0] == null)
            {
                MainCity.Click(Detail + "Equip1");
                MainCity.Click("BagWindow/Scroll/m_Grid/equipment[6002]");
                MainCity.Click("BagWindow/equip");
                Assert.True(MainCity.Run(() => hero.equips[0] != null && !MainCity.IsOpen("BagWindow"), 500), MainCity.Do("windows"));
            }
            // a learned guild skill adds its share of the worn attack in slot 3 (the dojo test's 5%)
            Func<float> skills = () => (float)hero.mFightAttribute[3].patt;
            float attack = hero.Attack, share = skills();
            string step = "show " + MainCity.CT + Detail + "m_Extra/A0/m_ShareLable";
            Assert.True(MainCity.Run(() => MainCity.Do(step).Contains("\"[737373]Physical attack +20[-]\""), 100), MainCity.Do(step));
            MainCity.Click(Detail + "Equip3");
            MainCity.Click("BagWindow/Scroll/m_Grid/equipment[6004]");
            MainCity.Click("BagWindow/equip");
            Assert.True(MainCity.Run(() => hero.equips[2] != null && !MainCity.IsOpen("BagWindow"), 500), MainCity.Do("windows"));
            // the extra panel lights the first step (its title, the next step still grey) and the
            // hero's attack takes its 20
            Assert.True(MainCity.Run(() => MainCity.Do(step).Contains("\"[3f6dee]Physical attack +20[-]\""), 100), MainCity.Do(step));
            Assert.Contains("\"Equipment resonance\"", MainCity.Do("show " + MainCity.CT + Detail + "m_Extra/A"));
            Assert.Contains("[737373]Physical defence +20", MainCity.Do("show " + MainCity.CT + Detail + "m_Extra/A1/m_ShareLable"));
            Assert.Equal(attack + 20 + skills() - share, hero.Attack);
            MainCity.Click(Detail + "DefaultCloseButton");
            MainCity.Click("HeroListWindow/DefaultCloseButton");
            // the forge's hero row held down shows the resonance's lines, the first one lit
            MainCity.Click("MainWindow/m_BtnPatch");
            string box = MainCity.CT + "UpGradeWindow/mTransHeroList/Scroll/m_Grid/" + MainToolkit.NameAs(hero.mHeroID, hero.mLevel) + "/StarArray";
            Assert.True(MainCity.Run(() => UICamera.FindPath(box) != null, 300), MainCity.Do("show " + MainCity.CT + "UpGradeWindow/mTransHeroList"));
            Assert.StartsWith("pressed", MainCity.Do("press " + box));
            UpGradeWindow forge = WindowManager.Instance.findWindow("UpGradeWindow") as UpGradeWindow;
            Assert.Contains("Step1 text=\"Physical attack:20\"", MainCity.Do("show " + MainCity.CT + "UpGradeWindow/mTransGemResonateRoot"));
            Assert.Equal(UnityEngine.Color.white, forge.mTxtEquipResonates[0].color);
            Assert.NotEqual(UnityEngine.Color.white, forge.mTxtEquipResonates[1].color);
            MainCity.Do("release " + box);
            Assert.False(forge.mTransGemResonateRoot.gameObject.activeSelf);
            // the armour's evolve preview: its next grade (Compose 7) asks five iron ore
            string armour = box.Substring(MainCity.CT.Length).Replace("StarArray", "equip3_");
            MainCity.Click(armour + (MainCity.IsOpen(armour + "True") ? "True" : "False"));
            MainCity.Click(Forge + "mBtnEquipUpgradePreview");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + Forge + "mTransUpgrade/Uses/Use1").Contains("/5[-]"), 300), MainCity.Do("show " + MainCity.CT + Forge));
            MainCity.Click("UpGradeWindow/mBtnMainClose");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            // the hero wears again what it wore before
            com.elvitix.mo.message.CSChangeEquip back = PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSChangeEquip) as com.elvitix.mo.message.CSChangeEquip;
            back.heroid = hero.mHeroID;
            back.equipmentids = before;
            MainToolkit.Instance.Request(back, com.elvitix.mo.message.MessageID.SCChangeEquipRet);
            Assert.True(MainCity.Run(() => hero.equips[2] == null, 300));
        }

        [Fact]
        public void TheForgeRaisesTheHelmOneLevelForAStoneAndCoins()
        {
            MainCity.Enter();
            // the level's 200 coins and no more (the forge raises as many levels, up to the player's
            // level, as the coins pay for); the player at level 2, above the helm's 1
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            int level = me.Player.Level;
            PlayerLevel(me, 2);
            int coin = (int)com.elvitix.mo.message.PlayerAttType.player_coin;
            long held = me.Currency(coin);
            lock (MainCity.Server.Accounts)
            {
                me.Currencies[coin] = 200;
                HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(me, coin), true);
            }
            int coins = (int)PlayerManager.GetInstance().nGold;
            int stones = BagData.Instance.CountItem(5003);
            // the upgrade window opens on the forging page; the hero's helm (never enhanced) is picked
            // from the heroes' list (a grid item a hero, named by its id and level; a slot's name tells
            // whether its piece can go on)
            MainCity.Click("MainWindow/m_BtnPatch");
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(1);
            string slot = "UpGradeWindow/mTransHeroList/Scroll/m_Grid/" + MainToolkit.NameAs(hero.mHeroID, hero.mLevel) + "/equip2_";
            MainCity.Click(slot + "True");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + Forge + "m_TxtOldLv").Contains("\"Lv1\""), 300),
                MainCity.Do("show " + MainCity.CT + Forge + "m_TxtOldLv"));
            // its physical defence now and at the next level (AffixModel 6003: 5 a level)
            Assert.Contains("\"[fff800]10[-]\"", MainCity.Do("show " + MainCity.CT + Forge + "m_TxtNewAttNum0"));
            Assert.Contains("\"Forge\"", MainCity.Do("show " + MainCity.CT + "UpGradeWindow/m_TxtTitle"));
            MainCity.Click(Forge + "m_EquipBtn");
            // the reply's level shows on the slot; EquipmentLevelUp row 1: one stone, 200 coins
            System.Func<string> shown = () => MainCity.Do("show " + MainCity.CT + slot + "False/Lv") + MainCity.Do("show " + MainCity.CT + slot + "True/Lv");
            Assert.True(MainCity.Run(() => shown().Contains("\"Lv2\""), 1000), shown());
            Assert.Equal(stones - 1, BagData.Instance.CountItem(5003));
            Assert.Equal(coins - 200, (int)PlayerManager.GetInstance().nGold);
            MainCity.Click("UpGradeWindow/mBtnMainClose");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, held);
            PlayerLevel(me, level);
        }

        [Fact]
        public void TheMosaicPageSetsARubyInTheHelmsFirstSocketReplacesItByABetterGemAndTakesThatOut()
        {
            MainCity.Enter();
            int rubies = BagData.Instance.CountItem(7001);
            // the mosaic tab opens on the helm (the worn piece with sockets); its first socket opens the gem choice
            MainCity.Click("MainWindow/m_BtnPatch");
            MainCity.Click("UpGradeWindow/Funcs/Mosaic");
            string inlay = "UpGradeWindow/m_GemInlay/";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + inlay + "Others").Contains("\"Gem attributes locked\""), 300), MainCity.Do("show " + MainCity.CT + inlay));
            // the helm's forged level (the forge test may have raised it)
            BagData.Item helm = HeroManager.GetInstance().GetUnlockedActor(1).equips[1];
            Assert.Contains("\"Level " + helm.mEquipAtt.mLevel + "\"", MainCity.Do("show " + MainCity.CT + inlay + "mTxtEquipLevel"));
            MainCity.Click("UpGradeWindow/m_GemInlay/Gems/Gem1");
            Assert.True(MainCity.WaitFor("GemPlanWindow", 300), MainCity.Do("windows"));
            MainCity.Click("GemPlanWindow/Scroll/m_Grid/999_7001");
            // the chosen gem's name, with no enchant grade to tell (Dictionary 240242)
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GemPlanWindow").Contains("name text=\"Ruby\""), 100), MainCity.Do("show " + MainCity.CT + "GemPlanWindow"));
            MainCity.Click("GemPlanWindow/btnEquip");
            // the server's answer sets the ruby in the socket, whose text now tells its effect
            System.Func<string> socket = () => MainCity.Do("show " + MainCity.CT + "UpGradeWindow/m_GemInlay/Gems/Gem1");
            Assert.True(MainCity.Run(() => socket().Contains("Physical attack\\n+") && !MainCity.IsOpen("GemPlanWindow"), 500), socket() + MainCity.Do("windows"));
            Assert.Equal(rubies - 1, BagData.Instance.CountItem(7001));
            // a better gem of the socket's colour comes to the bag (TableGem 7002, level 2): the socket offers to replace the ruby
            GameServer.Reward fine = new GameServer.Reward(MainCity.Server.Accounts.ByNickName(MainCity.PlayerName));
            fine.Item(7002, 1);
            TaskManager.PutReward(fine.Message, false, null, "test");
            MainCity.Click("UpGradeWindow/m_GemInlay/Gems/Gem1");
            MainCity.Click("ReplaceDiam/mBtnReplace");
            Assert.True(MainCity.Run(() => BagData.Instance.CountItem(7001) == rubies && BagData.Instance.CountItem(7002) == 0 && !MainCity.IsOpen("ReplaceDiam"), 500), socket() + MainCity.Do("windows"));
            // no better gem to put in: the socket offers to take the fine ruby out (MsgConfig 185)
            MainCity.Click("UpGradeWindow/m_GemInlay/Gems/Gem1");
            string yes = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_BtnGrid/btn1";
            Assert.True(MainCity.Run(() => UICamera.FindPath(yes) != null, 300), MainCity.Do("windows"));
            MainCity.Run(() => false, 50);
            Assert.Equal("clicked " + yes, MainCity.Do("click " + yes));
            Assert.True(MainCity.Run(() => BagData.Instance.CountItem(7002) == 1 && !socket().Contains("+"), 500), socket());
            // with no gem of its colour in the bag, the empty socket tells where gems are found (ConstDefinition 136)
            fine = new GameServer.Reward(MainCity.Server.Accounts.ByNickName(MainCity.PlayerName));
            fine.Item(7002, -1);
            fine.Item(7001, -rubies);
            TaskManager.PutReward(fine.Message, false, null, "test");
            try
            {
                MainCity.Click("UpGradeWindow/m_GemInlay/Gems/Gem1");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ItemPathWindow/pathGrid").Contains("\"Item store\""), 300), MainCity.Do("windows"));
                MainCity.Click("ItemPathWindow/DefaultCloseButton");
            }
            finally
            {
                fine = new GameServer.Reward(MainCity.Server.Accounts.ByNickName(MainCity.PlayerName));
                fine.Item(7001, rubies);
                TaskManager.PutReward(fine.Message, false, null, "test");
            }
            MainCity.Click("UpGradeWindow/mBtnMainClose");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void TheBagsGemLevelUpCombinesThreeRubiesIntoAFineRuby()
        {
            MainCity.Enter();
            int rubies = BagData.Instance.CountItem(7001);
            // the bag's ruby offers its level-up (TableGem 7001's next gem): the window lists level 2, which the rubies make
            MainCity.Click("MainWindow/m_Btn2");
            MainCity.Click("BagWindow/Scroll/m_Grid/item[5001]");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BagWindow/m_ItemName").Contains("\"Coin pouch\""), 100));
            MainCity.Click("BagWindow/Scroll/m_Grid/gem[7001]");
            // the gem's page shows none of the pouch's text
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BagWindow/m_ItemName").Contains("\"Ruby\""), 100));
            Assert.DoesNotContain(UICamera.FindPath(MainCity.CT + "BagWindow").GetComponentsInChildren<UILabel>(), l => l.gameObject.activeInHierarchy && l.text == "Coin pouch" && l.GetComponentInParent<BagSlotItem>() == null);
            MainCity.Click("BagWindow/gemlevelup");
            const string Window = "UpGradeGemWindow/";
            System.Func<string> shown = () => MainCity.Do("show " + MainCity.CT + Window);
            Assert.True(MainCity.Run(() => shown().Contains("text=\"Level 2: " + rubies / 3 + " to make\""), 300), shown());
            // the fine ruby is chosen, once, for three rubies
            MainCity.Click(Window + "Left/m_Grid/2_Gem/Gem");
            MainCity.Click(Window + "Need/Min");
            Assert.Contains("firstGem text=\"" + rubies + "/[1fdf0e]3\"", shown());
            MainCity.Click(Window + "m_GemUpLvBtn");
            // the server combines them; the window shows the fine ruby among the highest gems
            Assert.True(MainCity.Run(() => BagData.Instance.CountItem(7002) == 1 && BagData.Instance.CountItem(7001) == rubies - 3, 500), shown());
            Assert.True(MainCity.Run(() => shown().Contains("m_ItemName text=\"Fine ruby\""), 300), shown());
            MainCity.Click(Window + "DefaultCloseButton");
            MainCity.Click("BagWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300), MainCity.Do("windows"));
            // the other tests play a new player: the rubies back, no fine ruby
            GameServer.Reward back = new GameServer.Reward(MainCity.Server.Accounts.ByNickName(MainCity.PlayerName));
            back.Item(7001, 3);
            back.Item(7002, -1);
            TaskManager.PutReward(back.Message, false, null, "test");
        }

        /// <summary>The player at the given level, on the server
        /// and, as a reply would tell it, in the client with the functions the level opens.</summary>
        internal static void PlayerLevel(GameServer.Account me, int level)
        {
            lock (MainCity.Server.Accounts)
            {
                me.Player.Level = level;
                HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(me, (int)com.elvitix.mo.message.PlayerAttType.player_lv), true);
                HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(me, (int)com.elvitix.mo.message.PlayerAttType.player_menu), true);
            }
        }

        [Fact]
        public void TheRecastPageRecastsTheHelmForItsPriceAndItsHitPointsRiseALevel()
        {
            MainCity.Enter();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            int level = me.Player.Level;
            // the level that two won copies give opens the recast page (FunctionOpen 6)
            PlayerLevel(me, 2);
            // a recast's price (EquipmentRecastCost 1): a recast stone, a recast gold and 100 coins;
            // the item store sells the stone and the gold for 100 coins each (ShopGoods 37, 38)
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 300);
            int stones = BagData.Instance.CountItem(EquipRecast.EQUIP_RECAST_STONE_ID);
            int gold = BagData.Instance.CountItem(EquipRecast.EQUIP_RECAST_GOLD_ID);
            GameServer.Equip helm = System.Linq.Enumerable.First(me.Equips.Values, e => e.EquipId == 6003);
            // the recast tab opens on the helm (the worn piece of a recast row): its hit points at recast level 1 of 5
            MainCity.Click("MainWindow/m_BtnPatch");
            MainCity.Click("UpGradeWindow/Funcs/Recast");
            string page = "UpGradeWindow/m_RecastRoot/";
            System.Func<string> shown = () => MainCity.Do("show " + MainCity.CT + page + "Atts/Att1/Bar");
            Assert.True(MainCity.Run(() => shown().Contains("value=0.2"), 300), MainCity.Do("show " + MainCity.CT + page));
            // a level's gain (EquipmentRecastAffix: 10 hit points a level, HeroGrow's job row as row 0) shows and counts
            Assert.Contains("Hit points:[-][ff0000]+10\"", MainCity.Do("show " + MainCity.CT + page + "Atts/Att1"));
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(1);
            float hitPoints = HeroToolkit.GetAttribute(hero, com.elvitix.mo.message.HeroAttType.hp_25, 2, 3);
            // the helm's place in the hero's row says no 'Cannot be recast', and a tap selects it
            string row = "UpGradeWindow/mTransHeroList/Scroll/m_Grid/" + MainToolkit.NameAs(hero.mHeroID, hero.mLevel), helmSlot = row + (MainCity.IsOpen(row + "/equip2_True") ? "/equip2_True" : "/equip2_False");
            MainCity.Click(helmSlot);
            Assert.True(!MainCity.IsOpen(helmSlot + "/Recast") && UICamera.FindPath(MainCity.CT + row).GetComponent<HeroShowGridItem>().SelectIndex == 1, MainCity.Do("show " + MainCity.CT + row));
            // the stone tells where it is found (ItemBase PATH: the item store), which sells both
            MainCity.Click(page + "Costs/Stone/m_SharedRoot(Clone)");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ItemPathWindow/pathGrid").Contains("\"Item store\""), 300), MainCity.Do("windows"));
            MainCity.Click("ItemPathWindow/pathGrid/p0");
            MainCity.Click("PropShopWindow/m_Grids/37");
            MainCity.Click("PropShopWindow/popTF/MainShop/Popup/btnYes");
            Assert.True(MainCity.Run(() => BagData.Instance.CountItem(EquipRecast.EQUIP_RECAST_STONE_ID) == stones + 1, 300), MainCity.Do("windows"));
            MainCity.Click("PropShopWindow/m_Grids/38");
            MainCity.Click("PropShopWindow/popTF/MainShop/Popup/btnYes");
            Assert.True(MainCity.Run(() => BagData.Instance.CountItem(EquipRecast.EQUIP_RECAST_GOLD_ID) == gold + 1, 300), MainCity.Do("windows"));
            MainCity.Click("PropShopWindow/m_BtnClose");
            MainCity.Click("ItemPathWindow/DefaultCloseButton");
            stones++;
            int coins = (int)PlayerManager.GetInstance().nGold;
            MainCity.Click(page + "m_RecastBtn");
            // the row's gain tells the recast's own: 10 hit points, from the value shown before it
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + page + "Atts/Att1/Add").Contains("text=\"+10\""), 600), MainCity.Do("show " + MainCity.CT + page + "Atts/Att1"));
            Assert.True(MainCity.Run(() => helm.Recast == "110025,2", 300), helm.Recast);
            Assert.True(MainCity.Run(() => BagData.Instance.CountItem(EquipRecast.EQUIP_RECAST_STONE_ID) == stones - 1, 300));
            Assert.Equal(coins - 100, (int)PlayerManager.GetInstance().nGold);
            // once the price has flown in, the page shows the helm's hit points at level 2
            Assert.True(MainCity.Run(() => shown().Contains("value=0.4"), 1500), shown());
            Assert.Contains("Hit points:[-][ff0000]+20\"", MainCity.Do("show " + MainCity.CT + page + "Atts/Att1"));
            Assert.Equal(hitPoints + 10, HeroToolkit.GetAttribute(hero, com.elvitix.mo.message.HeroAttType.hp_25, 2, 3));
            Assert.True(MainCity.Run(() => MainCity.Do("click " + MainCity.CT + "UpGradeWindow/mBtnMainClose").StartsWith("clicked"), 1500));
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            // the other tests play the player at its level, the helm as it came
            PlayerLevel(me, level);
            lock (MainCity.Server.Accounts)
            {
                helm.Recast = "110025,1";
                BagData.Instance.Update(GameServer.Server.EquipMessage(helm));
            }
        }

        const string Artifacts = "ArtifactWindow/";

        /// <summary>The main city's artifact button (shown with the drawer once the artifact function,
        /// FunctionOpen 32768, is open) opens the artifact window on the new player's first artifact.
        /// The player holds at least a level's price (ArtifactLevelUp 101: 50 coins).</summary>
        static GameServer.Artifact OpenTheArtifactWindow(GameServer.Account me)
        {
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 50);
            if (!MainCity.IsOpen("MainWindow/m_Btn2")) MainCity.Click("MainWindow/m_DrawerSwitch");
            MainCity.Click("MainWindow/m_Btn4");
            GameServer.Artifact held = me.Artifacts[1];
            Assert.True(MainCity.Run(() => Shown("m_ArtifactLv").Contains("\"LV" + held.Level + "\""), 300), Shown(""));
            return held;
        }

        static string Shown(string path)
        {
            return MainCity.Do("show " + MainCity.CT + Artifacts + path);
        }

        static void CloseTheArtifactWindow()
        {
            MainCity.Click(Artifacts + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void AtItsTopLevelTheHelmRisesToItsNextGradeForIronOreAndCoins()
        {
            MainCity.Enter();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            GameServer.Equip helm = System.Linq.Enumerable.First(me.Equips.Values, e => e.EquipId == 6003);
            int level = helm.Level;
            // the helm stands at its top level (AffixModel 6003: 10), on the server and, as a reply
            // would tell it, in the client; its next grade (Compose 6) asks five iron ore and 200 coins
            lock (MainCity.Server.Accounts)
            {
                helm.Level = 10;
                BagData.Instance.Update(GameServer.Server.EquipMessage(helm));
                GameServer.Reward ore = new GameServer.Reward(me);
                ore.Item(502, System.Math.Max(0, 5 - me.Count(502)));
                TaskManager.PutReward(ore.Message, false, null, "test");
            }
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 200);
            int coins = (int)PlayerManager.GetInstance().nGold;
            int ores = BagData.Instance.CountItem(502);
            // the forge opens the upgrade page for a piece at its top level (its slot: no more levels)
            MainCity.Click("MainWindow/m_BtnPatch");
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(1);
            MainCity.Click("UpGradeWindow/mTransHeroList/Scroll/m_Grid/" + MainToolkit.NameAs(hero.mHeroID, hero.mLevel) + "/equip2_False");
            string page = "UpGradeWindow/m_HeroUpGradeRoot/mUpgradeCompose/";
            Assert.True(MainCity.WaitFor(page + "m_UpGradeBtn_True", 300), MainCity.Do("show " + MainCity.CT + page));
            Assert.Contains("\"Upgrade\"", MainCity.Do("show " + MainCity.CT + "UpGradeWindow/m_TxtTitle"));
            // the fine helm's two attributes by name (AffixModel 6013's m_AffixDisName and m_AffixDisNameAdd)
            Assert.Contains("m_TxtComposeAttName2 text=\"Magic defence\"", MainCity.Do("show " + MainCity.CT + page + "m_TxtComposeAttName2"));
            MainCity.Click(page + "m_UpGradeBtn_True");
            Assert.True(MainCity.Run(() => helm.EquipId == 6013 && BagData.Instance.CountItem(502) == ores - 5, 300), MainCity.Do("windows"));
            Assert.Equal(coins - 200, (int)PlayerManager.GetInstance().nGold);
            Assert.Contains(hero._equip, e => e != null && e.ID == 6013);
            // the close button answers again once the compose's effects are over
            Assert.True(MainCity.Run(() => UICamera.FindPath(MainCity.CT + "UpGradeWindow/mBtnMainClose").GetComponent<UnityEngine.BoxCollider>().enabled, 600));
            MainCity.Click("UpGradeWindow/mBtnMainClose");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            // the forge opens again with no piece to raise (the fine helm's level is past the player's): its tip under its title, no exception
            Assert.DoesNotContain("Exception:", ModesOtherTests.ErrorsOf(() =>
            {
                MainCity.Click("MainWindow/m_BtnPatch");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "UpGradeWindow/m_TxtTitle").Contains("\"Forge\""), 300), MainCity.Do("show " + MainCity.CT + "UpGradeWindow/m_TxtTitle"));
                MainCity.Click("UpGradeWindow/mBtnMainClose");
            }));
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            lock (MainCity.Server.Accounts)
            {
                helm.EquipId = 6003;
                helm.Level = level;
                BagData.Instance.Update(GameServer.Server.EquipMessage(helm), 6013);
            }
        }

        [Fact]
        public void TheArtifactWindowRaisesTheFirstArtifactALevelForItsCoins()
        {
            MainCity.Enter();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            GameServer.Artifact held = OpenTheArtifactWindow(me);
            int level = held.Level;
            int coins = (int)PlayerManager.GetInstance().nGold;
            // the upgrade cost button shows the rise to the next quality's price (MsgConfig 209: ArtifactLevelUp 102's 200 coins), closed by its OK
            MainCity.Click(Artifacts + "m_BtnUpGradeCost");
            string cost = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_PrefabRoot/DLG/";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + cost + "m_TxtMoney").Contains("text=\"" + coins + "/200\""), 300), MainCity.Do("show " + cost));
            Assert.Equal("clicked " + cost + "m_BtnGP1", MainCity.Do("click " + cost + "m_BtnGP1"));
            Assert.True(MainCity.Run(() => UICamera.FindPath(cost) == null, 300));
            MainCity.Click(Artifacts + "m_BtnUpgrade");
            // the server raises it for 50 coins; the window shows the level and its physical defence
            // (ArtifactBase 101: 10 a level), now and at the next level
            Assert.True(MainCity.Run(() => held.Level == level + 1 && (int)PlayerManager.GetInstance().nGold == coins - 50, 1000), Shown("") + held.Level);
            Assert.True(MainCity.Run(() => Shown("Attrs").Contains("m_ValueNum0 text=\"" + (level + 1) * 10 + "\""), 300), Shown("Attrs"));
            Assert.Contains("m_ValueNum1 text=\"" + (level + 2) * 10 + "\"", Shown("Attrs"));
            Assert.Contains("m_ValueName text=\"Physical defence:\"", Shown("Attrs"));
            Assert.Contains("\"LV" + (level + 1) + "\"", Shown("m_ArtifactLv"));
            Assert.Equal(coins - 50, (int)me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin));
            // its skill and its aura (ArtifactSkillDispaly 1011, 1012) tell their names
            foreach (string skill in new[] { "m_BtnArtiSkill:Sunstrike", "m_BtnArtiAura:Dawn aura" })
            {
                MainCity.Click(Artifacts + skill.Split(':')[0]);
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "SkillDescriptWindow/view/skillName").Contains(skill.Split(':')[1] + " Lv1"), 300), MainCity.Do("windows"));
                MainCity.Click("SkillDescriptWindow/DefaultCloseButton");
                Assert.True(MainCity.Run(() => !MainCity.IsOpen("SkillDescriptWindow"), 300), MainCity.Do("windows"));
            }
            CloseTheArtifactWindow();
        }

        [Fact]
        public void ALevelTheServerFindsUnpaidIsRefusedAndTheWindowGoesBackToTheArtifactsLevel()
        {
            MainCity.Enter();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            GameServer.Artifact held = OpenTheArtifactWindow(me);
            int level = held.Level;
            int coin = (int)com.elvitix.mo.message.PlayerAttType.player_coin;
            long coins = me.Currency(coin);
            // the account's coins are spent elsewhere meanwhile: the window still counts the old coins
            lock (MainCity.Server.Accounts) me.Currencies[coin] = 10;
            MainCity.Click(Artifacts + "m_BtnUpgrade");
            Assert.True(MainCity.Run(() => Shown("m_ArtifactLv").Contains("\"LV" + (level + 1) + "\""), 300), Shown("m_ArtifactLv"));
            Assert.True(MainCity.Run(() => Shown("m_ArtifactLv").Contains("\"LV" + level + "\""), 1000), Shown("m_ArtifactLv"));
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("Not enough coins"), 100));
            Assert.Equal(level, held.Level);
            Assert.Equal(10, me.Currency(coin));
            lock (MainCity.Server.Accounts) me.Currencies[coin] = coins;
            CloseTheArtifactWindow();
        }

        [Fact]
        public void AtItsTopLevelTheArtifactRisesToTheNextQualityInTheUpgradeWindow()
        {
            MainCity.Enter();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            GameServer.Artifact held = me.Artifacts[1];
            int level = held.Level;
            // the artifact stands at its quality's top level (ArtifactBase 101: 25), on the server
            // and, as a reply would tell it, in the client
            lock (MainCity.Server.Accounts)
            {
                held.Level = 25;
                ArtifactManager.Instance.Update(GameServer.Server.ArtifactMessage(held));
            }
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 200);
            OpenTheArtifactWindow(me);
            int coins = (int)PlayerManager.GetInstance().nGold;
            // its button now opens the upgrade window; the rise costs ArtifactLevelUp 102's 200 coins
            MainCity.Click(Artifacts + "m_BtnUpgrade");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArtifactUpgradeDetail/goldLabel").Contains("/200"), 300), MainCity.Do("windows"));
            MainCity.Click("ArtifactUpgradeDetail/upgradeBtn");
            // the server raises its quality; the upgrade window closes on the news, and the artifact
            // window shows the second grade with its attribute at level 25 (10 a level)
            Assert.True(MainCity.Run(() => held.Quality == 2 && MainCity.IsOpen("ArtifactWindow") && !MainCity.IsOpen("ArtifactUpgradeDetail"), 1000), MainCity.Do("windows"));
            Assert.Equal(coins - 200, (int)PlayerManager.GetInstance().nGold);
            Assert.True(MainCity.Run(() => Shown("m_ArtifactGrade").Contains("sprite=Spr_Grade2"), 300), Shown("m_ArtifactGrade"));
            Assert.Contains("m_ValueNum0 text=\"250\"", Shown("Attrs"));
            lock (MainCity.Server.Accounts)
            {
                held.Level = level;
                held.Quality = 1;
                ArtifactManager.Instance.Update(GameServer.Server.ArtifactMessage(held));
            }
            CloseTheArtifactWindow();
        }

        /// <summary>The artifact window's shop (store 14) lists artifact 2 (ShopGoods 1401), a battle pet, and
        /// sells it once for 50 diamonds; the lineup's pet button then shows and picks it.</summary>
        [Fact]
        public void ASecondArtifactBoughtInTheArtifactShopIsChosenForTheLineup()
        {
            MainCity.Enter();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 50);
            int diamonds = PlayerManager.GetInstance().m_Diamond;
            OpenTheArtifactWindow(me);
            MainCity.Click(Artifacts + "m_BtnArtifactShop");
            Assert.True(MainCity.WaitFor("ArtifactShopWindow", 300), MainCity.Do("windows"));
            MainCity.Click("ArtifactShopWindow/m_Grids/A_1401");
            // its popup holds the diamonds, not the coins, against the price
            Assert.Contains("\"" + diamonds + "/50\"", MainCity.Do("show " + MainCity.CT + "ArtifactShopWindow/popTF/MainShop/Popup/itemPriceLabel"));
            MainCity.Click("ArtifactShopWindow/popTF/MainShop/Popup/btnYes");
            // the server sells it for its 50 diamonds; the client shows the gained artifact, a pet now
            Assert.True(MainCity.WaitFor("ArtifactDisplay", 300), MainCity.Do("windows"));
            Assert.True(me.Artifacts.ContainsKey(2));
            Assert.Equal(diamonds - 50, (int)PlayerManager.GetInstance().m_Diamond);
            Assert.Single(PetManager.GetInstance().petList);
            MainCity.Click("ArtifactDisplay/DefaultCloseButton");
            CloseTheArtifactWindow();
            // the copy's lineup now shows the pet button; its choice holds the pet, picked and confirmed
            MainCity.Click("MainWindow/m_Town/Campaign");
            MainCity.Click("FightFBWindow/scrollPage/itemMount/Chapter1(Clone)/normal/1/FBItem(Clone)/bossPass/bossOpenIcon");
            MainCity.Click("FightFBViewWindow/fightBtn");
            MainCity.Click("ChooseHeroWindow/m_Pet");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArtifactChooseWindow/m_Grid/0").Contains("sprite=Pet_MoonHound"), 300), MainCity.Do("windows"));
            MainCity.Click("ArtifactChooseWindow/m_BtnYes");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ChooseHeroWindow/m_SprArtifact").Contains("sprite=Pet_MoonHound"), 300), MainCity.Do("windows"));
            Assert.Equal(2, PetManager.GetInstance().CarriedHeroPetID);
            MainCity.Click("ChooseHeroWindow/DefaultCloseButton");
            MainCity.Click("FightFBViewWindow/DefaultCloseButton");
            MainCity.Click("FightFBWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300), MainCity.Do("windows"));
            // an arena practice match with the pet carried: ok sends the hero, then the pet
            MainCity.Click("MainWindow/m_Town/Arena");
            MainCity.Click("ArenaWindow/m_BtnNormalFight");
            MainCity.Click("ArenaLineUpWindow/heroes/grid/HERO1");
            MainCity.Click("ArenaLineUpWindow/ok");
            // while the rival picks its pet, the help line says so (Dictionary 240278)
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ArenaLineUpWindow/m_TxtHelp").Contains("\"Your rival is choosing its artifact\""), 300), MainCity.Do("show " + MainCity.CT + "ArenaLineUpWindow/m_TxtHelp"));
            MainCity.Click("ArenaLineUpWindow/ok");
            Assert.True(MainCity.WaitFor("ArenaSummaryWindow", 3000), MainCity.Do("windows"));
            MainCity.Click("ArenaSummaryWindow/back");
            MainCity.Click("ArenaWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600), MainCity.Do("windows"));
            // the other tests play a new player: artifact 1 alone, no pet
            MainCity.TakeArtifact2Back(me);
            PetManager.GetInstance().CarriedHeroPetID = 0;
        }
    }
}
