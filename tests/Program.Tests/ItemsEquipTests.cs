using Xunit;

namespace Program.Tests
{
    /// <summary>Equipment, gems and artifacts (issue: items), from the main city.</summary>
    public class ItemsEquipTests
    {
        const string Detail = "HeroDetailWindow/";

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
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + Detail + "Equip1/LvNum").Contains("Lv1") && !MainCity.IsOpen("BagWindow"), 500), MainCity.Do("windows"));
            Assert.Equal(6002, HeroManager.GetInstance().GetUnlockedActor(1).equips[0].itemID);
            MainCity.Click(Detail + "DefaultCloseButton");
            MainCity.Click("HeroListWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }
    }
}
