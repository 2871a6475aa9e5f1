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
            // The main city shows the name, level, coins and energy the server stand-in sent.
            string main = null;
            MainCity.Run(() => (main = MainCity.Do("show " + MainCity.CT + "MainWindow")).Contains("name text=\"" + MainCity.PlayerName + "\""), 300);
            Assert.Contains("name text=\"" + MainCity.PlayerName + "\"", main);
            Assert.Contains("lvLabel text=\"1\"", main);
            Assert.Contains("coinLabel text=\"1000\"", main);
            Assert.Contains("energyLabel text=\"60\"", main);
        }
    }
}
