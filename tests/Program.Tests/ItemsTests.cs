using Xunit;

namespace Program.Tests
{
    /// <summary>Heroes, bag, equipment, gems, artifacts and pets (issue: items), from the main city.</summary>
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
            MainCity.Click(HeroList + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        [Fact]
        public void HeroDetailShowsTheHerosLevelAndName()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Btn3");
            MainCity.Click(HeroList + "Scroll/m_Grid/E_1");
            Assert.True(MainCity.WaitFor("HeroDetailWindow", 300), MainCity.Do("windows"));
            MainCity.Run(() => false, 50);
            Assert.Contains("\"Lv1\"", MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_HeroLevel"));
            Assert.Contains("\"Knight\"", MainCity.Do("show " + MainCity.CT + "HeroDetailWindow/m_HeroName"));
            MainCity.Click("HeroDetailWindow/DefaultCloseButton");
            MainCity.Click(HeroList + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }
    }
}
