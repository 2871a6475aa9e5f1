using Xunit;

namespace Program.Tests
{
    /// <summary>Screen and touch through the NGUI stand-in (part ngui): a typed click reaches a game window's
    /// own button as NGUI delivers it.</summary>
    public class NGUITests
    {
        [Fact]
        public void ClickOnTheMainCityDrawerClosesAndOpensIt()
        {
            MainCity.Enter();
            string bag = MainCity.CT + "MainWindow/m_Btn2";
            // The main window starts with its drawer open (its Start clicks the switch once).
            Assert.True(MainCity.Run(() => MainCity.Do("show " + bag).StartsWith("m_Btn2\n"), 100), MainCity.Do("show " + bag));

            // The click runs the switch's tween, then its handler hides the drawer's buttons.
            MainCity.Click("MainWindow/m_DrawerSwitch");
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("MainWindow/m_Btn2"), 100));
            Assert.StartsWith("m_Btn2 (inactive)", MainCity.Do("show " + bag));
            Assert.False(MainCity.IsOpen("MainWindow/m_Btn3"));

            // A second click opens it again, as the main city was.
            MainCity.Click("MainWindow/m_DrawerSwitch");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("MainWindow/m_Btn2"), 100));
            Assert.True(MainCity.IsOpen("MainWindow/m_Btn3"));
        }
    }
}
