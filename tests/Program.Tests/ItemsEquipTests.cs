using ElviTix.Manager;
using Xunit;

namespace Program.Tests
{
    /// <summary>Equipment, gems and artifacts (issue: items), from the main city.</summary>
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
            MainCity.Click("BagWindow/equip");
            // the server's answer takes the bag back to the hero, who wears it
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + Detail + "Equip1/LvNum").Contains("Lv0") && !MainCity.IsOpen("BagWindow"), 500), MainCity.Do("windows"));
            Assert.Equal(6002, HeroManager.GetInstance().GetUnlockedActor(1).equips[0].itemID);
            MainCity.Click(Detail + "DefaultCloseButton");
            MainCity.Click("HeroListWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void TheForgeRaisesTheHelmOneLevelForAStoneAndCoins()
        {
            MainCity.Enter();
            int coins = (int)PlayerManager.GetInstance().nGold;
            int stones = BagData.Instance.CountItem(5003);
            // the upgrade window opens on the forging page; the hero's helm (never enhanced) is picked
            // from the heroes' list (a grid item a hero, named by its id and level; a slot's name tells
            // whether its piece can go on)
            MainCity.Click("MainWindow/m_BtnPatch");
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(1);
            string slot = "UpGradeWindow/mTransHeroList/Scroll/m_Grid/" + MainToolkit.NameAs(hero.mHeroID, hero.mLevel) + "/equip2_";
            MainCity.Click(slot + "True");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + Forge + "m_TxtOldLv").Contains("\"Lv0\""), 300),
                MainCity.Do("show " + MainCity.CT + Forge + "m_TxtOldLv"));
            MainCity.Click(Forge + "m_EquipBtn");
            // the reply's level shows on the slot; EquipmentLevelUp row 0: one stone, 100 coins
            System.Func<string> shown = () => MainCity.Do("show " + MainCity.CT + slot + "False/Lv") + MainCity.Do("show " + MainCity.CT + slot + "True/Lv");
            Assert.True(MainCity.Run(() => shown().Contains("\"Lv1\""), 1000), shown());
            Assert.Equal(stones - 1, BagData.Instance.CountItem(5003));
            Assert.Equal(coins - 100, (int)PlayerManager.GetInstance().nGold);
            MainCity.Click("UpGradeWindow/mBtnMainClose");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void TheMosaicPageSetsARubyInTheHelmsFirstSocket()
        {
            MainCity.Enter();
            int rubies = BagData.Instance.CountItem(7001);
            // the mosaic tab opens on the helm (the worn piece with sockets); its first socket opens the gem choice
            MainCity.Click("MainWindow/m_BtnPatch");
            MainCity.Click("UpGradeWindow/Funcs/Mosaic");
            MainCity.Click("UpGradeWindow/m_GemInlay/Gems/Gem1");
            Assert.True(MainCity.WaitFor("GemPlanWindow", 300), MainCity.Do("windows"));
            MainCity.Click("GemPlanWindow/Scroll/m_Grid/999_7001");
            MainCity.Click("GemPlanWindow/btnEquip");
            // the server's answer sets the ruby in the socket, whose text now tells its effect
            System.Func<string> socket = () => MainCity.Do("show " + MainCity.CT + "UpGradeWindow/m_GemInlay/Gems/Gem1");
            Assert.True(MainCity.Run(() => socket().Contains("+") && !MainCity.IsOpen("GemPlanWindow"), 500), socket() + MainCity.Do("windows"));
            Assert.Equal(rubies - 1, BagData.Instance.CountItem(7001));
            MainCity.Click("UpGradeWindow/mBtnMainClose");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }
    }
}
