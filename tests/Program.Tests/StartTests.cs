using Xunit;

namespace Program.Tests
{
    /// <summary>The start: launch, login and the main city (issue: the start).</summary>
    public class StartTests
    {
        [Fact]
        public void NewPlayerLogsInAndReachesTheMainCity()
        {
            MainCity.Enter();
            Assert.True(MainCity.IsOpen("MainWindow"));
            Assert.Contains(MainCity.CT + "MainWindow", MainCity.Do("windows"));
            // The main city shows the name and level the server stand-in sent, and the player's coins
            // and energy (which other tests may have spent by now).
            string main = null;
            MainCity.Run(() => (main = MainCity.Do("show " + MainCity.CT + "MainWindow")).Contains("name text=\"" + MainCity.PlayerName + "\""), 300);
            Assert.Contains("name text=\"" + MainCity.PlayerName + "\"", main);
            Assert.Contains("lvLabel text=\"1\"", main);
            main = MainCity.Do("show " + MainCity.CT + "MainWindow");
            Assert.Contains("coinLabel text=\"" + (int)PlayerManager.GetInstance().coin + "\"", main);
            Assert.Contains("energyLabel text=\"" + (int)PlayerManager.GetInstance().energy + "\"", main);
        }
    }
}
