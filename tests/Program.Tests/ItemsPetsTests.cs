using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Compose and decompose, the fragment exchange and the sprite ghost, from the main city.</summary>
    public class ItemsPetsTests
    {
        static GameServer.Account Account()
        {
            return MainCity.Server.Accounts.All().Find(a => a.Player.NickName == MainCity.PlayerName);
        }

        [Fact]
        public void TheSoulStonesOfAHeroNotOwnedComposeTheHeroFromTheBag()
        {
            MainCity.Enter();
            GameServer.Account account = Account();
            // ten of hero 2's stones (a new player's), whatever the other tests left
            GameServer.Reward stones = new GameServer.Reward(account);
            stones.Item(100002, 10 - account.Count(100002));
            TaskManager.PutReward(stones.Message, false, null, "test");
            // the hero list offers the compose (BagTips' compose check takes the hero stones) and opens its page
            MainCity.Click("MainWindow/m_Btn3");
            string hero2 = "HeroListWindow/Scroll/m_Grid/M_2";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + hero2).Contains("\"Compose\""), 300), MainCity.Do("show " + MainCity.CT + hero2));
            MainCity.Click(hero2);
            string page = "UpGradeWindow/m_HeroUpGradeRoot/mUpgradeCompose/";
            Assert.True(MainCity.WaitFor(page + "m_UpGradeBtn_True", 300), MainCity.Do("windows"));
            MainCity.Click("UpGradeWindow/mBtnMainClose");
            MainCity.Click("HeroListWindow/DefaultCloseButton");
            MainCity.Click("MainWindow/m_Btn2");
            MainCity.Click("BagWindow/Scroll/m_Grid/hero_fragment[100002]");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BagWindow/m_OtherRoot/m_HadOtherNum").Contains("\"Held: 10\""), 100), MainCity.Do("show " + MainCity.CT + "BagWindow/m_OtherRoot/m_HadOtherNum"));
            MainCity.Click("BagWindow/compose");
            // the compose page asks what Compose 2 asks for a hero not owned: its first step, 10 stones and no coins
            Assert.True(MainCity.WaitFor(page + "m_UpGradeBtn_True", 300), MainCity.Do("show " + MainCity.CT + page));
            Assert.Contains("10/10", MainCity.Do("show " + MainCity.CT + page + "Uses/Use1"));
            // in words: the page (Dictionary 120046) and the hero's description (HeroBase DESCID)
            Assert.Contains("\"Compose the hero from its soul stones\"", MainCity.Do("show " + MainCity.CT + "UpGradeWindow/m_TxtDescription"));
            Assert.Contains("\"A knight of the realm\"", MainCity.Do("show " + MainCity.CT + page + "m_TxtHeroUpGrade"));
            MainCity.Click(page + "m_UpGradeBtn_True");
            Assert.True(MainCity.Run(() => HeroManager.GetInstance().GetUnlockedActor(2) != null, 300));
            Assert.Equal(1, account.Heroes[2].Star);
            Assert.Equal(0, account.Count(100002));
            Assert.Equal(0, ElviTix.Manager.BagData.Instance.CountItem(100002));
            // the page goes back to the bag by itself
            Assert.True(MainCity.Run(() => MainCity.IsOpen("BagWindow") && !MainCity.IsOpen("UpGradeWindow"), 3000), MainCity.Do("windows"));
            MainCity.Click("BagWindow/DefaultCloseButton");
            // the hero list shows the new hero among the owned ones
            MainCity.Click("MainWindow/m_Btn3");
            Assert.True(MainCity.WaitFor("HeroListWindow/Scroll/m_Grid/E_2", 300), MainCity.Do("show " + MainCity.CT + "HeroListWindow/Scroll/m_Grid"));
            // its detail shows its attributes (the update runs past its skills)
            MainCity.Click("HeroListWindow/Scroll/m_Grid/E_2");
            System.Func<string> attributes = () => MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_AttributeLabel");
            Assert.True(MainCity.Run(() => attributes().Contains(ItemsTests.Attack(HeroManager.GetInstance().GetUnlockedActor(2))), 300), attributes());
            // its advance page's soul button offers ten of its stones for ten souls (HeroSoul 2, MsgConfig 216): declined
            MainCity.Click("HeroDetailWindow/m_AdvanceBtn");
            // it counts its own stones (item 100002, all spent on its compose), not hero 1's
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + page + "Uses/Use1").Contains("]0/10["), 300), MainCity.Do("show " + MainCity.CT + page + "Uses/Use1"));
            MainCity.Click(page + "m_HeroSoulBtn");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_LabelTextContent").Contains("\"Use 10 hero souls for 10 soul stones of "), 300), MainCity.Do("windows"));
            MainCity.Run(() => false, 50);
            Assert.StartsWith("clicked ", MainCity.Do("click UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_BtnGrid/btn0"));
            MainCity.Click("UpGradeWindow/mBtnMainClose");
            // an advance step that needs no stones (Compose 2's second step, on both sides) asks its coins alone and is sent
            ElviTix.TableUtility.Compose[] rows = { ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.Compose>(2), GameServer.Tables.Get<ElviTix.TableUtility.Compose>(2) };
            foreach (ElviTix.TableUtility.Compose row in rows) row.Column2[1] = 0;
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 100);
            MainCity.Click("HeroDetailWindow/m_AdvanceBtn");
            Assert.True(MainCity.WaitFor(page + "m_UpGradeBtn_True", 300), MainCity.Do("show " + MainCity.CT + page));
            MainCity.Click(page + "m_UpGradeBtn_True");
            Assert.True(MainCity.Run(() => HeroManager.GetInstance().GetUnlockedActor(2).quality == 2, 300), MainCity.Do("windows"));
            foreach (ElviTix.TableUtility.Compose row in rows) row.Column2[1] = 10;
            Assert.True(MainCity.Run(() => MainCity.IsOpen("HeroDetailWindow/m_AttributeLabel") && !MainCity.IsOpen("UpGradeWindow"), 3000), MainCity.Do("windows"));
            MainCity.Click("HeroDetailWindow/DefaultCloseButton");
            MainCity.Click("HeroListWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            // the other tests play a new player: hero 1 alone
            account.Heroes.Remove(2);
            HeroManager.GetInstance().m_Heros.Remove(2);
        }

        [Fact]
        public void TheFirstSpriteGhostWokenInTheSpiritsHouseIsFedSetToWorkItsProductCollectedPattedAndItsSkillReRolled()
        {
            MainCity.Enter();
            GameServer.Account account = Account();
            int food = ElviTix.Manager.BagData.Instance.CountItem(5004), stones = ElviTix.Manager.BagData.Instance.CountItem(5003);
            MainCity.Click("MainWindow/m_Town/Spirits");
            MainCity.Click("SpriteMainWindow/sprite");
            // the first ghost is asleep: its page asks what TableSpritePet 1 asks, five spirit food and an enhance stone
            string unlock = "GhostWindow/unlockView/";
            Assert.True(MainCity.WaitFor(unlock + "unlockViewUnlockBt", 300), MainCity.Do("windows"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + unlock + "cost1/m_ItemNum").Contains("/5[-]"), 300), MainCity.Do("show " + MainCity.CT + unlock));
            // a ghost whose second cost slot is empty (id 0) asks its first item only: the five food are enough
            ElviTix.TableUtility.TableSpritePet second = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.TableSpritePet>(2);
            int stone = second.costItemId[1];
            second.costItemId[1] = 0;
            MainCity.Click("GhostWindow/tabs/ghost2");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GhostWindow/tabs/ghost2").Contains("checked=yes"), 100));
            Assert.DoesNotContain("(disabled)", MainCity.Do("show " + MainCity.CT + unlock + "unlockViewUnlockBt").Split('\n')[0]);
            second.costItemId[1] = stone;
            MainCity.Click("GhostWindow/tabs/ghost1");
            MainCity.Click(unlock + "unlockViewUnlockBt");
            // awake on the server and in the window: level 1, as happy as can be, not fed
            Assert.True(MainCity.Run(() => MainCity.IsOpen("GhostWindow/ghostView"), 300), MainCity.Do("show " + MainCity.CT + "GhostWindow"));
            Assert.Contains("\"100/100\"", MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView/m_HappyValue"));
            Assert.Contains("\"0/100\"", MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView/m_HungryValue"));
            Assert.True(account.Ghosts.ContainsKey(1));
            Assert.Equal(food - 5, ElviTix.Manager.BagData.Instance.CountItem(5004));
            Assert.Equal(stones - 1, ElviTix.Manager.BagData.Instance.CountItem(5003));
            Assert.Equal(food - 5, account.Count(5004));
            // the explain button lists the skills it may have (TableSpritePet 1), a tap on the list closes it
            MainCity.Click("GhostWindow/m_ButExplain");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GhostWindow/m_explain/skills").Contains("sprite=ghost_skill_1"), 100), MainCity.Do("show " + MainCity.CT + "GhostWindow/m_explain"));
            Assert.Contains("text=\"The first spirit's skills\"", MainCity.Do("show " + MainCity.CT + "GhostWindow/m_explain/m_ListNames"));
            MainCity.Click("GhostWindow/m_explain");
            // a tap on a ghost as happy as can be is no pat: it sulks, its line by the hour's part of
            // the day that ConstDefinition 184's hours bound
            string talk = "GhostWindow/mounts/1/Ghost(Clone)/mTalkLale";
            MainCity.Click("GhostWindow/mounts/1/Ghost(Clone)");
            Assert.Matches("text=\"[A-Z]", MainCity.Do("show " + MainCity.CT + talk));
            Assert.Equal(100, account.Ghosts[1].Happy);
            // fed: SpritePetLevelUp 1001 takes one food and gives 10 exp, the satiety rises by
            // ConstDefinition 185; set to work: 5 energy for a run of TableSpritePet 1's
            // 30 minutes making its item 5001
            MainCity.Click("GhostWindow/ghostView/ghostViewFeedBt");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView/m_HungryValue").Contains("\"10/100\""), 300), MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView"));
            Assert.Contains("\"10/100\"", MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView/m_ExpValue"));
            Assert.Equal(food - 6, ElviTix.Manager.BagData.Instance.CountItem(5004));
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_energy, 5);
            long energy = account.Currency((int)com.elvitix.mo.message.PlayerAttType.player_energy);
            MainCity.Click("GhostWindow/ghostView/ghostViewWorkBtReady");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView/ghostViewWorkBtIng").Contains("text=\"Working\""), 300), MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView"));
            GhostData.Ghost ghost = DataManager.instance.ghostData.getById(1);
            Assert.Equal(GhostData.Ghost.State.Producing, ghost.state);
            Assert.Equal(5001, ghost.products[0].id);
            Assert.InRange(ghost.mWorkEndTime - System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), 29 * 60000L, 30 * 60000L);
            Assert.Equal((int)energy - 5, (int)PlayerManager.GetInstance().mEnergy);
            // the run is over (on the server's clock) when the ghosts are synced: its product,
            // TableSpritePet 1's three of item 5001, is collected, and the ghost is idle again
            int pouches = ElviTix.Manager.BagData.Instance.CountItem(5001);
            lock (MainCity.Server.Accounts) account.Ghosts[1].WorkEnd = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 1000;
            MainToolkit.GetInstance().Request(PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSSpriteSync), com.elvitix.mo.message.MessageID.SCSpriteSync);
            Assert.True(MainCity.Run(() => ghost.state == GhostData.Ghost.State.ProduceFinish, 300), ghost.state.ToString());
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView/ghostViewWorkBtIng").Contains("text=\"Collect\""), 100), MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView"));
            MainCity.Click("GhostWindow/ghostView/ghostViewWorkBtIng");
            Assert.True(MainCity.Run(() => ElviTix.Manager.BagData.Instance.CountItem(5001) == pouches + 3, 300), MainCity.Do("windows"));
            Assert.Equal(GhostData.Ghost.State.Idel, ghost.state);
            Assert.Equal(0, account.Ghosts[1].WorkEnd);
            // three runs (TableSpritePet 1's mdwLimitNumber) and no more: the work is not offered
            System.Action sync = () => MainToolkit.GetInstance().Request(PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSSpriteSync), com.elvitix.mo.message.MessageID.SCSpriteSync);
            lock (MainCity.Server.Accounts) account.Ghosts[1].Runs = 3;
            sync();
            Assert.True(MainCity.Run(() => ghost.mProduceCount == 3, 300), ghost.mProduceCount.ToString());
            string work = MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView/ghostViewWorkBtReady");
            Assert.True(work.StartsWith("ghostViewWorkBtReady (disabled)"), work);
            // a day on the server's clock: each of ConstDefinition 184's three refresh hours takes
            // 185's hunger and 189's happiness, and the day's reset gives the runs back; the client's
            // own daily reset (5 to 15 s after it) asks the ghosts' sync, and the work is offered again
            lock (MainCity.Server.Accounts)
            {
                account.Ghosts[1].Refreshed -= 24 * 3600000L;
                account.DayStarted -= 24 * 3600000L;
            }
            typeof(GGameGateWay).GetMethod("OnDailyTask", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            Assert.True(MainCity.Run(() => ghost.HappyValue == 70 && ghost.Hungry == 0 && ghost.mProduceCount == 0, 600), ghost.HappyValue + " " + ghost.Hungry);
            work = MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView/ghostViewWorkBtReady");
            Assert.False(work.StartsWith("ghostViewWorkBtReady (disabled)"), work);
            Assert.Contains("text=\"Work\"", work);
            // a pat (TEASE) on the ghost now gives back one refresh's happiness
            MainCity.Click("GhostWindow/mounts/1/Ghost(Clone)");
            Assert.True(MainCity.Run(() => ghost.HappyValue == 80, 300), ghost.HappyValue.ToString());
            Assert.Equal(80, account.Ghosts[1].Happy);
            // fed again once the feed's cooldown is out, its window closed before the answer comes: the ghost is fed
            Assert.True(MainCity.Run(() => GhostWindow.lastfeed_time == 0, 10000), GhostWindow.lastfeed_time.ToString());
            MainCity.Click("GhostWindow/ghostView/ghostViewFeedBt");
            WindowManager.Instance.JumpToWindow(null, WindowActor.JumpType.forback, WindowManager.Instance.findWindow("GhostWindow") as WindowActor);
            Assert.True(MainCity.Run(() => account.Ghosts[1].Hungry == 10 && ghost.Hungry == 10, 300), account.Ghosts[1].Hungry + " " + ghost.Hungry);
            MainCity.Click("SpriteMainWindow/sprite");
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_energy, 5);
            MainCity.Click("GhostWindow/ghostView/ghostViewWorkBtReady");
            Assert.True(MainCity.Run(() => ghost.state == GhostData.Ghost.State.Producing, 300), MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView"));
            Assert.Equal(1, account.Ghosts[1].Runs);
            // spirit food has its source: its own button opens it (ItemBase 5004 PATH: the item store,
            // ShopGoods 40, 100 coins); one bought and fed takes the ghost 10 exp short of level 2
            // there, as far as the player's level lets the window show it
            int level = account.Player.Level;
            ItemsEquipTests.PlayerLevel(account, 2);
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 100);
            lock (MainCity.Server.Accounts) account.Ghosts[1].Exp = 90;
            sync();
            Assert.True(MainCity.Run(() => ghost.mExp == 90, 300), ghost.mExp.ToString());
            food = ElviTix.Manager.BagData.Instance.CountItem(5004);
            MainCity.Click("GhostWindow/m_OwnFoodBt");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ItemPathWindow/pathGrid").Contains("\"Item store\""), 300), MainCity.Do("windows"));
            MainCity.Click("ItemPathWindow/pathGrid/p0");
            MainCity.Click("PropShopWindow/m_Grids/40");
            MainCity.Click("PropShopWindow/popTF/MainShop/Popup/btnYes");
            Assert.True(MainCity.Run(() => ElviTix.Manager.BagData.Instance.CountItem(5004) == food + 1, 300), MainCity.Do("windows"));
            MainCity.Click("PropShopWindow/m_BtnClose");
            MainCity.Click("ItemPathWindow/DefaultCloseButton");
            Assert.True(MainCity.Run(() => GhostWindow.lastfeed_time == 0, 10000), GhostWindow.lastfeed_time.ToString());
            MainCity.Click("GhostWindow/ghostView/ghostViewFeedBt");
            Assert.True(MainCity.Run(() => account.Ghosts[1].Level == 2, 300), account.Ghosts[1].Exp.ToString());
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostLevelLb").Contains("\"Lv2\""), 1500), MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView"));
            Assert.Equal(food, ElviTix.Manager.BagData.Instance.CountItem(5004));
            // the ghost's level-up window closes itself after 2.5 s; left open, a later level-up reuses it
            Assert.True(MainCity.Run(() => LeveUpWindow.levelState == 0 && !MainCity.IsOpen("LeveUpWindow"), 10000), MainCity.Do("windows"));
            ItemsEquipTests.PlayerLevel(account, level);
            // the other tests count the new player's three coin pouches: the product is taken back
            GameServer.Reward product = new GameServer.Reward(account);
            product.Item(5001, -3);
            TaskManager.PutReward(product.Message, false, null, "test");
            // its empty skill slot opens the skill panel on the re-roll, free for an empty slot: the
            // server draws a skill of the normal group (TableSpritePet 1, SpritePetSkill) and the slot shows it
            string panel = "GhostWindow/windows_Point/Skills/";
            MainCity.Click("GhostWindow/ghostView/skills/0__false");
            MainCity.Click(panel + "info/reset/m_BtnReset");
            // once its show's reels stop (they hold clicks while they spin), the panel hides
            System.Func<bool> shown = () => account.Ghosts[1].Skills[0] != 0 && !MainCity.IsOpen(panel + "roll")
                && MainCity.Do("show " + MainCity.CT + "GhostWindow/ghostView/skills/0__true").Contains("sprite=ghost_skill_" + account.Ghosts[1].Skills[0]);
            Assert.True(MainCity.Run(shown, 600), MainCity.Do("show " + MainCity.CT + "GhostWindow/windows_Point"));
            int skill = account.Ghosts[1].Skills[0];
            // a tap shows the skill; its re-roll takes the slot's two spirit food (no normal skill takes less) and draws another
            GameServer.Reward rerolls = new GameServer.Reward(account);
            rerolls.Item(5004, 2);
            TaskManager.PutReward(rerolls.Message, false, null, "test");
            food = ElviTix.Manager.BagData.Instance.CountItem(5004);
            MainCity.Click("GhostWindow/ghostView/skills/0__true");
            string name = MainToolkit.LookUpDictionary(ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.SpritePetSkill>(skill).SkillName);
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + panel + "info/inside/m_SkillName").Contains("\"" + name + "\""), 300), MainCity.Do("show " + MainCity.CT + panel));
            MainCity.Click(panel + "info/inside/m_BtnResetinfo");
            Assert.Contains("/2[-]\"", MainCity.Do("show " + MainCity.CT + panel + "info/reset/common/m_Label"));
            MainCity.Click(panel + "info/reset/m_BtnReset");
            Assert.True(MainCity.Run(() => account.Ghosts[1].Skills[0] != skill && ElviTix.Manager.BagData.Instance.CountItem(5004) == food - 2, 300), account.Ghosts[1].Skills[0].ToString());
            skill = account.Ghosts[1].Skills[0];
            Assert.True(MainCity.Run(shown, 600), MainCity.Do("show " + MainCity.CT + "GhostWindow"));
            // back in the spirits' house, then the city
            MainCity.Click("GhostWindow/DefaultCloseButton");
            MainCity.Click("SpriteMainWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300), MainCity.Do("windows"));
            // the skill is kept for the next login
            MainCity.LogInAgain();
            Assert.True(MainCity.Run(() => DataManager.instance.ghostData.getById(1).getSkill(0)?.id == skill, 300));
        }

        [Fact]
        public void TenSteelShardsComposeASteelSwordFromTheBag()
        {
            MainCity.Enter();
            GameServer.Account account = Account();
            // ten steel shards (a new player's), whatever the other tests left, and the coins
            GameServer.Reward shards = new GameServer.Reward(account);
            shards.Item(6101, 10 - account.Count(6101));
            TaskManager.PutReward(shards.Message, false, null, "test");
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 100);
            int swords = System.Linq.Enumerable.Count(account.Equips.Values, e => e.EquipId == 6002);
            MainCity.Click("MainWindow/m_Btn2");
            MainCity.Click("BagWindow/Scroll/m_Grid/equip_fragment[6101]");
            MainCity.Click("BagWindow/compose");
            // the compose page asks what Compose 3 asks: ten shards and 100 coins
            string page = "UpGradeWindow/m_HeroUpGradeRoot/mUpgradeCompose/";
            Assert.True(MainCity.WaitFor(page + "m_UpGradeBtn_True", 300), MainCity.Do("show " + MainCity.CT + page));
            Assert.Contains("10/10", MainCity.Do("show " + MainCity.CT + page + "Uses/Use1"));
            // the sword's first attribute, by name (AffixModel 6002) and value
            Assert.Matches("m_TxtComposeAttName1 text=\"Physical attack\"\\s+m_TxtComposeAttValue1 text=\"\\[fff800\\][1-9]", MainCity.Do("show " + MainCity.CT + page));
            int coins = (int)PlayerManager.GetInstance().nGold;
            MainCity.Click(page + "m_UpGradeBtn_True");
            Assert.True(MainCity.Run(() => System.Linq.Enumerable.Count(account.Equips.Values, e => e.EquipId == 6002) == swords + 1, 300));
            Assert.Equal(0, account.Count(6101));
            Assert.True(MainCity.Run(() => ElviTix.Manager.BagData.Instance.CountItem(6101) == 0, 300));
            Assert.Equal(coins - 100, (int)PlayerManager.GetInstance().nGold);
            // the page goes back to the bag by itself, the new sword in it (a kind broken up alone, PROTOTYPE 2)
            Assert.True(MainCity.Run(() => MainCity.IsOpen("BagWindow") && !MainCity.IsOpen("UpGradeWindow"), 3000), MainCity.Do("windows"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "BagWindow/Scroll/m_Grid").Contains("equipment[6002]"), 300), MainCity.Do("show " + MainCity.CT + "BagWindow/Scroll/m_Grid"));
            MainCity.Click("BagWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void SoulStonesOfAHeroAtTheTopStarAreTradedForHeroSoulsFromTheBag()
        {
            MainCity.Enter();
            GameServer.Account account = Account();
            // hero 2 has reached the top star (5) on the server and joins the client; twenty of its
            // stones come to both, as a reward does
            account.Heroes[2] = new GameServer.Hero { Id = 2, Star = 5 };
            MainToolkit.GetInstance().Request(PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetHeroInfo), com.elvitix.mo.message.MessageID.SCGetHeroInfoRet);
            Assert.True(MainCity.Run(() => HeroManager.GetInstance().GetUnlockedActor(2) != null, 300));
            GameServer.Reward stones = new GameServer.Reward(account);
            stones.Item(100002, 20 - account.Count(100002));
            TaskManager.PutReward(stones.Message, false, null, "test");
            MainCity.Click("MainWindow/m_Btn2");
            MainCity.Click("BagWindow/Scroll/m_Grid/hero_fragment[100002]");
            MainCity.Click("BagWindow/exchangeFrag");
            // HeroSoul 2: ten stones a soul; all twenty stones make two souls, none left
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "HeroRedeem/containNum").Contains("\"2\""), 300), MainCity.Do("show " + MainCity.CT + "HeroRedeem"));
            Assert.Contains("\"0\"", MainCity.Do("show " + MainCity.CT + "HeroRedeem/afterExchangeNum"));
            MainCity.Click("HeroRedeem/confirmBtn");
            Assert.True(MainCity.Run(() => ElviTix.Manager.BagData.Instance.CountItem(864) == 2, 300));
            Assert.Equal(0, ElviTix.Manager.BagData.Instance.CountItem(100002));
            Assert.Equal(2, account.Count(864));
            Assert.Equal(0, account.Count(100002));
            Assert.True(MainCity.WaitFor("BagWindow", 300) && !MainCity.IsOpen("HeroRedeem"), MainCity.Do("windows"));
            MainCity.Click("BagWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            account.Heroes.Remove(2);
            HeroManager.GetInstance().m_Heros.Remove(2);
        }

        /// <summary>The bag offers the exchange only for a hero at the top star; the window trades
        /// whole souls, at most what the stones make and at least one.</summary>
        [Fact]
        public void TheFragmentExchangeIsOfferedAtTheTopStarOnlyAndCountsWholeSouls()
        {
            MainCity.Enter();
            GameServer.Account account = Account();
            account.Heroes[2] = new GameServer.Hero { Id = 2, Star = 4 };
            MainToolkit.GetInstance().Request(PacketDistributed.CreatePacket(com.elvitix.mo.message.MessageID.CSGetHeroInfo), com.elvitix.mo.message.MessageID.SCGetHeroInfoRet);
            Assert.True(MainCity.Run(() => HeroManager.GetInstance().GetUnlockedActor(2) != null, 300));
            int before = account.Count(100002);
            GameServer.Reward stones = new GameServer.Reward(account);
            stones.Item(100002, 25 - before);
            TaskManager.PutReward(stones.Message, false, null, "test");
            string item = "BagWindow/Scroll/m_Grid/hero_fragment[100002]";
            MainCity.Click("MainWindow/m_Btn2");
            MainCity.Click(item);
            // one star short of the top: the stones still serve the hero, no exchange
            Assert.False(MainCity.IsOpen("BagWindow/exchangeFrag"), MainCity.Do("show " + MainCity.CT + "BagWindow/exchangeFrag"));
            MainCity.Click("BagWindow/DefaultCloseButton");
            HeroManager.GetInstance().GetUnlockedActor(2).mnQualityLevel = 5;
            MainCity.Click("MainWindow/m_Btn2");
            MainCity.Click(item);
            MainCity.Click("BagWindow/exchangeFrag");
            // 25 stones at ten a soul: two souls, five left; fewer goes down to one, more stops at two
            System.Func<string> counts = () => MainCity.Do("show " + MainCity.CT + "HeroRedeem/containNum") + MainCity.Do("show " + MainCity.CT + "HeroRedeem/afterExchangeNum");
            Assert.True(MainCity.Run(() => counts().Contains("\"2\"") && counts().Contains("\"5\""), 300), counts());
            MainCity.Click("HeroRedeem/cutBtn");
            MainCity.Click("HeroRedeem/cutBtn");
            Assert.True(counts().Contains("\"1\"") && counts().Contains("\"15\""), counts());
            MainCity.Click("HeroRedeem/addBtn");
            MainCity.Click("HeroRedeem/addBtn");
            Assert.True(counts().Contains("\"2\"") && counts().Contains("\"5\""), counts());
            MainCity.Click("HeroRedeem/cancelBtn");
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("HeroRedeem"), 300), MainCity.Do("windows"));
            Assert.Equal(25, account.Count(100002));
            MainCity.Click("BagWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            stones = new GameServer.Reward(account);
            stones.Item(100002, before - 25);
            TaskManager.PutReward(stones.Message, false, null, "test");
            account.Heroes.Remove(2);
            HeroManager.GetInstance().m_Heros.Remove(2);
        }
    }
}
