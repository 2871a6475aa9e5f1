using Xunit;

namespace Program.Tests
{
    /// <summary>Screen and touch through the NGUI stand-in (part ngui): a typed click reaches a game window's
    /// own button as NGUI delivers it.</summary>
    public class NGUITests
    {
        [Fact]
        public void ClickOnTheMainCityDrawerSwitchFoldsAndUnfoldsTheDrawer()
        {
            MainCity.Enter();
            // The main window opens its drawer in its Start (it clicks the switch once); a test before
            // may have folded it.
            bool open = MainCity.IsOpen("MainWindow/m_Btn2");

            // The click runs the switch's tween, then its handlers show or hide the drawer's buttons.
            MainCity.Click("MainWindow/m_DrawerSwitch");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("MainWindow/m_Btn2") != open, 100), MainCity.Do("show " + MainCity.CT + "MainWindow/m_Btn2"));
            Assert.Equal(!open, MainCity.IsOpen("MainWindow/m_Btn3"));
            Assert.StartsWith(open ? "m_Btn2 (inactive)" : "m_Btn2\n", MainCity.Do("show " + MainCity.CT + "MainWindow/m_Btn2"));

            // A second click puts it back as it was.
            MainCity.Click("MainWindow/m_DrawerSwitch");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("MainWindow/m_Btn2") == open, 100));
            Assert.Equal(open, MainCity.IsOpen("MainWindow/m_Btn3"));
        }
    }
}
