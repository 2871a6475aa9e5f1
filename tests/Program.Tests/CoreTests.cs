using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Core: the rules that the start flow rests on.
    /// </summary>
    public class CoreTests
    {
        const string Alter = "UserAlterWindow/";

        static void OpenPlayerWindow()
        {
            MainCity.Click("MainWindow/m_Btn7");
            Assert.True(MainCity.WaitFor("UserAlterWindow", 300));
            MainCity.Run(() => false, 20);
        }

        static void SubmitPlayerWindow(string name)
        {
            OpenPlayerWindow();
            MainCity.Do("type " + MainCity.CT + Alter + "m_InputName " + name);
            MainCity.Click(Alter + "m_Submmit");
            Assert.True(MainCity.WaitFor("MainWindow", 600), "submit did not go back; windows: " + MainCity.Do("windows"));
        }

        // The player's window (the head button of the main city) shows the player's id and level;
        // a new name goes to the server, and on its answer the main city shows it. The old name
        // is given back the same way.
        [Fact]
        public void PlayerWindow_ShowsThePlayer_ChangesTheName()
        {
            MainCity.Enter();
            string name = PlayerManager.GetInstance().name;
            OpenPlayerWindow();
            Assert.Contains("ID:" + PlayerManager.GetInstance().ID, MainCity.Do("show " + MainCity.CT + Alter + "PlayerIdLabel"));
            Assert.Contains("Lv:" + (int)PlayerManager.GetInstance().level, MainCity.Do("show " + MainCity.CT + Alter + "PlayerLevelLabel"));
            MainCity.Click(Alter + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));

            SubmitPlayerWindow("Renamed");
            Assert.Contains("\"Renamed\"", MainCity.Do("show " + MainCity.CT + "MainWindow/m_PlayerView/name"));
            SubmitPlayerWindow(name);
            Assert.Equal(name, PlayerManager.GetInstance().name);
        }

        static void Logout()
        {
            OpenPlayerWindow();
            MainCity.Click(Alter + "BtnLogout");
            Assert.True(MainCity.WaitFor("WelcomeWindow", 600));
            MainCity.Click("WelcomeWindow/clickToEnterGameButton");
        }

        // Logout from the player's window leaves the game for the login scene (the player's data
        // and the window history are dropped); a quick login comes back to the same player, on
        // the server picked from the list (a page of regions, then the region), which is kept
        // as this account's last server.
        [Fact]
        public void PlayerWindow_Logout_LeavesForLogin_QuickLoginComesBack()
        {
            MainCity.Enter();
            string name = PlayerManager.GetInstance().name;
            OpenPlayerWindow();
            MainCity.Click(Alter + "BtnLogout");
            Assert.True(MainCity.WaitFor("WelcomeWindow", 600));
            // with no platform SDK, the start screen still shows the base package's unzip progress (its thread's events)
            WelcomeWindow welcome = UICamera.FindPath(MainCity.CT + "WelcomeWindow").GetComponent<WelcomeWindow>();
            EventManager.Instance.pushEvent("UnzipEvent", new WelcomeWindow.UnzipEventValue(0.5f, 0));
            Assert.True(MainCity.Run(() => welcome.pencentLabel.text == "50.0%", 30), welcome.pencentLabel.text);
            MainCity.Click("WelcomeWindow/clickToEnterGameButton");
            Assert.False(UIStat.HasAnyFlags(UIStat.ISINGAME));
            MainCity.Click("LoginWindow/quickLoginBtn");
            MainCity.Click("NoticeBoardWindow/closeButton");
            const string List = "ServerSelectWindow/m_ServerListRoot/";
            MainCity.Click("ServerSelectWindow/m_BtnSelectServer");
            Assert.True(MainCity.IsOpen(List + "m_ServerGroups"));
            MainCity.Click(List + "m_ServerGroups/0");
            MainCity.Click(List + "m_ServerRegionTable/1");
            Assert.False(MainCity.IsOpen(List + "m_ServerGroups"));
            MainCity.Click("ServerSelectWindow/m_BtnLogin");
            Assert.True(MainCity.WaitFor("MainWindow", 3000), "windows: " + MainCity.Do("windows"));
            Assert.Equal(1, RecordManager.prefs.playerPrefs.GetInt(MainCity.Server.Accounts.ByNickName(MainCity.PlayerName).Name + ".server", 0));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "MainWindow/m_PlayerView/name").Contains("\"" + name + "\""), 300));
            Assert.True(UIStat.HasAnyFlags(UIStat.ISINGAME));
        }

        // The login window's account and password: a wrong password is answered by the login
        // error view, the password the account was registered with logs it in.
        [Fact]
        public void AccountLogin_RefusesAWrongPassword_TakesTheRegisteredOne()
        {
            MainCity.Enter();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            me.Password = "secret";
            Logout();
            MainCity.Type("LoginWindow/channelInput", me.Name);
            MainCity.Type("LoginWindow/userNameInput", "wrong");
            MainCity.Click("LoginWindow/otherLoginBtn");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("LoginWindow/errorView"), 300), "no login error view");
            MainCity.Click("LoginWindow/errorNoBtn");
            MainCity.Type("LoginWindow/userNameInput", "secret");
            MainCity.Click("LoginWindow/otherLoginBtn");
            MainCity.Click("NoticeBoardWindow/closeButton");
            MainCity.Click("ServerSelectWindow/m_BtnLogin");
            Assert.True(MainCity.WaitFor("MainWindow", 3000), "windows: " + MainCity.Do("windows"));
            Assert.Equal(me.Name, PlayerManager.GetInstance().Account);
        }

        // Renaming (the player's window's BtnAlter, FunctionOpen bit 0x40000000): an empty name is
        // refused with the note for it; a new one, confirmed (MsgConfig 362), costs ConstDefinition
        // 357's 100 diamonds on both sides. The old name is given back from the player's window.
        [Fact]
        public void RenameWindow_RefusesAnEmptyName_TakesThePriceOnBothSides()
        {
            MainCity.Enter();
            string name = PlayerManager.GetInstance().name;
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 100);
            long diamonds = me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_diamond);
            OpenPlayerWindow();
            MainCity.Click(Alter + "BtnAlter");
            MainCity.Type("RenameWindow/namePicker/m_Label", "");
            MainCity.Click("RenameWindow/_confirm");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("text=\"Enter a name\""), 60));
            MainCity.Type("RenameWindow/namePicker/m_Label", "Renamed2");
            MainCity.Click("RenameWindow/_confirm");
            StartTests.Answer("btn1");
            Assert.True(MainCity.Run(() => PlayerManager.GetInstance().name == "Renamed2", 300), "name " + PlayerManager.GetInstance().name);
            Assert.Equal(diamonds - 100, me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_diamond));
            Assert.Equal((int)(diamonds - 100), (int)PlayerManager.GetInstance().userdiamond);
            MainCity.Click(Alter + "DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 300));
            SubmitPlayerWindow(name);
            Assert.Equal(name, PlayerManager.GetInstance().name);
            // the diamonds spent are given back for the other tests of the shared game
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, diamonds);
        }

        // Head icons: the player's window lists the heads the server gives (player_heads: each
        // HeadList row); the one chosen is sent with the submit and kept by the server.
        [Fact]
        public void PlayerWindow_HeadIconChosen_IsKept()
        {
            MainCity.Enter();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            for (int head = 1; head >= 0; head--)
            {
                OpenPlayerWindow();
                MainCity.Click(Alter + "m_HeadIcons/" + head);
                MainCity.Click(Alter + "m_Submmit");
                Assert.True(MainCity.WaitFor("MainWindow", 600));
                Assert.True(MainCity.Run(() => PlayerManager.GetInstance().hericon == head, 300), "icon " + PlayerManager.GetInstance().hericon);
                Assert.Equal(head, me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_icon));
            }
        }

        // Message boxes: a name the server refuses (an empty one) is answered by the note the
        // player's window shows for it, over the main city; the name stays.
        [Fact]
        public void PlayerWindow_RefusedName_ShowsTheNote()
        {
            MainCity.Enter();
            string name = PlayerManager.GetInstance().name;
            SubmitPlayerWindow("");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("text=\"The name could not be changed\""), 60));
            Assert.Equal(name, PlayerManager.GetInstance().name);
        }

        // Settings: the sound switch of the player's window is kept (GConfig, PlayerPrefs) when it is
        // submitted, and switched back the same way.
        [Fact]
        public void PlayerWindow_SoundSwitch_IsSavedOnSubmit()
        {
            MainCity.Enter();
            bool sound = GConfig.sMusicEffect;
            for (int i = 1; i <= 2; i++)
            {
                OpenPlayerWindow();
                MainCity.Click(Alter + "m_ButtonSound");
                MainCity.Click(Alter + "m_Submmit");
                Assert.True(MainCity.WaitFor("MainWindow", 600));
                bool now = i == 1 ? !sound : sound;
                Assert.Equal(now, GConfig.sMusicEffect);
                Assert.Equal(now ? 1 : 0, UnityEngine.PlayerPrefs.GetInt("Setting.Sound", -1));
            }
        }

        // Energy comes back by ConstDefinition 5 (+1 each 6 minutes, up to the level's cap) on both
        // sides: the server counts it on its clock (moved here to 2 s before a tick), the main city's
        // EnergyTick from the time the server tells with the energy; when the city shows the energy
        // that copy 1 costs, the server takes its fight.
        [Fact]
        public void Energy_ComesBackOnBothSides_AndTheFightIsTakenWhenTheCityShowsIt()
        {
            MainCity.Enter();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            const int Energy = (int)com.elvitix.mo.message.PlayerAttType.player_energy;
            long held = me.Currency(Energy);
            int cost = GameServer.Tables.Get<ElviTix.TableUtility.DungeonSchedule>(1).energy;
            Assert.Equal(360f, EnergyTick.Step);
            lock (MainCity.Server.Accounts)
            {
                me.Currencies[Energy] = cost - 1;
                me.EnergyFrom = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 358000;
            }
            // the client asks for its energy (as when the game comes back to the front)
            EnergyTick.SyncEnergy();
            Assert.True(MainCity.Run(() => EnergyTick.Energy == cost - 1 && EnergyTick.TimeLeft > 0 && EnergyTick.TimeLeft <= 2f, 300), "energy " + EnergyTick.Energy + " in " + EnergyTick.TimeLeft);
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "MainWindow/m_PlayerView/energyLabel").Contains("\"" + cost + "\""), 3000), "energy " + EnergyTick.Energy);
            lock (MainCity.Server.Accounts) Assert.Equal(cost, me.Currency(Energy));
            // copy 1's fight, as the campaign's fight button asks for it
            DataManager.Instance.fbDataSelf.currInstanceID = (MyInt)1;
            HeroManager.GetInstance().bag.Clear();
            HeroManager.GetInstance().bag.Add(1);
            GGameLogic.reqEnterBattle();
            Assert.True(MainCity.WaitFor("BattleWindow", 600), "no battle; windows: " + MainCity.Do("windows"));
            lock (MainCity.Server.Accounts) Assert.Equal(0, me.Currency(Energy));
            MainCity.Story();
            SceneManager.GetInstance().loadScene("Main", null, true);
            Assert.True(MainCity.WaitFor("MainWindow", 1500), "no main city; windows: " + MainCity.Do("windows"));
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_energy, held);
        }

        // The main city opens the window that a notice left pending (WindowManager.onLevelWasLoaded
        // pops ShowWindow notices): first in, first out per type, a checked notice is not queued
        // twice, and clearing one type (a running guide drops them) keeps the others.
        [Fact]
        public void PendingWindowNotices_PopInOrder_CheckedOnce_ClearedByType()
        {
            NotifyData notify = new NotifyData();
            notify.addNotify(NotifyData.NotifyType.ShowWindow, "UserAlterWindow");
            notify.addNotify(NotifyData.NotifyType.UnlockFB, 5);
            notify.addNotify(NotifyData.NotifyType.ShowWindow, "ChatWindow");
            notify.addNotify(NotifyData.NotifyType.UnlockFB, 6, true);
            notify.addNotify(NotifyData.NotifyType.None, "never");

            Assert.Equal(1, notify.getNotifyCount(NotifyData.NotifyType.UnlockFB));
            Assert.Equal("ChatWindow", notify.getNotify<string>(NotifyData.NotifyType.ShowWindow, 1));
            Assert.Equal("UserAlterWindow", notify.popNotify<string>(NotifyData.NotifyType.ShowWindow));
            Assert.Equal("ChatWindow", notify.popNotify<string>(NotifyData.NotifyType.ShowWindow));
            Assert.Null(notify.popNotify<string>(NotifyData.NotifyType.ShowWindow));

            notify.addNotify(NotifyData.NotifyType.ShowWindow, "MainWindow");
            notify.clearNotify(NotifyData.NotifyType.ShowWindow);
            Assert.False(notify.containNotify(NotifyData.NotifyType.ShowWindow));
            Assert.True(notify.containNotify(NotifyData.NotifyType.UnlockFB));
        }

        // A badge named after the path of another (an equipment's "DemonPot.EquipLvUp.<id>" after its
        // ".<id>.<compose>" one) is a tip of its own: it stays when the longer one is taken away.
        [Fact]
        public void Tips_ANameSetAfterItsChild_StaysWhenTheChildIsTakenAway()
        {
            MainCity.Enter();
            TipView.TipManager.SetTip("T97.Equip.1", true);
            TipView.TipManager.SetTip("T97.Equip", true);
            TipView.TipManager.SetTip("T97.Equip.1", false);
            Assert.True(TipView.TipManager.HasTip("T97.Equip"));
            TipView.TipManager.SetTip("T97.Equip", false);
            Assert.False(TipView.TipManager.HasTip("T97"));
        }
    }
}
