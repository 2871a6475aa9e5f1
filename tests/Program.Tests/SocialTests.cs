using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Chat and mail (part social).</summary>
    public class SocialTests
    {
        const string Chat = "ChatWindow/";

        static void OpenChat()
        {
            MainCity.Enter();
            MainCity.Click("ChatMiniWindow");
            Assert.True(MainCity.WaitFor("ChatWindow", 500));
            MainCity.Run(() => false, 100);
        }

        static void CloseChat()
        {
            MainCity.Click(Chat + "m_BtnClose");
            Assert.True(MainCity.WaitFor("MainWindow", 500), MainCity.Do("windows"));
        }

        /// <summary>The guild building: the guild window when the player is in a guild, else the join window.</summary>
        static void OpenGuildBuilding()
        {
            MainCity.Enter();
            MainCity.Click("MainWindow/m_Town/Guild");
            Assert.True(MainCity.Run(() => MainCity.IsOpen("Sociaty") || MainCity.IsOpen("SociatyJoin"), 500));
        }

        /// <summary>The join window, the player in no guild: a guild that another test joined or made
        /// (they share one game) is left through the members window's quit button and its dialog.</summary>
        /// <summary>A guild of the player's own, out of any other, for its price (diamonds topped up on the server).</summary>
        static void CreateGuild(string name)
        {
            OpenGuildBuildingOutOfAnyGuild();
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 20);
            MainCity.Type("SociatyJoin/m_NewGangName/m_Label", name);
            MainCity.Type("SociatyJoin/m_NewGangPurpose/m_Label", "All welcome");
            MainCity.Click("SociatyJoin/m_BtnCreateGang");
            Assert.True(MainCity.WaitFor("Sociaty", 500));
        }

        [Fact]
        public void TheLeadersDeclarationAndJoinSettingsAreKeptAndShownAfterANewLogin()
        {
            CreateGuild("Heralds");
            GameServer.Account account = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            GameServer.Gang gang = MainCity.Server.Accounts.Gangs[account.GangId];
            // the declaration typed at the creation is kept and shown in the hall; the leader types a new one
            Assert.Equal("All welcome", gang.Declaration);
            MainCity.Click("Sociaty/Buildings/Hall");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "SociatyHall/getMmbMsg").Contains("\"All welcome\""), 300), MainCity.Do("show " + MainCity.CT + "SociatyHall/getMmbMsg"));
            Assert.False(MainCity.IsOpen("SociatyHall/getRename"));
            MainCity.Type("SociatyHall/getMmbMsg/m_Label", "Brave ones only");
            Assert.True(MainCity.Run(() => gang.Declaration == "Brave ones only", 300), gang.Declaration);
            CloseGuildWindow("SociatyHall");
            // the members' page sets the lowest level (10) and the verify toggle (off)
            OpenGuildBuilding();
            MainCity.Click("Sociaty/Buildings/Members");
            MainCity.Click("SociatyMember/setButton");
            MainCity.Type("SociatyMember/setPanel/levelInput/m_Label", "10");
            MainCity.Click("SociatyMember/setPanel/saveButton");
            Assert.True(MainCity.Run(() => gang.LimitLevel == 10 && gang.AutoJoin == 0, 300), gang.LimitLevel + " " + gang.AutoJoin);
            CloseGuildWindow("SociatyMember");
            // after a new login the guild's details bring both back
            MainCity.LogInAgain();
            OpenGuildBuilding();
            MainCity.Click("Sociaty/Buildings/Hall");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "SociatyHall/getMmbMsg").Contains("\"Brave ones only\""), 300), MainCity.Do("show " + MainCity.CT + "SociatyHall/getMmbMsg"));
            CloseGuildWindow("SociatyHall");
            OpenGuildBuilding();
            MainCity.Click("Sociaty/Buildings/Members");
            MainCity.Click("SociatyMember/setButton");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "SociatyMember/setPanel/levelInput").Contains("\"10\""), 300), MainCity.Do("show " + MainCity.CT + "SociatyMember/setPanel"));
            // made a member while they are open, the player's save is refused with its message (MsgConfig 183)
            ElviTix.Sociaty.GangMember mine = ElviTix.Sociaty.SociatyManager.instance.myMember;
            mine.ResetTilte(ElviTix.Sociaty.GangTitle.MEMBER);
            try
            {
                MainCity.Click("SociatyMember/setPanel/saveButton");
                Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("Only the president and vice presidents may change this"), 60));
            }
            finally { mine.ResetTilte(ElviTix.Sociaty.GangTitle.PRESIDENT); }
            CloseGuildWindow("SociatyMember");
        }

        static void OpenGuildBuildingOutOfAnyGuild()
        {
            OpenGuildBuilding();
            if (MainCity.IsOpen("Sociaty"))
            {
                MainCity.Click("Sociaty/Buildings/Members");
                MainCity.Click("SociatyMember/quitButton");
                // MsgConfig 142: no and yes.
                Assert.True(MainCity.Run(() => UICamera.FindPath(Dialog + "btn1") != null, 100));
                MainCity.Run(() => false, 100);
                Assert.Equal("clicked " + Dialog + "btn1", MainCity.Do("click " + Dialog + "btn1"));
                Assert.True(MainCity.WaitFor("MainWindow", 500));
                Assert.False(MainCity.IsOpen("Sociaty"));
                // Out of a guild, the tasks' guild condition (R32) reads 0.
                Assert.Equal(0, new SociatyVisitor("R32").GetData());
                MainCity.Click("MainWindow/m_Town/Guild");
            }
            // Without a guild the synced guild id is 0, so the join window opens.
            Assert.True(MainCity.WaitFor("SociatyJoin", 500));
        }

        const string DialogBox = "UI_Root/WinRoot/CT2/MsgDisplay/m_DlgDisplayer";
        const string Dialog = DialogBox + "/m_BtnGrid/";

        static void CloseGuildWindow(string window)
        {
            MainCity.Click(window + "/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("Sociaty", 500));
            MainCity.Click("Sociaty/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
        }

        [Fact]
        public void AGuildIsCreatedFromTheJoinWindowAndItsMembersWindowListsItsPresident()
        {
            OpenGuildBuildingOutOfAnyGuild();
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_diamond, 20);
            int diamonds = (int)PlayerManager.GetInstance().m_Diamond;
            MainCity.Type("SociatyJoin/m_NewGangName/m_Label", "Testers");
            MainCity.Type("SociatyJoin/m_NewGangPurpose/m_Label", "All welcome");
            MainCity.Click("SociatyJoin/m_BtnCreateGang");
            // The server takes its price (ConstDefinition 67: 20 diamonds) and the guild window opens on it.
            Assert.True(MainCity.WaitFor("Sociaty", 500));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "Sociaty").Contains("m_labelID text=\"Testers\""), 300));
            Assert.True(MainCity.Run(() => (int)PlayerManager.GetInstance().m_Diamond == diamonds - 20, 300));
            // The members building opens the member list: the player alone, as its president.
            MainCity.Click("Sociaty/Buildings/Members");
            string members = MainCity.CT + "SociatyMember/Scroll/memberGrid";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + members).Contains("nameLabel text=\"" + MainCity.PlayerName + "\""), 300));
            Assert.Contains("titleLabel text=\"President\"", MainCity.Do("show " + members));
            Assert.True(MainCity.Do("show " + members).Contains("onlineLabel text=\"Online\""), MainCity.Do("show " + MainCity.CT + "SociatyMember"));
            // The server's own players in no guild applied to it: one is accepted and joins as a member.
            GameServer.Account applicant = MainCity.Server.Accounts.Others()[2];
            string applications = MainCity.CT + "SociatyMember/Applications/applicationGrid";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + applications + "/m" + applicant.Player.Pid).Contains("nameLabel text=\"" + applicant.Player.NickName + "\""), 300), MainCity.Do("show " + applications));
            MainCity.Click("SociatyMember/Applications/applicationGrid/m" + applicant.Player.Pid + "/agreeButton");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + members + "/m" + applicant.Player.Pid).Contains("titleLabel text=\"Member\""), 300));
            // Its power, the force the server counts (its defending hero's).
            Assert.Contains("powerLabel text=\"" + GameServer.Server.HeroForce(applicant, applicant.Heroes[1]) + "\"", MainCity.Do("show " + members + "/m" + applicant.Player.Pid));
            // The server tells the guild's new head count (SCUpdGangAtt), so its coop boxes pass the check of a guild of one.
            Assert.True(MainCity.Run(() => ElviTix.Sociaty.SociatyManager.instance.mMySociety.mGangType == 2, 300));
            // It never logged in: its last logout is the server's start, minutes ago.
            Assert.Matches("onlineLabel text=\"Offline for [0-9]+ minutes\"", MainCity.Do("show " + members + "/m" + applicant.Player.Pid));
            Assert.True(MainCity.Run(() => UICamera.FindPath(applications + "/m" + applicant.Player.Pid) == null, 300));
            CloseGuildWindow("SociatyMember");
        }

        /// <summary>Clicks an item of the member menu of the mate listed under NAME, then yes in its dialog when it asks.</summary>
        static void MemberMenu(string name, string item, bool confirm)
        {
            string members = MainCity.CT + "SociatyMember/Scroll/memberGrid";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + members).Contains("nameLabel text=\"" + name + "\""), 300));
            foreach (Transform row in UICamera.FindPath(members).transform)
                if (row.Find("nameLabel") != null && row.Find("nameLabel").GetComponent<UILabel>().text == name)
                    MainCity.Click("SociatyMember/Scroll/memberGrid/" + row.name + "/handleButton");
            MainCity.Click("SociatyMember/handleMenu/" + item);
            if (confirm)
            {
                Assert.True(MainCity.Run(() => UICamera.FindPath(Dialog + "btn1") != null, 100));
                MainCity.Run(() => false, 100);
                Assert.Equal("clicked " + Dialog + "btn1", MainCity.Do("click " + Dialog + "btn1"));
            }
        }

        /// <summary>The guild window's beast building opens the beast's window. A beast at another level than
        /// the player last saw it at (as in another guild) tells of it first (MsgConfig 289, one button):
        /// confirmed, its show plays, and is closed.</summary>
        static void OpenBeast()
        {
            MainCity.Click("Sociaty/Buildings/Beast");
            Assert.True(MainCity.WaitFor("MachineBeastWindow", 500));
            if (MainCity.Run(() => MainCity.Do("show " + DialogBox).Contains("text=\"The machine beast rose a level!\""), 30))
            {
                MainCity.Run(() => false, 100);
                Assert.Equal("clicked " + Dialog + "btn0", MainCity.Do("click " + Dialog + "btn0"));
                Assert.True(MainCity.WaitFor("MachineBeastShow", 500));
                MainCity.Click("MachineBeastShow/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("MachineBeastWindow", 500));
            }
        }

        /// <summary>What a failure leaves over the city is closed, so the next tests start there: a dialog
        /// (its first button), the beast's show, the WINDOWS over the guild window, then the guild window.</summary>
        static void LeaveGuildWindows(params string[] windows)
        {
            GameObject button = UICamera.FindPath(Dialog + "btn0");
            if (button != null && button.activeInHierarchy) MainCity.Do("click " + Dialog + "btn0");
            foreach (string window in new[] { "MachineBeastShow" }.Concat(windows).Concat(new[] { "Sociaty" }))
                if (MainCity.Run(() => MainCity.IsOpen(window), 5))
                {
                    MainCity.Do("click " + MainCity.CT + window + "/DefaultCloseButton");
                    MainCity.Run(() => !MainCity.IsOpen(window), 100);
                }
        }

        [Fact]
        public void AGuildsPresidentAppointsAMateExpelsAnotherAddsAFriendFeedsAndRaisesTheBeastAndReadsTheNews()
        {
            try
            {
                CreateGuild("Menu testers");
                // Two of the server's own players join the player's guild.
                GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
                GameServer.Account vice = MainCity.Server.Accounts.Others()[1], expelled = MainCity.Server.Accounts.Others()[2];
                GameServer.Gang gang;
                lock (MainCity.Server.Accounts)
                {
                    gang = MainCity.Server.Accounts.Gangs[me.GangId];
                    foreach (GameServer.Account mate in new[] { vice, expelled })
                    {
                        if (mate.GangId != 0) MainCity.Server.LeaveGang(mate, MainCity.Server.Accounts.Gangs[mate.GangId], 241603);
                        MainCity.Server.JoinGang(mate, gang);
                    }
                }
                MainCity.Click("Sociaty/Buildings/Members");
                // The menu of a mate: appoint (MsgConfig 154), expel (157), add as a friend.
                MemberMenu(vice.Player.NickName, "appoint", true);
                Assert.True(MainCity.Run(() => vice.Currency((int)com.elvitix.mo.message.PlayerAttType.player_gang_title) == (int)ElviTix.Sociaty.GangTitle.VP, 300));
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "SociatyMember/Scroll/memberGrid").Contains("titleLabel text=\"Vice president\""), 300));
                MemberMenu(expelled.Player.NickName, "expel", true);
                Assert.True(MainCity.Run(() => !gang.Members.Contains(expelled.Player.Pid), 300));
                Assert.True(MainCity.Run(() => !MainCity.Do("show " + MainCity.CT + "SociatyMember/Scroll/memberGrid").Contains("\"" + expelled.Player.NickName + "\""), 300), MainCity.Do("show " + MainCity.CT + "SociatyMember/Scroll/memberGrid"));
                MemberMenu(vice.Player.NickName, "addFriend", false);
                Assert.True(MainCity.Run(() => me.Friends.Contains(vice.Player.Pid), 300));
                MainCity.Click("SociatyMember/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("Sociaty", 500));

                // The beast is fed (CSRaiseBeast: 10 experience), then, its 100 reached, raised a level.
                OpenBeast();
                long wealth = gang.Wealth;
                MainCity.Click("MachineBeastWindow/mBtnDonate");
                Assert.True(MainCity.Run(() => gang.Wealth == wealth + 10, 300));
                // The experience bar fills, then the feed's reward shows (MsgConfig 9601: its rows, then OK).
                string reward = DialogBox + "/m_PrefabRoot/DLG";
                Assert.True(MainCity.Run(() => MainCity.Do("show " + reward).Contains("m_ItemNum text=\"X10\""), 600), MainCity.Do("show " + DialogBox));
                Assert.Contains("m_ItemName text=\"Guild feats\"", MainCity.Do("show " + reward));
                Assert.True(MainCity.Run(() => MainCity.Do("click " + reward + "/m_BtnSubmit").StartsWith("clicked"), 300));
                Assert.True(MainCity.Run(() => !UICamera.FindPath(DialogBox).activeInHierarchy, 100));
                // The server tells the guild's new wealth at once (SCUpdGangAtt), and keeps the feed:
                // reopened, the window lists it in the feeds' record and offers no second one.
                Assert.True(MainCity.Run(() => ElviTix.Sociaty.SociatyManager.instance.myGang.feats == wealth + 10, 300));
                // Fed, the player is in the feeds' record: the panel, drawn again with the beast's info, shows both rewards.
                ElviTix.Sociaty.SociatyManager.instance.myGang.MachineBeast.GetBeastInfo();
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "MachineBeastWindow").Contains("mSprReward1 sprite=itemicons0.gang_contribution"), 300), MainCity.Do("show " + MainCity.CT + "MachineBeastWindow"));
                MainCity.Click("MachineBeastWindow/DefaultCloseButton");
                MainCity.Click("Sociaty/Buildings/Beast");
                Assert.True(MainCity.Run(() => UICamera.FindPath(MainCity.CT + "MachineBeastWindow/mGrid").transform.childCount == 1, 300));
                Assert.True(MainCity.IsOpen("MachineBeastWindow/mBtnDonateRecord") && !MainCity.IsOpen("MachineBeastWindow/mBtnDonate"));
                // The next day (the server's day moved, the feed a day old, the client's daily reset) it is fed again.
                lock (MainCity.Server.Accounts)
                {
                    me.DayStarted -= 24 * 3600000L;
                    gang.RaiseRecords.ForEach(record => record.Time -= 24 * 3600000L);
                }
                typeof(GGameGateWay).GetMethod("OnDailyTask", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
                MainCity.Click("MachineBeastWindow/DefaultCloseButton");
                MainCity.Click("Sociaty/Buildings/Beast");
                MainCity.Click("MachineBeastWindow/mBtnDonate");
                Assert.True(MainCity.Run(() => gang.Wealth == wealth + 20, 300));
                Assert.True(MainCity.Run(() => MainCity.Do("click " + reward + "/m_BtnSubmit").StartsWith("clicked"), 600));
                lock (MainCity.Server.Accounts)
                    gang.Wealth = 100;
                ElviTix.Sociaty.SociatyManager.instance.myGang.MachineBeast.GetBeastInfo();
                MainCity.Click("MachineBeastWindow/mTransLvUpRoot/mBtnUpgrade");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "MachineBeastWindow").Contains("mTxtLevel text=\"Lv2\""), 300));
                Assert.Equal(0, gang.Wealth);
                // Each member has the level's reward by mail.
                Assert.Contains(me.Mails, mail => mail.Content.StartsWith("The machine beast rose to level 2"));
                MainCity.Click("MachineBeastWindow/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("Sociaty", 500));

                // The news on the hall's page: the mates' joins and the expelled one.
                MainCity.Click("Sociaty/Buildings/Hall");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "SociatyHall/getHallPanel/News").Contains(expelled.Player.NickName + " was expelled"), 300));

                // The hall building is upgraded from its board on the politic tab: its panel (SocPower)
                // shows its level and the guild's wealth against its price (TableSociaty 1001: 100),
                // and the upgrade, confirmed (MsgConfig 156), raises the guild's level on the server.
                lock (MainCity.Server.Accounts)
                    gang.Wealth = 100;
                ElviTix.Sociaty.SociatyManager.instance.SendUpdate(com.elvitix.mo.message.PlayerAttType.gang_wealth);
                Assert.True(MainCity.Run(() => ElviTix.Sociaty.SociatyManager.instance.myGang.feats == 100, 300));
                MainCity.Click("SociatyHall/getPoliticBtn");
                MainCity.Click("SociatyHall/getPoliticPanel/Hall/btnUpgrade");
                Assert.True(MainCity.WaitFor("SocPower", 500));
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "SocPower/Hall").Contains("m_PriceOfUpgrade text=\"[53f698]100/100[-]\""), 100), MainCity.Do("show " + MainCity.CT + "SocPower"));
                Assert.Contains("m_BuildingLV text=\"1\"", MainCity.Do("show " + MainCity.CT + "SocPower/Hall"));
                MainCity.Click("SocPower/Hall/m_BtnUpgrade");
                Assert.True(MainCity.Run(() => UICamera.FindPath(Dialog + "btn1") != null, 100));
                MainCity.Run(() => false, 100);
                Assert.Equal("clicked " + Dialog + "btn1", MainCity.Do("click " + Dialog + "btn1"));
                Assert.True(MainCity.Run(() => gang.Level == 2, 300));
                // Its start is noted (MsgConfig 254: the hours left, none here), then its end (173, the building's name).
                string note = "show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer";
                Assert.True(MainCity.Run(() => MainCity.Do(note).Contains("text=\"Upgrade started: done in 0 h\""), 300));
                Assert.True(MainCity.Run(() => MainCity.Do(note).Contains("text=\"Guild hall upgraded\""), 300));
                Assert.Equal(0, gang.Wealth);
                Assert.True(MainCity.Run(() => ElviTix.Sociaty.SociatyManager.instance.myGang.feats == 0, 300));
                Assert.True(MainCity.WaitFor("SociatyHall", 500));
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "SociatyHall/getPoliticPanel/Hall").Contains("lbLevel text=\"2/10\""), 300), MainCity.Do("show " + MainCity.CT + "SociatyHall/getPoliticPanel"));
                MainCity.Click("SociatyHall/getHall");
                CloseGuildWindow("SociatyHall");
            }
            finally
            {
                LeaveGuildWindows("SociatyMember", "MachineBeastWindow", "SocPower", "SociatyHall");
            }
        }

        /// <summary>The guild window, the player in a guild: the first listed one is joined if none yet.</summary>
        static void OpenGuildWindowInAGuild()
        {
            OpenGuildBuilding();
            if (MainCity.IsOpen("SociatyJoin"))
            {
                MainCity.Click("SociatyJoin/m_BtnQuickJoin");
                Assert.True(MainCity.WaitFor("Sociaty", 500));
            }
        }

        [Fact]
        public void TheGuildNestOpensFromTheGuildWindowWithTheServersCountOfOfferingsAndClearings()
        {
            OpenGuildWindowInAGuild();
            // The nest window opens once the server has answered its info request (CSGetPainkillInfo):
            // no offering made today, so all 3 a day are left (ConstDefinition 383), and 3 clearings (387).
            MainCity.Click("Sociaty/socially_clean_the_devil");
            Assert.True(MainCity.WaitFor("PainkillWindow", 500));
            string nest = MainCity.CT + "PainkillWindow";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + nest).Contains("feteNumLabel text=\"[60c727]3\""), 100));
            Assert.Contains("clearNumLabel text=\"Clearings left: 3\"", MainCity.Do("show " + nest));
            CloseGuildWindow("PainkillWindow");
        }

        [Fact]
        public void TheMachineBeastShowsTheServersLevelAndExperienceInTheGuildWindowAndItsOwn()
        {
            try
            {
                OpenGuildWindowInAGuild();
                // CSGetBeast, sent as the guild's data is prepared: the beast at its level, its
                // experience the guild's wealth (of its SocMachineBeast row's cost to the next level).
                GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
                long wealth;
                int level;
                lock (MainCity.Server.Accounts)
                {
                    wealth = MainCity.Server.Accounts.Gangs[me.GangId].Wealth;
                    level = MainCity.Server.Accounts.Gangs[me.GangId].BeastLevel;
                }
                int cost = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.SocMachineBeast>(level).SocLvUpCost;
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "Sociaty").Contains("m_labelLvSocatyMachineBeast text=\"Lv" + level + "\""), 300));
                OpenBeast();
                string beast = MainCity.CT + "MachineBeastWindow";
                Assert.True(MainCity.Run(() => MainCity.Do("show " + beast).Contains("mTxtLevel text=\"Lv" + level + "\""), 100));
                Assert.True(MainCity.Run(() => MainCity.Do("show " + beast).Contains("mTxtExperienceDaily text=\"" + wealth + "/" + cost + "\""), 300), MainCity.Do("show " + beast));
                Assert.False(UICamera.FindPath(beast).GetComponent<MachineBeastWindow>().mBtnUpgrade.gameObject.activeInHierarchy);
                CloseGuildWindow("MachineBeastWindow");
            }
            finally
            {
                LeaveGuildWindows("MachineBeastWindow");
            }
        }

        [Fact]
        public void AMemberReopeningTheBeastAfterItsLevelUpIsToldOfItAndSeesTheNewLevel()
        {
            try
            {
                CreateGuild("Beast watchers");
                // The player leaves the beast at Lv1; the guild raises it while the window is closed.
                string beast = MainCity.CT + "MachineBeastWindow";
                OpenBeast();
                Assert.True(MainCity.Run(() => MainCity.Do("show " + beast).Contains("mTxtLevel text=\"Lv1\""), 300));
                MainCity.Click("MachineBeastWindow/DefaultCloseButton");
                // Closed, the window is destroyed at the frame's end and records the level it was left
                // at: the level rises only after, lest its reply come within that frame.
                Assert.True(MainCity.Run(() => UICamera.FindPath(beast) == null, 100));
                GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
                lock (MainCity.Server.Accounts)
                    MainCity.Server.Accounts.Gangs[me.GangId].BeastLevel = 2;
                ElviTix.Sociaty.SociatyManager.instance.myGang.MachineBeast.GetBeastInfo();
                Assert.True(MainCity.Run(() => ElviTix.Sociaty.SociatyManager.instance.myGang.MachineBeast.mBeastLv == 2, 300));
                // Reopened, the window shows the level it was left at and tells of the rise (MsgConfig 289,
                // one button); confirmed, the beast's show plays, and closed, the window reads the new level.
                MainCity.Click("Sociaty/Buildings/Beast");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + DialogBox).Contains("text=\"The machine beast rose a level!\""), 300));
                Assert.Contains("mTxtLevel text=\"Lv1\"", MainCity.Do("show " + beast));
                MainCity.Run(() => false, 100);
                Assert.Equal("clicked " + Dialog + "btn0", MainCity.Do("click " + Dialog + "btn0"));
                Assert.True(MainCity.WaitFor("MachineBeastShow", 500));
                MainCity.Click("MachineBeastShow/DefaultCloseButton");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + beast).Contains("mTxtLevel text=\"Lv2\""), 300));
                // Of its buffs, the first and third rose (SocMachineBeast 2's buff levels), the second between them not.
                Assert.Contains("Lv text=\"Lv1\"", MainCity.Do("show " + beast + "/Buffs/2"));
                CloseGuildWindow("MachineBeastWindow");
            }
            finally
            {
                LeaveGuildWindows("MachineBeastWindow");
            }
        }

        [Fact]
        public void TheGravesTileOpensTheGravesWithTheServersBossesAndAGraveIsFoughtAndItsChestTaken()
        {
            try
            {
                OpenGuildWindowInAGuild();
                // Around the graves' daily reset (ten minutes before ConstDefinition 87's time, as the
                // tile last checked the clock) the tile is closed.
                MainCity.Run(() => false, 100);
                if (MainCity.Do("click " + MainCity.CT + "Sociaty/Activities/Graves/mStartBtn").StartsWith("disabled"))
                {
                    MainCity.Click("Sociaty/DefaultCloseButton");
                    Assert.True(MainCity.WaitFor("MainWindow", 500));
                    return;
                }
                // The tile syncs the graves (CSGetGraveInfo) and opens them; the first time their
                // description comes over them.
                Assert.True(MainCity.WaitFor("SocFB", 500));
                if (MainCity.Run(() => MainCity.IsOpen("SocFBDesc"), 100))
                {
                    MainCity.Click("SocFBDesc/DefaultCloseButton");
                }
                // Each of the three graves on its first boss (SocityMachineCemetery: monster 1).
                for (int grave = 1; grave <= 3; grave++)
                {
                    string tile = MainCity.Do("show " + MainCity.CT + "SocFB/Graves/" + grave);
                    Assert.Contains("mRoleNameLabel text=\"Slime\"", tile);
                    Assert.Contains("mPainOrderLabel text=\"1\"", tile);
                }
                // the first grave at its easiest: its reduce button says so (MsgConfig 214)
                MainCity.Click("SocFB/Graves/1/mReduceBtn");
                Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer/m_Text").Contains("\"This grave cannot be made any easier\""), 100));
                // The first grave's fight: its boss shows itself (Show01), then its view opens with the
                // boss, and its fight chooses the heroes.
                MainCity.Click("SocFB/Graves/1/mFightBtn");
                Assert.True(MainCity.WaitFor("SocFBview", 500));
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "SocFBview").Contains("bossNameLbl text=\"Slime\""), 100));
                Assert.Contains("lvLbl text=\"Lv1\"", MainCity.Do("show " + MainCity.CT + "SocFBview"));
                MainCity.Click("SocFBview/fightBtn");
                string slot = "ChooseHeroWindow/Scroll/m_Grid/A1#Tank/";
                Assert.True(MainCity.WaitFor(slot.TrimEnd('/'), 300), MainCity.Do("windows"));
                MainCity.Run(() => false, 100);
                if (MainCity.IsOpen(slot + "Toggle_False")) MainCity.Click(slot + "Toggle_False");
                // The server lets the player in (CSEnterGrave) and the grave's copy is fought (9001: the slimes).
                GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
                int state = (int)com.elvitix.mo.message.PlayerAttType.player_grave_boss1;
                Assert.DoesNotContain("Resetting", MainCity.Do("show " + MainCity.CT + "ChooseHeroWindow/m_FightButton"));
                MainCity.Click("ChooseHeroWindow/m_FightButton");
                Assert.True(MainCity.WaitFor("BattleWindow", 600), MainCity.Do("windows"));
                Assert.Equal(9001, me.InBattle);
                // Won, its summary tells the server (CSLeaveGrave), whose reward is left to take, and
                // the city's graves open again with the grave's chest.
                Assert.True(MainCity.WaitFor("SocFBSummary", 3000), MainCity.Do("windows"));
                Assert.True(MainCity.Run(() => me.Currency(state) == (int)ElviTix.Sociaty.GraveBossState.CAN_REWARD, 300));
                Assert.True(MainCity.WaitFor("SocFB", 3000), MainCity.Do("windows"));
                Assert.True(MainCity.Run(() => MainCity.IsOpen("SocFB/m_treasureDisplay/_mount"), 300));
                long coins = me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin);
                // The chest's click takes the reward (CSGetGraveReward: RunisReward 2, 100 coins) and the grave is done.
                MainCity.Click("SocFB/m_treasureDisplay/_mount");
                Assert.True(MainCity.Run(() => me.Currency(state) == (int)ElviTix.Sociaty.GraveBossState.END, 300));
                // the server adds the coins after the state, in the same answer: read once it is done
                lock (MainCity.Server.Accounts) Assert.Equal(coins + 100, me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin));
                Assert.True(MainCity.Run(() => ElviTix.Sociaty.GraveManager.Instance.GetGrave(1).state == ElviTix.Sociaty.GraveBossState.END, 300));
                MainCity.Click("SocFB/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("MainWindow", 500));
            }
            finally
            {
                foreach (string window in new[] { "SocFB", "Sociaty" })
                    if (MainCity.IsOpen(window) && MainCity.Do("click " + MainCity.CT + window + "/DefaultCloseButton").StartsWith("clicked")) MainCity.WaitFor("MainWindow", 500);
            }
        }

        [Fact]
        public void ADonationInTheGuildHallTakesItsCoinsAndCountsItsFeats()
        {
            OpenGuildWindowInAGuild();
            MainCity.Click("Sociaty/Buildings/Hall");
            Assert.True(MainCity.WaitFor("SociatyHall", 500));
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 10200);
            int coins = (int)PlayerManager.GetInstance().m_Coin;
            int feats = ElviTix.Sociaty.SociatyManager.instance.member.playerFeats;
            // Three first donations a day and the contribution of the days before lead to the second (50).
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_gang_contribution, 30);
            int contribution = (int)PlayerManager.GetInstance().gang_contribution;
            string hall = MainCity.CT + "SociatyHall/";
            // Donations 4 and 5 show their price in diamonds (ConstDefinition 78: 50).
            Assert.True(MainCity.Run(() => MainCity.Do("show " + hall + "getDonateGrid").Contains("costAmount text=\"50\""), 300), MainCity.Do("show " + MainCity.CT + "SociatyHall"));
            // the day's donations left, in words (Dictionary 240357)
            Assert.Contains("text=\"Left to donate today: 3\"", MainCity.Do("show " + hall + "getResultLog"));
            int shown = int.Parse(UICamera.FindPath(hall + "getContribution").GetComponent<UILabel>().text);
            // The first donation (ConstDefinition 75): 100 coins for 10 feats and as much contribution;
            // of the day's 3 donations (VipBase 0) 2 are left.
            MainCity.Click("SociatyHall/getDonateBtn2");
            Assert.True(MainCity.Run(() => ElviTix.Sociaty.SociatyManager.instance.member.playerFeats == feats + 10, 300));
            Assert.Equal(coins - 100, (int)PlayerManager.GetInstance().m_Coin);
            Assert.Equal(contribution + 10, (int)PlayerManager.GetInstance().gang_contribution);
            Assert.Equal(2, ElviTix.Sociaty.SociatyManager.instance.member.todayDonateTime);
            // The donate button's box ends by adding them to the hall's labels at once: the feats and
            // the contribution that the donation paid.
            Assert.True(MainCity.Run(() => MainCity.Do("show " + hall + "getFeats").Contains("text=\"" + (feats + 10) + "\""), 300));
            Assert.Contains("text=\"" + (shown + 10) + "\"", MainCity.Do("show " + hall + "getContribution"));
            // A second one reaches the 50 contribution that the second donation (5000 coins) needs.
            MainCity.Click("SociatyHall/getDonateBtn2");
            Assert.True(MainCity.Run(() => (int)PlayerManager.GetInstance().gang_contribution == contribution + 20, 300));
            MainCity.Click("SociatyHall/getDonateGrid/d1");
            MainCity.Click("SociatyHall/getDonateBtn2");
            Assert.True(MainCity.Run(() => (int)PlayerManager.GetInstance().gang_contribution == contribution + 70, 300));
            Assert.Equal(coins - 5200, (int)PlayerManager.GetInstance().m_Coin);
            // None is left today: the button tells so, and the server refuses one asked all the same.
            MainCity.Click("SociatyHall/getDonateBtn2");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("text=\"No donations left today\""), 100));
            int refused = 0;
            ElviTix.Sociaty.SEventDelegate error = (type, sender, args) => refused = sender.Equals(ElviTix.Sociaty.GangEvent.donated) ? (int)args[0] : refused;
            ElviTix.Sociaty.SociatyManager.instance.AddEventListener(error, ElviTix.Sociaty.GangEvent.error);
            TaskDataProvider.Instance.SetIntArrayData("DS", 16, 0, false);
            MainCity.Click("SociatyHall/getDonateBtn2");
            Assert.True(MainCity.Run(() => refused == GameServer.Server.Refused, 300));
            ElviTix.Sociaty.SociatyManager.instance.RemoveEventListener(error, ElviTix.Sociaty.GangEvent.error);
            Assert.Equal(coins - 5200, (int)PlayerManager.GetInstance().m_Coin);
            // The server's clock moved past the day's reset, and the client's daily reset of its
            // day's counts: the player, still in the game, donates again (the second, 5000 coins).
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            lock (MainCity.Server.Accounts) me.DayStarted -= 24 * 3600000L;
            TaskDataProvider.Instance.OnDailyTask();
            MainCity.Click("SociatyHall/getDonateBtn2");
            Assert.True(MainCity.Run(() => (int)PlayerManager.GetInstance().gang_contribution == contribution + 120, 300), me.DSData[16] + " " + PlayerManager.GetInstance().gang_contribution);
            Assert.Equal(1, me.DSData[16]);
            CloseGuildWindow("SociatyHall");
        }

        [Fact]
        public void ADojoSkillIsLearnedForItsCoinsAndContributionAndShowsItsNextLevel()
        {
            OpenGuildWindowInAGuild();
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 100);
            MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_gang_contribution, 10);
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            long coins = me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin);
            long contribution = me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_gang_contribution);
            // The dojo lists the guild's skills (SociatySkill 101-401) at level 0 of the dojo's cap (1
            // at its level 1); the first one's next level takes 100 coins and 10 contribution.
            MainCity.Click("Sociaty/Buildings/Dojo");
            Assert.True(MainCity.WaitFor("SociatyDojo", 500));
            string dojo = MainCity.CT + "SociatyDojo/";
            Assert.True(MainCity.Run(() => MainCity.Do("show " + dojo + "gridSupport/s0").Contains("txtLevel text=\"[53f698]0/1[-]\""), 300), MainCity.Do("show " + dojo + "gridSupport"));
            MainCity.Click("SociatyDojo/gridSupport/s0");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + dojo + "upgradeNeedGoldNumLabel").Contains("text=\"100\""), 300));
            Assert.Contains("text=\"10\"", MainCity.Do("show " + dojo + "payContributionLabel"));
            // Learned, the server takes its price and raises it; the list reads its level at the cap,
            // the panel its next level's price.
            ActorData hero = HeroManager.GetInstance().GetUnlockedActor(1);
            float force = hero.Force;
            MainCity.Click("SociatyDojo/upgradeButton");
            Assert.True(MainCity.Run(() => me.GangSkills[0] == 1, 300));
            lock (MainCity.Server.Accounts)
            {
                Assert.Equal(coins - 100, me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_coin));
                Assert.Equal(contribution - 10, me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_gang_contribution));
            }
            Assert.True(MainCity.Run(() => MainCity.Do("show " + dojo + "gridSupport/s0").Contains("txtLevel text=\"[f3586e]1/1[-]\""), 300), MainCity.Do("show " + dojo + "gridSupport"));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + dojo + "upgradeNeedGoldNumLabel").Contains("text=\"200\""), 300));
            // Its buff (TableBuff 101: attack +5%) shows as its value and raises the hero's force, the
            // server's count alike; its next level waits for the dojo's level 2 (MsgConfig 5822).
            Assert.Contains("text=\"5%\"", MainCity.Do("show " + dojo + "srcSkillValue"));
            Assert.True(hero.Force > force);
            Assert.Equal(Mathf.CeilToInt(hero.Force), GameServer.Server.HeroForce(me, me.Heroes[1]));
            MainCity.Click("SociatyDojo/upgradeButton");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("text=\"The dojo's level is too low for that\""), 100));
            CloseGuildWindow("SociatyDojo");
        }

        [Fact]
        public void TheStoragesSalaryIsTakenOnceADayForItsCoinsAndFeats()
        {
            OpenGuildWindowInAGuild();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            string storage = MainCity.CT + "SociatyStorage/";
            for (int day = 0; day < 2; day++)
            {
                int coins = (int)PlayerManager.GetInstance().m_Coin;
                int feats = ElviTix.Sociaty.SociatyManager.instance.member.playerFeats;
                // The storage's row (TableSociaty 3001) pays 100 coins and 10 feats a day.
                MainCity.Click("Sociaty/Buildings/Storage");
                Assert.True(MainCity.WaitFor("SociatyStorage", 500));
                Assert.True(MainCity.Run(() => MainCity.Do("show " + storage).Contains("achievement text=\"100\""), 100));
                Assert.Contains("HasGotSalaryRoot (inactive)", MainCity.Do("show " + storage));
                MainCity.Click("SociatyStorage/getSalaryButton");
                Assert.True(MainCity.Run(() => ElviTix.Sociaty.SociatyManager.instance.member.playerFeats == feats + 10, 300));
                Assert.Equal(coins + 100, (int)PlayerManager.GetInstance().m_Coin);
                Assert.True(MainCity.Run(() => MainCity.Do("show " + storage).Contains("CanGetSalaryRoot (inactive)"), 100));
                Assert.Equal(1, me.DSData[17]);
                MainCity.Click("SociatyStorage/DefaultCloseButton");
                Assert.True(MainCity.WaitFor("Sociaty", 500));
                // The day's reset, on the server and in the client, lets it be taken again.
                lock (MainCity.Server.Accounts) me.DayStarted -= 24 * 3600000L;
                TaskDataProvider.Instance.OnDailyTask();
            }
            MainCity.Click("Sociaty/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
        }

        [Fact]
        public void TheBeastsBossIsSignedUpForSetByThePresidentOpensAtItsTimeAndIsFoughtToItsSummary()
        {
            System.TimeSpan clock = GameServer.Server.ClockOffset;
            try
            {
                CreateGuild("Boss fighters");
                GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
                OpenBeast();
                MainCity.Click("MachineBeastWindow/mBtnBoss");
                Assert.True(MainCity.WaitFor("MachineBeastBossWindow", 500));
                string boss = MainCity.CT + "MachineBeastBossWindow/";
                // The guild's boss (SocWorldBoss 1, of the beast's level) has no time yet; the player signs up.
                Assert.True(MainCity.Run(() => MainCity.Do("show " + boss + "m_labelCurState").Contains("No boss time set"), 300));
                int entrance = GGameLogic.fightType;
                MainCity.Click("MachineBeastBossWindow/m_btnTips");
                Assert.True(MainCity.Run(() => !UICamera.FindPath(boss + "m_btnTips").activeSelf, 300));
                // the sign-up enters no fight: the next one (a gods wars fight) is not taken for the boss's
                Assert.Equal(entrance, GGameLogic.fightType);
                GameServer.GangBoss gangBoss = MainCity.Server.Bosses[me.GangId];
                Assert.Contains(me.Player.Pid, gangBoss.SignedUp);
                // The president sets it at the next tenth minute (its wheels' first choice); the minute
                // itself, past, would be refused (MsgConfig 195).
                Assert.True(MainCity.Run(() => MoDateUtil.ServerNow.Minute % 10 != 0, 40000));
                MainCity.Click("MachineBeastBossWindow/m_btnFight");
                MainCity.Click("MachineBeastBossWindow/m_TransMachineSub/m_btnSet");
                Assert.True(MainCity.Run(() => gangBoss.OpenAt != 0, 300));
                System.DateTime at = JDateTime.MillisecondsToLocalTime(gangBoss.OpenAt);
                Assert.True(MainCity.Run(() => MainCity.Do("show " + boss + "m_labelCurState").Contains(string.Format("\"{0:00}:{1:00}\"", at.Hour, at.Minute)), 300));
                // At that time on the server's clock the boss opens and asks the player to fight it (MsgConfig 191).
                lock (MainCity.Server.Accounts) GameServer.Server.ClockOffset += System.TimeSpan.FromMilliseconds(gangBoss.OpenAt - GameServer.Server.Now.ToUnixTimeMilliseconds());
                Assert.True(MainCity.Run(() => MainCity.Do("show " + DialogBox).Contains("fight it now?"), 3000));
                Assert.Equal(com.elvitix.mo.message.GBossState.START, gangBoss.State);
                Assert.True(UICamera.FindPath(boss + "m_btnQuick").activeSelf);
                // Answered "later", the window's Fight asks a member again (MsgConfig 333), whose answer enters.
                Assert.Equal("clicked " + Dialog + "btn0", MainCity.Do("click " + Dialog + "btn0"));
                MainCity.Click("MachineBeastBossWindow/m_btnQuick");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + DialogBox).Contains("Enter the machine beast's boss fight?"), 300));
                FightTheBoss(me, gangBoss);
            }
            finally
            {
                GameServer.Server.ClockOffset = clock;
                LeaveGuildWindows("MachineBeastBossWindow", "MachineBeastWindow");
            }
        }

        /// <summary>
        /// The player enters the open boss's fight beside a guild mate (one of the server's players),
        /// deals damage, is struck down and revives for diamonds; the boss beaten, the summary gives
        /// each one's rank and the reward comes by mail.
        /// </summary>
        static void FightTheBoss(GameServer.Account me, GameServer.GangBoss gangBoss)
        {
            GameServer.Account mate = MainCity.Server.Accounts.Others()[0];
            lock (MainCity.Server.Accounts)
            {
                me.Currencies[(int)com.elvitix.mo.message.PlayerAttType.player_diamond] = 100;
                // the mate, struck down, has dealt less
                gangBoss.Fighters[mate.Player.Pid] = new GameServer.BossFighter { Pid = mate.Player.Pid, Hero = 1, State = com.elvitix.mo.message.GBChgState.DIED, Total = 1 };
            }
            PlayerManager.GetInstance().diamond = 100;
            Assert.DoesNotContain("Exception:", ModesOtherTests.ErrorsOf(() => EnterAndBeatTheBoss(me, mate, gangBoss)));
        }

        static void EnterAndBeatTheBoss(GameServer.Account me, GameServer.Account mate, GameServer.GangBoss gangBoss)
        {
            Assert.Equal("clicked " + Dialog + "btn1", MainCity.Do("click " + Dialog + "btn1"));
            Assert.True(MainCity.WaitFor("SocBattleWindow", 3000));
            string battle = MainCity.CT + "SocBattleWindow/";
            GameServer.BossFighter mine = null;
            Assert.True(MainCity.Run(() => gangBoss.Fighters.TryGetValue(me.Player.Pid, out mine) && mine.Total > 0, 3000));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + battle + "grid").Contains("hurt text=\"" + mine.Total + "\""), 3000));
            // Struck down, the player revives at once for ConstDefinition 93's first price.
            Assert.True(MainCity.Run(() => UICamera.FindPath(battle + "reliveBt").activeSelf, 20000));
            MainCity.Click("SocBattleWindow/reliveBt");
            Assert.True(MainCity.Run(() => mine.State == com.elvitix.mo.message.GBChgState.ALIVE, 3000));
            Assert.Equal(90, me.Currency((int)com.elvitix.mo.message.PlayerAttType.player_diamond));
            Assert.True(MainCity.Run(() => !UICamera.FindPath(battle + "reliveBt").activeSelf, 300));
            // Its last hit points gone, the boss is beaten: the summary ranks the player above its mate.
            lock (MainCity.Server.Accounts) gangBoss.Life = 1;
            Assert.True(MainCity.WaitFor("MachineBeastBossSummary", 5000));
            string summary = null;
            Assert.True(MainCity.Run(() => !(summary = MainCity.Do("show " + MainCity.CT + "MachineBeastBossSummary")).Contains("mTxtRank text=\"\""), 300), summary);
            Assert.True(summary.Contains("mTxtRank text=\"1\""), summary);
            Assert.Equal(com.elvitix.mo.message.GBossState.WIN, gangBoss.State);
            Assert.Contains(me.Mails, mail => mail.Content.EndsWith("rank 1") && mail.Attachment[501] == 12);
            Assert.Contains(mate.Mails, mail => mail.Content.EndsWith("rank 2") && mail.Attachment[501] == 8);
            // Back in the city, the mails are shown (a win's reward) and the reward taken.
            Assert.True(MainCity.Run(() => UICamera.FindPath(MainCity.CT + "MachineBeastBossSummary/mBtnBack").GetComponent<BoxCollider>().enabled, 300));
            MainCity.Click("MachineBeastBossSummary/mBtnBack");
            Assert.True(MainCity.WaitFor("ChatWindow", 3000));
            Transform mails = UICamera.FindPath(MainCity.CT + Chat + "mMail").transform, reward = null;
            Assert.True(MainCity.Run(() => (reward = mails.Cast<Transform>().FirstOrDefault(m => MainCity.Do("show " + MainCity.CT + Chat + "mMail/" + m.name).Contains("your rank 1"))) != null, 300));
            int jades = me.Count(501);
            MainCity.Click(Chat + "mMail/" + reward.name + "/receiveBt");
            Assert.True(MainCity.Run(() => me.Count(501) == jades + 12, 300));
            // The clear asks (MsgConfig 5309); answered yes, the mails are gone on both sides.
            MainCity.Click(Chat + "m_BtnClear");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + DialogBox).Contains("Delete all mails?"), 300));
            Assert.Equal("clicked " + Dialog + "btn1", MainCity.Do("click " + Dialog + "btn1"));
            Assert.True(MainCity.Run(() => mails.childCount == 0 && me.Mails.Count == 0, 300));
            MainCity.Click(Chat + "m_BtnClose");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
        }

        [Fact]
        public void TheGuildBuildingListsTheServersGuildsAndQuickJoinOpensTheGuildWindow()
        {
            OpenGuildBuildingOutOfAnyGuild();
            // The server's own players' guild: led by the first of them.
            string name;
            lock (MainCity.Server.Accounts)
                name = "Guild of " + MainCity.Server.Accounts.Others()[0].Player.NickName;
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "SociatyJoin/Scroll/m_GridGangs").Contains("_GangName text=\"" + name + "\""), 300));
            // Its force, its members' (each as the server counts it).
            long force;
            lock (MainCity.Server.Accounts)
                force = MainCity.Server.Accounts.Gangs.Values.First(g => g.Name == name).Members.Sum(pid => GameServer.Server.PlayerAttribute(MainCity.Server.Accounts.ByPid(pid), (int)com.elvitix.mo.message.PlayerAttType.player_fight_max).IntValue);
            Assert.Contains("_Force text=\"" + force + "\"", MainCity.Do("show " + MainCity.CT + "SociatyJoin/Scroll/m_GridGangs"));
            // Its purpose, as its leader declared it, under the row chosen.
            lock (MainCity.Server.Accounts)
                MainCity.Server.Accounts.Gangs.Values.First(g => g.Name == name).Declaration = "All welcome";
            MainCity.Click("SociatyJoin/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
            MainCity.Click("MainWindow/m_Town/Guild");
            Assert.True(MainCity.WaitFor("SociatyJoin", 500));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "SociatyJoin/m_SelectPurpose").Contains("text=\"Purpose: All welcome\""), 300), MainCity.Do("show " + MainCity.CT + "SociatyJoin"));
            // Quick join applies to every listed guild; the guild takes the player at once and
            // the guild window replaces the join window.
            MainCity.Click("SociatyJoin/m_BtnQuickJoin");
            Assert.True(MainCity.WaitFor("Sociaty", 500));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "Sociaty").Contains("m_labelID text=\"" + name + "\""), 300));
            Assert.False(MainCity.IsOpen("SociatyJoin"));
            MainCity.Click("Sociaty/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
        }

        [Fact]
        public void TheGuildWindowsChartsButtonOpensTheGuildsRankLedByTheRichest()
        {
            OpenGuildWindowInAGuild();
            // The first row is a guild of the most wealth (any of them when several have it).
            List<string> richest;
            lock (MainCity.Server.Accounts)
            {
                long most = MainCity.Server.Accounts.Gangs.Values.Max(g => g.Wealth);
                richest = MainCity.Server.Accounts.Gangs.Values.Where(g => g.Wealth == most).Select(g => "_GangName text=\"" + g.Name + "\"").ToList();
            }
            // A page that another test of the shared game fetched is kept five minutes: it is made old.
            RankManager.Instance.LocalRankList(com.elvitix.mo.message.RankMethod.rank_gang, 0)?.ResetTimeStamp();
            MainCity.Click("Sociaty/btn_sociaty_chart");
            string grid = MainCity.CT + "ChartsMainWindow/Scroll/showGrid";
            Assert.True(MainCity.Run(() => richest.Any(MainCity.Do("show " + grid + "/r1").Contains), 600), MainCity.Do("show " + grid));
            MainCity.Click("ChartsMainWindow/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("Sociaty", 500));
            MainCity.Click("Sociaty/DefaultCloseButton");
            Assert.True(MainCity.WaitFor("MainWindow", 500));
        }

        /// <summary>Moves the server's clock to today's HH:MM:SS and logs in again, so the client takes that time.</summary>
        static void BattleClock(int hour, int minute, int second)
        {
            GameServer.Server.ClockOffset = System.DateTime.UtcNow.Date.AddHours(hour).AddMinutes(minute).AddSeconds(second) - System.DateTime.UtcNow;
            Assert.True(MainCity.WaitFor("MainWindow", 500), MainCity.Do("windows"));
            MainCity.LogInAgain();
        }

        [Fact]
        public void AGuildSignsUpForTheGuildBattleTakesACityFromItsRivalAndEndsWithItsOwnersPointsAndReward()
        {
            const string map = "GuildBattleMap/";
            CreateGuild("Battlers");
            MainCity.Click("Sociaty/DefaultCloseButton");
            GameServer.Account rival = MainCity.Server.Accounts.Others()[0];
            System.TimeSpan clock = GameServer.Server.ClockOffset;
            try
            {
                // The battle's sign-up (20:00 on the server's clock, each day): the city's entry shows for a player in a guild.
                BattleClock(20, 5, 0);
                Assert.True(MainCity.Run(() => MainCity.IsOpen("MainWindow/m_Town/GuildBattle"), 300), MainCity.Do("show " + MainCity.CT + "MainWindow/m_Town"));
                // The other guild signs up; the player's guild signs up as its president opens the map.
                lock (MainCity.Server.Accounts)
                {
                    MainCity.Server.JoinBattle(rival);
                    rival.Currencies[(int)com.elvitix.mo.message.PlayerAttType.player_fight_max] = 100;
                }
                MainCity.Click("MainWindow/m_Town/GuildBattle");
                Assert.True(MainCity.WaitFor("GuildBattleMap", 600), MainCity.Do("windows"));
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + map + "mTxtCurStatus").Contains("Sign-up"), 300));
                // A mate's vote is pushed to the members on the map, on the battle's link.
                GameServer.Account mate = MainCity.Server.Accounts.Others()[1];
                lock (MainCity.Server.Accounts)
                {
                    if (mate.GangId != 0) MainCity.Server.LeaveGang(mate, MainCity.Server.Accounts.Gangs[mate.GangId], 241603);
                    MainCity.Server.JoinGang(mate, MainCity.Server.Accounts.Gangs[MainCity.Server.Accounts.ByNickName(MainCity.PlayerName).GangId]);
                    Assert.Equal(0, MainCity.Server.BattleVote(mate, 102).Success);
                }
                Assert.True(MainCity.Run(() => GuildBattleManager.GetInstance().voteInfoList.Exists(v => v.cityid == 102 && v.vote == 1), 300));
                // The president's vote for a state's first city makes it the guild's attack.
                MainCity.Click(map + "States/1");
                MainCity.Click(map + "CitySel/City1");
                Assert.True(MainCity.Run(() => MainCity.IsOpen(map + "CitySel/City1/Attack"), 300), MainCity.Do("show " + MainCity.CT + map + "CitySel"));
                Assert.Equal(101, GuildBattleManager.GetInstance().attackCity);
                MainCity.Click(map + "DefaultCloseButton");
                // The first round's broadcast: the guilds are matched, each told its rival.
                BattleClock(20, 31, 5);
                MainCity.Click("MainWindow/m_Town/GuildBattle");
                Assert.True(MainCity.WaitFor("GuildBattleMap", 600), MainCity.Do("windows"));
                Assert.True(MainCity.Run(() => GuildBattleManager.GetInstance().matchInfo != null, 300));
                Assert.Equal(0, GuildBattleManager.GetInstance().matchInfo.result);
                Assert.Equal("Guild of " + rival.Player.NickName, GuildBattleManager.GetInstance().matchInfo.enemyName);
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + map + "Talk").Contains("Your rival this round: Guild of " + rival.Player.NickName), 300), MainCity.Do("show " + MainCity.CT + map + "Talk"));
                // The round's fight: the map leads to the fight window, a duel by force against the
                // rival's member (weaker here) brings the rival to 0 and the guild takes its city.
                MainCity.Click(map + "DefaultCloseButton");
                BattleClock(20, 32, 5);
                MainCity.Click("MainWindow/m_Town/GuildBattle");
                Assert.True(MainCity.WaitFor("GuildBattleMap", 600), MainCity.Do("windows"));
                MainCity.Click(map + "mBtnGotoFight");
                Assert.True(MainCity.WaitFor("GuildBattleWindow", 600), MainCity.Do("windows"));
                // The city fought for, the match's.
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GuildBattleWindow/mTxtCityName").Contains("\"North Fort\""), 300), MainCity.Do("show " + MainCity.CT + "GuildBattleWindow/mTxtCityName"));
                // The kill charts list both guilds' members.
                MainCity.Click("GuildBattleWindow/mBtnMyKillCharts");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GuildBattleWindow/Kills/Us").Contains("labelName text=\"" + MainCity.PlayerName + "\""), 300), MainCity.Do("show " + MainCity.CT + "GuildBattleWindow/Kills/Us"));
                MainCity.Click("GuildBattleWindow/Kills/Us/Close");
                MainCity.Click("GuildBattleWindow/mBtnHisKillCharts");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GuildBattleWindow/Kills/Enemy").Contains("whyText text=\"" + rival.Player.NickName + "\""), 300), MainCity.Do("show " + MainCity.CT + "GuildBattleWindow/Kills/Enemy"));
                MainCity.Click("GuildBattleWindow/Kills/Enemy/Close");
                MainCity.Click("GuildBattleWindow/mBtnFight");
                Assert.True(MainCity.Run(() => GuildBattleManager.GetInstance().occupyCity.Contains(101), 3000), MainCity.Do("windows"));
                Assert.True(MainCity.Run(() => MainCity.WaitFor("GuildBattleMap", 1) && !MainCity.IsOpen("GuildBattleWindow"), 3000), MainCity.Do("windows"));
                // the map asks the member's part again as it opens (SCGangBattleInfo): the kill is counted
                Assert.True(MainCity.Run(() => GuildBattleManager.GetInstance().memberInfo.killNum_ == 1, 300), "kills: " + GuildBattleManager.GetInstance().memberInfo.killNum_);
                // The battle's charts: the guild by its points, the player by its contribution.
                string grid = MainCity.CT + "ChartsMainWindow/Scroll/showGrid";
                MainCity.Click(map + "personConBtn");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + grid + "/r1").Contains("roleJobName text=\"" + MainCity.PlayerName + "\""), 600), MainCity.Do("show " + grid));
                MainCity.Click("ChartsMainWindow/DefaultCloseButton");
                MainCity.Click(map + "sociatyConBtn");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + grid + "/r1").Contains("mGangName text=\"Battlers\""), 600), MainCity.Do("show " + grid));
                MainCity.Click("ChartsMainWindow/DefaultCloseButton");
                // The battle's end: its cities' owners by their points, and the owners' reward by mail.
                MainCity.Click(map + "DefaultCloseButton");
                BattleClock(20, 41, 50);
                MainCity.Click("MainWindow/m_Town/GuildBattle");
                Assert.True(MainCity.WaitFor("GuildBattleMap", 600), MainCity.Do("windows"));
                // MsgConfig 370, when the battle ends on the client's clock: its button leads to the cities.
                Assert.True(MainCity.Run(() => MainCity.Do("show " + DialogBox).Contains("m_LabelTextContent text=\"The guild battle is over\""), 30000), MainCity.Do("windows"));
                MainCity.Do("click " + Dialog + "btn0");
                Assert.True(MainCity.WaitFor("GuildBattleShopWindow", 600), MainCity.Do("windows"));
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GuildBattleShopWindow/Cities/1/Name").Contains("Battlers"), 600), MainCity.Do("show " + MainCity.CT + "GuildBattleShopWindow/Cities"));
                // Its two cities: the second round's, fought with no fight window open, settled on the server's clock.
                lock (MainCity.Server.Accounts)
                    Assert.Contains(MainCity.Server.Accounts.ByNickName(MainCity.PlayerName).Mails, m => m.Attachment.ContainsKey(1002) && m.Content == "The guild battle is over: your guild holds 2 cities");
                // The first place's city, and its shop (store 21), where the owner's member buys.
                MainCity.Click("GuildBattleShopWindow/Cities/1");
                Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "GuideWarTownWindow/Title").Contains("text=\"The guild battle's city 1\""), 600), MainCity.Do("windows"));
                MainCity.Click("GuideWarTownWindow/ShopBtn");
                Assert.True(MainCity.WaitFor("PropShopWindow/m_Grids/2101", 300), MainCity.Do("windows"));
                int stones = ElviTix.Manager.BagData.OP.CountItem(100002);
                // the coins of both buys (2101: 200, 2701: 100), whatever earlier tests spent
                MainCity.AtLeast(com.elvitix.mo.message.PlayerAttType.player_coin, 300);
                MainCity.Click("PropShopWindow/m_Grids/2101");
                MainCity.Click("PropShopWindow/popTF/MainShop/Popup/btnYes");
                Assert.True(MainCity.Run(() => ElviTix.Manager.BagData.OP.CountItem(100002) == stones + 1, 300));
                MainCity.Click("PropShopWindow/m_BtnClose");
                MainCity.Click("GuideWarTownWindow/DefaultCloseButton");
                // The seventh city's shop (store 27), held by no guild here: the buy is refused.
                MainCity.Click("GuildBattleShopWindow/Cities/7");
                Assert.True(MainCity.WaitFor("PropShopWindow/m_Grids/2701", 300), MainCity.Do("windows"));
                MainCity.Click("PropShopWindow/m_Grids/2701");
                MainCity.Click("PropShopWindow/popTF/MainShop/Popup/btnYes");
                Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("Only the guild holding this city buys in its shop"), 300));
                MainCity.Click("PropShopWindow/m_BtnClose");
                // The cities' names, hidden for their reveal at the battle's end, are shown again.
                Assert.True(MainCity.IsOpen("GuildBattleShopWindow/Cities/1/Name"), MainCity.Do("show " + MainCity.CT + "GuildBattleShopWindow/Cities"));
                MainCity.Click("GuildBattleShopWindow/DefaultCloseButton");
                // The reward mail shows its coins (1000 a city) and, taken, adds them and goes.
                if (MainCity.IsOpen("GuildBattleMap")) MainCity.Click(map + "DefaultCloseButton");
                MainCity.Click("ChatMiniWindow");
                MainCity.Click(Chat + "tabs/mail");
                Transform mail = null;
                Assert.True(MainCity.Run(() => (mail = UICamera.FindPath(MainCity.CT + Chat + "mMail").transform.Cast<Transform>().FirstOrDefault(m => MainCity.Do("show " + MainCity.CT + Chat + "mMail/" + m.name).Contains("holds 2 cities"))) != null, 300));
                Assert.Contains("m_AchNum text=\"2000\"", MainCity.Do("show " + MainCity.CT + Chat + "mMail/" + mail.name));
                long coins = PlayerManager.GetInstance().m_Coin;
                MainCity.Click(Chat + "mMail/" + mail.name + "/receiveBt");
                Assert.True(MainCity.Run(() => PlayerManager.GetInstance().m_Coin == coins + 2000 && UICamera.FindPath(MainCity.CT + Chat + "mMail/" + mail.name) == null, 300));
                MainCity.Click(Chat + "m_BtnClose");
                Assert.True(MainCity.WaitFor("MainWindow", 500));
                // A guild out of the battle (nojoin) is told so on the map (GwTalk 18).
                com.elvitix.mo.message.GangBattleStatus status = GuildBattleManager.GetInstance().battleStatus;
                GuildBattleManager.GetInstance().battleStatus = com.elvitix.mo.message.GangBattleStatus.nojoin;
                List<ElviTix.TableUtility.GwTalk> talks = GuildBattleManager.GetInstance().GetCurTalk();
                GuildBattleManager.GetInstance().battleStatus = status;
                Assert.Equal("Your guild is not in this battle.", talks[0].beTalk);
            }
            finally
            {
                if (MainCity.IsOpen("GuildBattleMap")) MainCity.Click(map + "DefaultCloseButton");
                GameServer.Server.ClockOffset = clock;
                MainCity.LogInAgain();
            }
        }

        [Fact]
        public void AChatLineIsSentAndAnotherPlayersLineIsReceivedInTheWorldChannel()
        {
            OpenChat();
            Assert.Contains("label text=\"World\"", MainCity.Do("show " + MainCity.CT + Chat + "tabs/world"));
            MainCity.Do("type " + MainCity.CT + Chat + "mInput/input hello all");
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + Chat + "mChat").Contains("text=\"hello all\""), 200));

            GameServer.Account other = MainCity.Server.Accounts.Others()[1];
            lock (MainCity.Server.Accounts)
                Assert.True(MainCity.Server.Say(other, (int)ChatData.ChatType.World, 0, ChatData.makeSimpleMessage("hi from afar")));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + Chat + "mChat").Contains("text=\"hi from afar\""), 300));
            Assert.Contains("text=\"" + other.Player.NickName + ":\"", MainCity.Do("show " + MainCity.CT + Chat + "mChat"));
            CloseChat();
        }

        [Fact]
        public void TheChatsAddMenuFadesInWithItsEntriesAndTheSparEntryTellsHowToSpar()
        {
            OpenChat();
            MainCity.Click(Chat + "m_AddBt");
            // The menu's panel fades in by its tween, with the equipment's link, the expressions and the spar.
            Assert.True(MainCity.Run(() => UICamera.FindPath(MainCity.CT + Chat + "m_Add").GetComponent<UIPanel>().alpha == 1f, 100));
            Assert.True(MainCity.IsOpen(Chat + "m_Add/m_AddEquip") && MainCity.IsOpen(Chat + "m_Add/m_AddExpression"));
            // The spar entry tells where a spar is asked (MsgConfig 107) and closes the menu.
            MainCity.Click(Chat + "m_Add/m_AddFight");
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("text=\"To spar, tap an online friend among your contacts\""), 30));
            Assert.False(MainCity.IsOpen(Chat + "m_Add"));
            CloseChat();
        }

        [Fact]
        public void AnExpressionPickedFromTheAddMenuIsSentAndShownAsItsSprite()
        {
            OpenChat();
            MainCity.Click(Chat + "m_AddBt");
            MainCity.Click(Chat + "m_Add/m_AddExpression");
            // The view lists the ExpressionBase rows; a pick writes it into the input and closes the view.
            string view = Chat + "UI_ChatAddExpression(Clone)";
            Assert.True(MainCity.Run(() => UICamera.FindPath(MainCity.CT + view + "/grid/8") != null, 100));
            MainCity.Click(view + "/grid/3");
            Assert.True(MainCity.Run(() => UICamera.FindPath(MainCity.CT + view) == null, 100));
            Assert.Contains("input=\"#3#\"", MainCity.Do("show " + MainCity.CT + Chat + "mInput"));
            // Sent as its element (2, then its id), which the other players have from the server, and shown as its sprite.
            MainCity.Click(Chat + "m_BtnSend");
            Assert.True(MainCity.Run(() => { lock (MainCity.Server.Accounts) return MainCity.Server.Accounts.Chat.Exists(line => line.Text == "§23"); }, 300));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + Chat + "mChat").Contains("Expression sprite=3"), 300));
            CloseChat();
        }

        [Fact]
        public void AnEquipmentPickedFromTheAddMenuIsSentAsALinkToThePiece()
        {
            OpenChat();
            MainCity.Click(Chat + "m_AddBt");
            MainCity.Click(Chat + "m_Add/m_AddEquip");
            // The window lists the player's pieces of equipment; a pick writes it into the input and closes the window.
            Transform row = null;
            Assert.True(MainCity.Run(() => (row = UICamera.FindPath(MainCity.CT + "ChatEquipWindow/Scroll/grid")?.transform.Cast<Transform>().FirstOrDefault(t => t.gameObject.activeSelf && t.Find("name") != null)) != null, 300), MainCity.Do("show " + MainCity.CT + "ChatEquipWindow"));
            string name = row.Find("name").GetComponent<UILabel>().text;
            MainCity.Click("ChatEquipWindow/Scroll/grid/" + row.name + "@1");
            Assert.True(MainCity.WaitFor("ChatWindow", 300));
            Assert.Contains("input=\"[" + name + "]\"", MainCity.Do("show " + MainCity.CT + Chat + "mInput"));
            // Sent as its link element (1, the piece's uid, its text), which the line shows as a link.
            MainCity.Click(Chat + "m_BtnSend");
            string line = null;
            Assert.True(MainCity.Run(() => { lock (MainCity.Server.Accounts) line = MainCity.Server.Accounts.Chat.Last().Text; return line.StartsWith("§1") && line.EndsWith(":[" + name + "]"); }, 300), line);
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + Chat + "mChat").Contains("Equip text=\"[" + name + "]\""), 300));
            CloseChat();
        }

        [Fact]
        public void ASparInvitationIsDeclinedThenCalledOffByTheInviter()
        {
            OpenChat();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            GameServer.Account other = MainCity.Server.Accounts.Others()[1];
            int invite = (int)com.elvitix.mo.message.pvpCode.invite, cancel = (int)com.elvitix.mo.message.pvpCode.cancel;
            // The server relays a player's invitation (CSArenaPVP): the invited player's window names the inviter.
            lock (MainCity.Server.Accounts)
                Assert.Equal(0, MainCity.Server.Spar(other, me.Player.Pid, invite));
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + "InviteBattleWindow").Contains("tipLb text=\"" + other.Player.NickName + " asks you to spar\""), 300));
            // Declined, the window closes and the invitation is over: the inviter can no longer call it off.
            MainCity.Click("InviteBattleWindow/declineBt");
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("InviteBattleWindow"), 300));
            lock (MainCity.Server.Accounts)
                Assert.Equal(GameServer.Server.Refused, MainCity.Server.Spar(other, me.Player.Pid, cancel));
            // Invited again, the inviter calls it off: the window closes with its note (MsgConfig 5307).
            lock (MainCity.Server.Accounts)
                Assert.Equal(0, MainCity.Server.Spar(other, me.Player.Pid, invite));
            Assert.True(MainCity.WaitFor("InviteBattleWindow", 300));
            lock (MainCity.Server.Accounts)
                Assert.Equal(0, MainCity.Server.Spar(other, me.Player.Pid, cancel));
            Assert.True(MainCity.Run(() => MainCity.Do("show UI_Root/WinRoot/CT2/MsgDisplay/m_NtfDisplayer").Contains("text=\"" + other.Player.NickName + " called the spar off\""), 300));
            Assert.True(MainCity.Run(() => !MainCity.IsOpen("InviteBattleWindow"), 300));
            CloseChat();
        }

        [Fact]
        public void AFriendsRequestAndTheWelcomeMailAreReadAndTheWelcomesAttachmentTaken()
        {
            OpenChat();
            // One of the server's own players asks to be a friend: its mail comes at once.
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            GameServer.Account other = MainCity.Server.Accounts.Others()[0];
            lock (MainCity.Server.Accounts)
                MainCity.Server.AskFriend(other, me);
            MainCity.Click(Chat + "tabs/mail");
            Transform mails = UICamera.FindPath(MainCity.CT + Chat + "mMail").transform;
            Assert.True(MainCity.Run(() => MainCity.Do("show " + MainCity.CT + Chat + "mMail").Contains("text=\"" + other.Player.NickName + " asks to be your friend\""), 300));
            int count = mails.childCount;
            // The request has no attachment, so no take button.
            Transform request = mails.Cast<Transform>().First(m => MainCity.Do("show " + MainCity.CT + Chat + "mMail/" + m.name).Contains("asks to be your friend"));
            Assert.False(MainCity.IsOpen(Chat + "mMail/" + request.name + "/receiveBt"));
            Transform mail = mails.Cast<Transform>().First(m => MainCity.Do("show " + MainCity.CT + Chat + "mMail/" + m.name).Contains("text=\"Welcome\""));
            int jades = ElviTix.Manager.BagData.OP.GetItems(501).Sum(item => (int)item.count);
            MainCity.Click(Chat + "mMail/" + mail.name + "/receiveBt");
            // The welcome mail goes, and its 10 soul jades are in the bag.
            Assert.True(MainCity.Run(() => mails.childCount == count - 1, 300));
            Assert.Equal(jades + 10, ElviTix.Manager.BagData.OP.GetItems(501).Sum(item => (int)item.count));
            CloseChat();
        }

        static string Text(Transform element)
        {
            UISprite sprite = element.GetComponent<UISprite>();
            return sprite != null ? "[" + sprite.spriteName + "]" : element.GetComponent<UILabel>().text;
        }

        /// <summary>Opens the menu of the contact named NAME in the contacts' GRID and clicks its item at INDEX.</summary>
        static void ContactMenu(string grid, string name, int index)
        {
            string path = MainCity.CT + Chat + "contactsView/mainTable/" + grid;
            Assert.True(MainCity.Run(() => MainCity.Do("show " + path).Contains("nameLb text=\"" + name + "\""), 300));
            // Rows of one sort share a name, as the menu's items do: a typed click names the Nth of them.
            Transform contact = UICamera.FindPath(path).transform.Cast<Transform>().First(c => c.Find("nameLb").GetComponent<UILabel>().text == name);
            int nth = contact.parent.Cast<Transform>().TakeWhile(c => c != contact).Count(c => c.name == contact.name) + 1;
            Assert.Equal("clicked " + path + "/" + contact.name + "@" + nth + "/iconSp", MainCity.Do("click " + path + "/" + contact.name + "@" + nth + "/iconSp"));
            MainCity.Click(Chat + "mMenu/MenuItem(Clone)@" + (index + 1));
        }

        [Fact]
        public void AStrangersFriendRequestIsAcceptedTheFriendRemovedThenBlockedAndUnblocked()
        {
            OpenChat();
            GameServer.Account me = MainCity.Server.Accounts.ByNickName(MainCity.PlayerName);
            GameServer.Account other = MainCity.Server.Accounts.Others()[2];
            string name = other.Player.NickName, friends = MainCity.CT + Chat + "contactsView/mainTable/friendGrid";
            // It asked the player at the first login (a mail and a whisper); it whispers again, so it is a
            // stranger contact: its menu adds it as a friend.
            Assert.Contains(me.Mails, mail => mail.Content == name + " asks to be your friend");
            lock (MainCity.Server.Accounts)
                Assert.True(MainCity.Server.Say(other, (int)ChatData.ChatType.Private, me.Player.Pid, ChatData.makeSimpleMessage("Shall we be friends?")));
            ContactMenu("strangerGrid", name, 0);
            Assert.True(MainCity.Run(() => MainCity.Do("show " + friends).Contains("nameLb text=\"" + name + "\""), 300));
            Assert.DoesNotContain("nameLb text=\"" + name + "\"", MainCity.Do("show " + MainCity.CT + Chat + "contactsView/mainTable/strangerGrid"));
            Assert.Contains(other.Player.Pid, me.Friends);
            // Reopened, the friends' list shows its power, the force the server counts (its defending hero's).
            CloseChat();
            OpenChat();
            Assert.True(MainCity.Run(() => MainCity.Do("show " + friends).Contains("fightLb text=\"" + GameServer.Server.HeroForce(other, other.Heroes[1]) + "\""), 300), MainCity.Do("show " + friends));
            // Its lines read (its row opens the whisper), it stays listed.
            Transform row = UICamera.FindPath(friends).transform.Cast<Transform>().First(c => c.Find("nameLb").GetComponent<UILabel>().text == name);
            row.name = "Clicked";
            Assert.Equal("clicked " + friends + "/Clicked", MainCity.Do("click " + friends + "/Clicked"));
            Assert.True(MainCity.Run(() => row.name.EndsWith("B"), 300));
            // A friend's menu removes it (MsgConfig 244, yes).
            ContactMenu("friendGrid", name, 0);
            Assert.True(MainCity.Run(() => UICamera.FindPath(Dialog + "btn1") != null, 100));
            MainCity.Run(() => false, 100);
            Assert.Equal("clicked " + Dialog + "btn1", MainCity.Do("click " + Dialog + "btn1"));
            Assert.True(MainCity.Run(() => !me.Friends.Contains(other.Player.Pid) && !MainCity.Do("show " + friends).Contains("\"" + name + "\""), 300));
            // It whispers again: its second item blocks it, and a blocked contact's second item unblocks it.
            lock (MainCity.Server.Accounts)
                Assert.True(MainCity.Server.Say(other, (int)ChatData.ChatType.Private, me.Player.Pid, ChatData.makeSimpleMessage("psst")));
            ContactMenu("strangerGrid", name, 1);
            Assert.True(MainCity.Run(() => me.Blacks.Contains(other.Player.Pid), 300));
            ContactMenu("blackGrid", name, 1);
            Assert.True(MainCity.Run(() => !me.Blacks.Contains(other.Player.Pid) && !MainCity.Do("show " + MainCity.CT + Chat + "contactsView/mainTable/blackGrid").Contains("\"" + name + "\""), 300));
            CloseChat();
        }

        [Fact]
        public void DonationsTitlesAndTheGuildListFollowTheGuildsRules()
        {
            MainCity.Enter();
            // A donation is read from its ConstDefinition row (75 + its index): coins, diamonds,
            // contribution, feats, effect; a row missing or not of five values gives nothing.
            ElviTix.Sociaty.Donation first = new ElviTix.Sociaty.Donation(0);
            Assert.Equal(new[] { 100, 0, 0, 10, 1193 }, new[] { first.Gold, first.Diamond, first.Contribution, first.Feats, first.Best });
            Assert.Equal(0, ElviTix.Sociaty.Donation.IndexOfDonation(first.td_key));
            Assert.Equal(0, new ElviTix.Sociaty.Donation(5).Gold + new ElviTix.Sociaty.Donation(5).Feats);

            // Each title's permissions (ConstDefinition 83-85, a bit a command): a member may
            // donate and quit, but not take members in or expel them.
            ElviTix.Sociaty.SociatyManager guilds = ElviTix.Sociaty.SociatyManager.instance;
            uint member = guilds.BasePermissions(ElviTix.Sociaty.GangTitle.MEMBER);
            System.Func<uint, com.elvitix.mo.message.GangCMDID, bool> may = (mask, cmd) => (mask & (1u << (int)cmd)) != 0;
            Assert.True(may(member, com.elvitix.mo.message.GangCMDID.donate) && may(member, com.elvitix.mo.message.GangCMDID.quit_gang));
            Assert.False(may(member, com.elvitix.mo.message.GangCMDID.accept_member) || may(member, com.elvitix.mo.message.GangCMDID.expel_member));
            Assert.True(may(guilds.BasePermissions(ElviTix.Sociaty.GangTitle.PRESIDENT), com.elvitix.mo.message.GangCMDID.expel_member));
            // A command's kind is the id the result comes back under.
            Assert.Equal((int)com.elvitix.mo.message.GangCMDID.quit_gang, (int)ElviTix.Sociaty.GangCMDType.member_quit);

            // The join window's sort: by level, higher first; the order flips on a second click.
            JoinGangAdapter.GangCompare compare = new JoinGangAdapter.GangCompare();
            compare.sortIndex = 1;
            com.elvitix.mo.message.GangAbstract low = new com.elvitix.mo.message.GangAbstract { name = "a", level = 1, chiefname = "x" };
            com.elvitix.mo.message.GangAbstract high = new com.elvitix.mo.message.GangAbstract { name = "a", level = 3, chiefname = "x" };
            Assert.True(compare.Compare(high, low) < 0);
            compare.order = -1;
            Assert.True(compare.Compare(high, low) > 0);
        }

        [Fact]
        public void TypedChatBecomesElementsThatTheChatLineLaysOut()
        {
            GameObject go = new GameObject("Input");
            WUIInput input = go.AddComponent<WUIInput>();
            input.input = go.AddComponent<UIInput>();
            WUIInput.regExpression(5);
            string sent = null;
            input.onSubmit = s => { sent = s; return true; };
            input.input.value = "hi #5# #77# there";
            input.OnLSubmit();
            // A registered expression becomes its own element; an unknown one stays text.
            Assert.Equal("§0hi §25§0 #77# there", sent);
            Assert.Equal(string.Empty, input.input.value);

            LogMessageItem line = new GameObject("Line").AddComponent<LogMessageItem>();
            line.data = new ChatData.Message { name = "Ann", content = sent };
            List<string> shown = new List<string>();
            foreach (Transform element in line.transform)
                shown.Add(Text(element));
            Assert.Equal(new[] { "Ann:", "hi ", "[5]", " #77# there" }, shown);
            Assert.True(line.height > 0);

            // A refused message stays in the input.
            input.onSubmit = s => false;
            input.input.value = "again";
            input.OnLSubmit();
            Assert.Equal("again", input.input.value);
        }

        [Fact]
        public void PrivateMessagesMailAndEnergyFollowTheChatRules()
        {
            ChatData chat = new ChatData();
            chat.init();
            List<ChatData.Message.Msg> told = new List<ChatData.Message.Msg>();
            chat.onChange += (id, data) => told.Add((ChatData.Message.Msg)id);

            // A private message from a stranger makes a contacter with one unread message.
            chat.addMessage(new ChatData.Message { chatType = ChatData.ChatType.Private, roleId = 7, content = "a" });
            ChatData.Contacter stranger = chat.getContacter(7);
            Assert.True(stranger.isStranger);
            Assert.Equal(1, stranger.unread);
            Assert.Equal("a", chat.getMessage(ChatData.ChatType.Private, 7, 0).content);
            Assert.Null(chat.getMessage(ChatData.ChatType.World, 0, 0));

            // Messages from a blocked player are dropped.
            com.elvitix.mo.message.FriendInfo info = new com.elvitix.mo.message.FriendInfo();
            info.PlayerId = 7;
            chat.addBlack(info);
            chat.addMessage(new ChatData.Message { chatType = ChatData.ChatType.Private, roleId = 7, content = "b" });
            Assert.Equal("a", chat.getMessage(ChatData.ChatType.Private, 7, 0).content);
            Assert.Contains(ChatData.Message.Msg.eMsgNewContacter, told);

            // Mail is kept newest first and paged backwards from a time.
            for (int i = 1; i <= 7; i++)
                chat.addMail(new ChatData.Mail { mailId = i, createTime = i * 10, msg = "m" + i });
            Assert.Equal(70, chat.getMail(0).createTime);
            List<ChatData.Mail> page = chat.getMails(0, -5);
            Assert.Equal(new long[] { 70, 60, 50, 40, 30 }, page.ConvertAll(m => m.createTime));
            Assert.Equal(new long[] { 20, 10 }, chat.getMails(30, -5).ConvertAll(m => m.createTime));
            chat.delMail(7);
            Assert.Equal(6, chat.getMailCount());
            chat.clearMail();
            Assert.Equal(0, chat.getMailCount());

            // Energy stays within 0 and 100 and each change is told.
            chat.energy -= 150;
            Assert.Equal(0f, chat.energy);
            Assert.Equal(ChatData.Message.Msg.eMsgMyCD, told[told.Count - 1]);
        }
    }
}
