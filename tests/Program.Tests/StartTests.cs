using com.elvitix.mo.message;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>The start: launch, login and the main city.</summary>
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
            Assert.Contains("lvLabel text=\"" + (int)PlayerManager.GetInstance().level + "\"", main);
            main = MainCity.Do("show " + MainCity.CT + "MainWindow");
            Assert.Contains("coinLabel text=\"" + (int)PlayerManager.GetInstance().coin + "\"", main);
            Assert.Contains("energyLabel text=\"" + (int)PlayerManager.GetInstance().energy + "\"", main);
            // the client's reckoning of the server's time, from the time the server sent at login on
            // its real-time clock, keeps to the server's clock over the frames run since
            Assert.InRange(DataManager.Instance.mTimeData.mServerTime - System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), -1000L, 1000L);
        }

        // The city's bars: the rolling notice shows the server's notice (sent as the chat link
        // opens), the mini chat the last chat line (one of the server's own players in the world
        // channel); the version button opens the version window.
        [Fact]
        public void TheCityShowsTheRollingNoticeTheLastChatLineAndTheVersion()
        {
            MainCity.Enter();
            MainCity.Server.Announce(MainCity.Server.Accounts.ByNickName(MainCity.PlayerName));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "RollingNoticeWindow/m_NoticeLabel").Contains("\"" + MainCity.Server.RollingNoticeText + "\""), 300));
            GameServer.Account other = MainCity.Server.Accounts.Others()[0];
            lock (MainCity.Server.Accounts)
                Assert.True(MainCity.Server.Say(other, (int)ChatData.ChatType.World, 0, ChatData.makeSimpleMessage("hello city")));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "ChatMiniWindow/m_LastMsgLabel").Contains("\"" + other.Player.NickName + ": hello city\""), 300));
            MainCity.Click("MainWindow/m_BtnChat");
            Assert.True(MainCity.WaitFor("VersionShowWindow", 300), MainCity.Do("windows"));
            Assert.Equal("1.0", GameDefines.GetInstance().VERSION);
            MainCity.Click("VersionShowWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
        }

        const string Dialog = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/m_BtnGrid/";

        /// <summary>Answers the open dialog with its button (btn1: yes).</summary>
        public static void Answer(string button)
        {
            Assert.True(MainCity.Run(() => UICamera.FindPath(Dialog + button) != null, 300), "no dialog");
            MainCity.Run(() => false, 50);
            Assert.Equal("clicked " + Dialog + button, MainCity.Do("click " + Dialog + button));
        }

        // The city's top bar buys coins and energy: each buy dialog (MsgConfig 176, 5063) is
        // confirmed, and the server takes 10 diamonds for 1000 coins or 60 energy (ShopGoods 1, 2).
        [Fact]
        public void CoinsAndEnergyAreBoughtFromTheMainCity()
        {
            MainCity.Enter();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            MainCity.AtLeast(PlayerAttType.player_diamond, 20);
            lock (MainCity.Server.Accounts)
            {
                me.Currencies[(int)PlayerAttType.player_energy] = 10;
                // counted from now, none comes back on the server's clock while the test counts it
                me.EnergyFrom = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(me, (int)PlayerAttType.player_energy), true);
            }
            long diamonds = me.Currency((int)PlayerAttType.player_diamond), coins = me.Currency((int)PlayerAttType.player_coin);
            MainCity.Click("MainWindow/m_PlayerView/moreCoinBtn");
            // the dialog's buttons read their own words (Dictionary 240001 by the button's bit)
            Assert.True(MainCity.Run(() => MainCity.Do("show " + Dialog + "btn1").Contains("text=\"Yes\""), 300), MainCity.Do("show " + Dialog));
            Assert.Contains("text=\"No\"", MainCity.Do("show " + Dialog + "btn0"));
            Answer("btn1");
            Assert.True(MainCity.Run(() => (long)PlayerManager.GetInstance().coin == coins + 1000, 300), "coins " + PlayerManager.GetInstance().coin);
            MainCity.Click("MainWindow/m_PlayerView/moreEnergyBtn");
            Answer("btn1");
            Assert.True(MainCity.Run(() => (int)PlayerManager.GetInstance().energy == 70, 300), "energy " + PlayerManager.GetInstance().energy);
            Assert.Equal(diamonds - 20, me.Currency((int)PlayerAttType.player_diamond));
            // the diamonds spent are given back for the other tests of the shared game
            MainCity.AtLeast(PlayerAttType.player_diamond, diamonds);
        }
    }
}
