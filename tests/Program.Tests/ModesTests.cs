using Xunit;

namespace Program.Tests
{
    /// <summary>The game modes from the main city's buildings (issue: modes).</summary>
    public class ModesTests
    {
        const string Chapter1 = "FightFBWindow/scrollPage/itemMount/Chapter1(Clone)/normal/";

        [Fact]
        public void CampaignMapShowsTheFirstCopyOpenTheNextLockedAndOpensTheCopysInfo()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/Campaign");
            Assert.True(MainCity.WaitFor(Chapter1 + "1/FBItem(Clone)/bossPass/bossOpenIcon", 600), MainCity.Do("windows"));
            Assert.True(MainCity.IsOpen(Chapter1 + "2/FBItem(Clone)/bossPass/bossLockIcon"));
            Assert.False(MainCity.IsOpen(Chapter1 + "2/FBItem(Clone)/bossPass/bossOpenIcon"));

            MainCity.Click(Chapter1 + "1/FBItem(Clone)/bossPass/bossOpenIcon");
            Assert.True(MainCity.WaitFor("FightFBViewWindow", 600));
            // not played yet: no star won
            Assert.False(MainCity.IsOpen("FightFBViewWindow/stars/0"));
            MainCity.Click("FightFBViewWindow/DefaultCloseButton");
            MainCity.Click("FightFBWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 600));
        }
    }
}
