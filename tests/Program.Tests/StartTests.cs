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
        }
    }
}
