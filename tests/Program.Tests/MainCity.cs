using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The client as a player starts it: the Launch scene (start/) against the server stand-in run
    /// in-process, an unknown account refused, quick login with a new account, the server list, a
    /// new player's name (an empty one refused first), the prologue's fight, and the
    /// main city. It starts once for the test run; job tests go on from the main city with the
    /// typed commands that start/ reads (click, type, show, windows).
    /// </summary>
    public static class MainCity
    {
        public const string CT = "UI_Root/WinRoot/CT/";
        public const string PlayerName = "Tester";
        static bool s_Entered;
        /// <summary>The heroes who fought the prologue, and what its end story showed.</summary>
        public static System.Collections.Generic.List<int> PrologueHeroes;
        public static string PrologueEnd = "";
        /// <summary>The server stand-in the game runs against (its own players speak in chat).</summary>
        public static GameServer.Server Server;

        public static void Enter()
        {
            if (s_Entered) return;
            Environment.SetEnvironmentVariable("GAME_DATA", Path.Combine(Path.GetTempPath(), "gamedata-" + Guid.NewGuid().ToString("N")));
            GameServer.Server server = Server = GameServer.Server.Start(0, 0);
            Assert.NotNull(Start.Program.Launch(server.Url));
            Click("WelcomeWindow/clickToEnterGameButton");
            // An account and password the server does not know are answered by the login error view.
            Type("LoginWindow/channelInput", "nobody");
            Type("LoginWindow/userNameInput", "wrong");
            Click("LoginWindow/otherLoginBtn");
            Assert.True(Run(() => IsOpen("LoginWindow/errorView"), 300), "no login error view");
            Click("LoginWindow/errorNoBtn");
            Click("LoginWindow/quickLoginBtn");
            Click("NoticeBoardWindow/closeButton");
            Click("ServerSelectWindow/m_BtnLogin");
            // An empty name is refused with the note the code shows for it; a typed one is taken.
            Type("CreateNameWindow/nameInput/m_Label", "");
            Click("CreateNameWindow/okBtn");
            Assert.True(Run(() => Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("text=\"Enter a name\""), 30));
            Type("CreateNameWindow/nameInput/m_Label", PlayerName);
            Click("CreateNameWindow/okBtn");
            // After the title video a new player fights the prologue (DungeonSchedule 19) with the heroes
            // Battle/Story_Battle_Object lends; its end story leads on to the city.
            Assert.True(WaitFor("BattleWindow", 3000), "no prologue; windows: " + Do("windows"));
            PrologueHeroes = HeroManager.GetInstance().m_HeroList.ConvertAll(h => h.m_ActorData.id);
            const string talk = "UI_Root/WinRoot/CT1/SitcomDilalogWindow";
            Func<bool> shown = () => UICamera.FindPath(talk) != null && UICamera.FindPath(talk).activeInHierarchy;
            Assert.True(Run(shown, 3000), "the prologue did not end in its story; windows: " + Do("windows"));
            for (int i = 0; i < 20 && Run(shown, 10); i++)
            {
                PrologueEnd += Do("show " + talk);
                Do("click " + talk);
            }
            // A new player's first entry opens the guide (guide 800) over the city: its finger on the
            // campaign, whose click goes on to the map; the player goes back to the city.
            Assert.True(WaitFor("GuideWindow", 3000), "the guide did not open; windows: " + Do("windows"));
            // the guide looks for its control every half second of real time before it shows the finger
            Assert.True(Run(() => GuideSystem.Instance.DetectFlag, 3000), "the guide's finger did not show");
            Click("MainWindow/m_Town/Campaign");
            Assert.True(WaitFor("FightFBWindow", 600), "no map; windows: " + Do("windows"));
            Assert.True(Run(() => !IsOpen("GuideWindow"), 100), "the guide stays");
            Click("FightFBWindow/DefaultCloseButton");
            // Not signed in today, the city opens the sign-in window over itself (once a login): the
            // player signs today's day (the month's first for a new player) and closes it.
            Assert.True(WaitFor("SignInWindow", 3000), "the main city did not open; windows: " + Do("windows"));
            Click("SignInWindow/gridPanel/signGrid/0/1/Day(Clone)/signBt");
            Assert.True(Run(() => PlayerManager.GetInstance().IsSignedToday, 300), "not signed in");
            Assert.True(Run(() => IsOpen("SignInWindow/gridPanel/signGrid/0/1/Day(Clone)/signedMark"), 300), "the signed day is not marked");
            Click("SignInWindow/DefaultCloseButton");
            Assert.True(WaitFor("MainWindow", 300), "the main city did not open; windows: " + Do("windows"));
            s_Entered = true;
        }

        /// <summary>A copy not yet won tells its story as its fight begins: the player clicks each
        /// dialog through (a click shows its line whole, the next goes on) until the fight is on.</summary>
        public static void Story()
        {
            const string talk = "UI_Root/WinRoot/CT1/SitcomDilalogWindow";
            Func<bool> shown = () => UICamera.FindPath(talk) != null && UICamera.FindPath(talk).activeInHierarchy;
            Assert.True(Run(() => shown() || BattleSceneManager.GetInstance().IsFighting(), 900), "the fight did not begin; windows: " + Do("windows"));
            for (int i = 0; i < 20 && Run(shown, 10); i++)
            {
                Do("click " + talk);
            }
            Assert.True(Run(() => BattleSceneManager.GetInstance().IsFighting(), 600), "the fight did not go on");
        }

        /// <summary>Other tests of the shared game spend the player's currencies: the account holds
        /// at least AMOUNT of the type on the server, and the client counts it as a reply tells it.</summary>
        public static void AtLeast(com.elvitix.mo.message.PlayerAttType type, long amount)
        {
            GameServer.Account me = Server.Accounts.ByNickName(PlayerName);
            lock (Server.Accounts)
            {
                me.Currencies[(int)type] = Math.Max(me.Currency((int)type), amount);
                // energy comes back on the server's clock: counted from now, none comes back while a test counts it
                if (type == com.elvitix.mo.message.PlayerAttType.player_energy) me.EnergyFrom = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                HeroToolkit.SetPlayerAttribute(GameServer.Server.PlayerAttribute(me, (int)type), true);
            }
        }

        /// <summary>Artifact 2 (a pet) that a test lent the player taken back on the server and the
        /// client: the other tests play a new player, artifact 1 alone.</summary>
        public static void TakeArtifact2Back(GameServer.Account account)
        {
            lock (Server.Accounts) account.Artifacts.Remove(2);
            Artifact[] held = (Artifact[])typeof(ArtifactManager).GetField("cachedArtifacts", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ArtifactManager.Instance);
            held[1] = new Artifact(2, 1, 1);
        }

        /// <summary>From the main city, the player logs out and in again (quick login, the last
        /// server) and is back in the main city.</summary>
        public static void LogInAgain()
        {
            Click("MainWindow/m_Btn7");
            Click("UserAlterWindow/BtnLogout");
            Click("WelcomeWindow/clickToEnterGameButton");
            Click("LoginWindow/quickLoginBtn");
            Click("NoticeBoardWindow/closeButton");
            Click("ServerSelectWindow/m_BtnLogin");
            Assert.True(WaitFor("MainWindow", 3000), Do("windows"));
        }

        /// <summary>A typed command, as start/ takes it from standard input; a click waits out the
        /// buttons' click throttle (ButtonAgent drops a click within 0.2 s of real time of the last).</summary>
        public static string Do(string command)
        {
            if (command.StartsWith("click ")) Run(() => !ButtonAgent.CanTouchEnter, 600);
            return UICamera.Execute(command);
        }

        /// <summary>Waits until the window (a child of CT) is open and has settled (its open and
        /// its first requests take some frames), then clicks PATH under CT.</summary>
        public static void Click(string path)
        {
            Ready(path);
            // a control the window shows, or a row it builds, once the server's answer is in (later on a busy machine)
            string answer = null;
            Run(() => !(answer = Do("click " + CT + path)).StartsWith("inactive: ") && !answer.StartsWith("no object: "), 1500);
            Assert.Equal("clicked " + CT + path, answer);
        }

        static void Ready(string path)
        {
            string window = path.Split('/')[0];
            Assert.True(WaitFor(window, 1500), window + " did not open; windows: " + Do("windows"));
            Run(() => false, 100);
        }

        /// <summary>Types TEXT into the input at PATH under CT (the device keyboard for the game's own inputs).</summary>
        public static void Type(string path, string text)
        {
            Ready(path);
            Assert.StartsWith("typed " + CT + path, Do("type " + CT + path + " " + text));
            Run(() => false, 5);
        }

        /// <summary>Runs frames until the window (a child of CT) is open and active.</summary>
        public static bool WaitFor(string window, int frames)
        {
            return Run(() => IsOpen(window), frames);
        }

        /// <summary>Runs frames, 2 ms apart as start/ does so that the server's replies arrive,
        /// until done() is true; false if the frames ran out.</summary>
        public static bool Run(Func<bool> done, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                if (done()) return true;
                ClickThroughGuide();
                DeclinePouches();
                EngineLoop.Frame();
                System.Threading.Thread.Sleep(2);
            }
            return done();
        }

        /// <summary>A guide that a fight shows (the game stopped, its finger on a control) is
        /// clicked through as a player would, so that no test waits on it.</summary>
        static void ClickThroughGuide()
        {
            GameObject target = SitcomSystem.Instance.getParam("target") as GameObject;
            if (GuideSystem.Instance.isGuiding() && target != null && IsOpen("GuideWindow"))
            {
                UICamera.Execute("click " + UICamera.PathOf(target.transform));
            }
        }

        /// <summary>A shop opened with coin pouches in the bag offers to open them (MsgConfig 115)
        /// once the dialog can show: the player declines, and the pouches stay for the tests that
        /// count them.</summary>
        static void DeclinePouches()
        {
            const string Offer = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer/";
            GameObject text = UICamera.FindPath(Offer + "m_LabelTextContent");
            if (text != null && text.activeInHierarchy && text.GetComponent<UILabel>().text.StartsWith("Open your pouches"))
            {
                Do("click " + Offer + "m_BtnGrid/btn0");
            }
        }

        public static bool IsOpen(string window)
        {
            GameObject go = UICamera.FindPath(CT + window);
            return go != null && go.activeInHierarchy;
        }
    }
}
