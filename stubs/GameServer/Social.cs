// Stand-in for the game's server: guilds, chat, mail and friends. The other players are the
// server's own accounts (Accounts.Others): the first of them leads a guild that takes whoever
// asks to join.
namespace GameServer
{
    using System.Collections.Generic;
    using com.elvitix.mo.message;
    using ElviTix.Sociaty;
    using ElviTix.TableUtility;

    public partial class Server
    {
        /// <summary>
        /// The client's socket link that chat comes on (NetworkManager.ServerType.Chat).
        /// </summary>
        private const int ChatLink = 2;

        /// <summary>
        /// The server's own players, and the guild the first of them leads.
        /// </summary>
        private List<Account> Others()
        {
            List<Account> others = this.Accounts.Others();
            if (others[0].GangId == 0)
            {
                this.NewGang(others[0], "Guild of " + others[0].Player.NickName);
            }
            return others;
        }

        private Gang NewGang(Account leader, string name)
        {
            Gang gang = new Gang();
            // A guild that is gone leaves its id unused.
            gang.Id = 1;
            foreach (int id in this.Accounts.Gangs.Keys)
            {
                gang.Id = System.Math.Max(gang.Id, id + 1);
            }
            gang.Name = name;
            gang.Members.Add(leader.Player.Pid);
            this.Accounts.Gangs[gang.Id] = gang;
            leader.GangId = gang.Id;
            leader.Currencies[(int)PlayerAttType.player_gang_id] = gang.Id;
            leader.Currencies[(int)PlayerAttType.player_gang_title] = (int)GangTitle.PRESIDENT;
            return gang;
        }

        private Gang GangOf(Account account)
        {
            Gang gang;
            return this.Accounts.Gangs.TryGetValue(account.GangId, out gang) ? gang : null;
        }

        private GangDetail GangMessage(Gang gang)
        {
            GangDetail detail = Request.New<GangDetail>(MessageID.GangDetail);
            detail.SetId(gang.Id);
            detail.SetName(gang.Name);
            detail.SetLv(gang.Level);
            detail.SetWg_lv(gang.WgLevel);
            detail.SetCk_lv(gang.CkLevel);
            detail.SetWealth((int)gang.Wealth);
            detail.SetMemberCount(gang.Members.Count);
            detail.SetAutoJoin(gang.AutoJoin);
            detail.SetLimit_lv(gang.LimitLevel);
            detail.SetDeclaration(gang.Declaration);
            Account leader = this.Accounts.ByPid(gang.Members[0]);
            detail.SetPresident(leader == null ? string.Empty : leader.Player.NickName);
            return detail;
        }

        private bool Online(Account account)
        {
            lock (this.connections)
            {
                foreach (Connection connection in this.connections)
                {
                    if (connection.Account == account)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private FriendInfo FriendMessage(Account account)
        {
            FriendInfo info = Request.New<FriendInfo>(MessageID.FriendInfo);
            info.PlayerId = account.Player.Pid;
            info.Name = account.Player.NickName ?? string.Empty;
            info.Level = account.Player.Level;
            info.GangId = account.GangId;
            info.PlayerState = this.Online(account) ? 1 : 0;
            info.FightValue = (int)Force(account);
            return info;
        }

        /// <summary>
        /// Makes a guild led by the player, when the player has none and the name is free.
        /// </summary>
        [Handles(MessageID.CSCreateGang)]
        private void CreateGang(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSCreateGang asked = request.Message<CSCreateGang>();
            SCCreateGang ret = Request.New<SCCreateGang>(MessageID.SCCreateGang);
            Account account = request.Account;
            this.Others();
            bool taken = false;
            foreach (Gang other in this.Accounts.Gangs.Values)
            {
                taken |= other.Name == asked.Name;
            }
            if (account.GangId != 0 || string.IsNullOrEmpty(asked.Name) || taken)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            // The client's own price of a guild (ConstDefinition 67, SociatyManager.RMBCost).
            ConstDefinition cost = Tables.Get<ConstDefinition>(67);
            if (!account.Pay((int)PlayerAttType.player_diamond, cost == null ? 0 : cost.intValue))
            {
                ret.RetCode = NotEnoughItems;
                request.Reply(ret);
                return;
            }
            Gang gang = this.NewGang(account, asked.Name);
            gang.Declaration = asked.Declaration ?? string.Empty;
            // The server's own players who are in no guild apply to the new one.
            foreach (Account other in this.Accounts.Others())
            {
                if (other.GangId == 0)
                {
                    gang.Applicants.Add(other.Player.Pid);
                }
            }
            ret.GangInfo = this.GangMessage(gang);
            ret.AddAtts(PlayerAttribute(account, (int)PlayerAttType.player_gang_id));
            ret.AddAtts(PlayerAttribute(account, (int)PlayerAttType.player_gang_title));
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The guilds a player may join: all that the player is not in.
        /// </summary>
        [Handles(MessageID.CSGetRecGangList)]
        private void GetRecGangList(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetRecGangList ret = Request.New<SCGetRecGangList>(MessageID.SCGetRecGangList);
            this.Others();
            foreach (Gang gang in this.Accounts.Gangs.Values)
            {
                if (gang.Id == request.Account.GangId)
                {
                    continue;
                }
                GangAbstract entry = Request.New<GangAbstract>(MessageID.GangAbstract);
                entry.SetId(gang.Id);
                entry.SetName(gang.Name);
                entry.SetLv(gang.Level);
                entry.SetMemberCount(gang.Members.Count);
                Account leader = this.Accounts.ByPid(gang.Members[0]);
                entry.SetPresident(leader == null ? string.Empty : leader.Player.NickName);
                entry.SetDeclaration(gang.Declaration);
                entry.SetForce((int)System.Linq.Enumerable.Sum(gang.Members, pid => this.Accounts.ByPid(pid) == null ? 0 : Force(this.Accounts.ByPid(pid))));
                ret.AddGangInfo(entry);
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// Joins the first asked guild (by id or name) that exists; every guild here takes the
        /// player at once.
        /// </summary>
        [Handles(MessageID.CSJoinGang)]
        private void JoinGang(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSJoinGang asked = request.Message<CSJoinGang>();
            SCJoinGang ret = Request.New<SCJoinGang>(MessageID.SCJoinGang);
            Account account = request.Account;
            this.Others();
            Gang gang = null;
            foreach (Gang other in this.Accounts.Gangs.Values)
            {
                if (gang == null && (asked.GangIDList.Contains(other.Id) || asked.GangNameList.Contains(other.Name)))
                {
                    gang = other;
                }
            }
            if (account.GangId != 0 || gang == null)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            this.JoinGang(account, gang);
            ret.RetCode = 0;
            request.Reply(ret);
            // The guild takes the application at once: the member update tells the player so.
            SCUpdGangMembers update = Request.New<SCUpdGangMembers>(MessageID.SCUpdGangMembers);
            MemberInfo info = this.MemberMessage(account);
            info.OnlineState = 1;
            update.AddUpdMembers(info);
            request.Reply(update);
        }

        /// <summary>
        /// The players who applied to the player's guild and are still in no guild.
        /// </summary>
        [Handles(MessageID.CSGetApplications)]
        private void GetApplications(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetApplications ret = Request.New<SCGetApplications>(MessageID.SCGetApplications);
            Gang gang = this.GangOf(request.Account);
            foreach (int pid in gang == null ? new List<int>() : gang.Applicants)
            {
                Account applicant = this.Accounts.ByPid(pid);
                if (applicant != null && applicant.GangId == 0)
                {
                    ret.AddApplications(this.MemberMessage(applicant));
                }
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The account (a client's or one of the server's own players) joins the guild as a member;
        /// the other members online are told, and each member the guild's new head count.
        /// </summary>
        public void JoinGang(Account account, Gang gang)
        {
            gang.Members.Add(account.Player.Pid);
            account.GangId = gang.Id;
            account.Currencies[(int)PlayerAttType.player_gang_id] = gang.Id;
            account.Currencies[(int)PlayerAttType.player_gang_title] = (int)GangTitle.MEMBER;
            this.News(gang, 241601, account.Player.NickName);
            this.TellMembers(gang, this.MemberMessage(account), 0, account);
            this.TellGangAtt(gang, PlayerAttType.gang_memberCount, gang.Members.Count);
        }

        /// <summary>
        /// Guild commands (GangCMDID in each command's id, its parameters in JSON), each answered by
        /// its result under the same unique id, and refused when the player's title lacks the
        /// command's bit (ConstDefinition 83-85) or the guild's rules refuse it. The members the
        /// command changes are told to the guild's members.
        /// </summary>
        [Handles(MessageID.CSGangCMD)]
        private void GangCMD(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGangCMD asked = request.Message<CSGangCMD>();
            SCGangCMD ret = Request.New<SCGangCMD>(MessageID.SCGangCMD);
            Account account = request.Account;
            foreach (GangCMD cmd in asked.CmdsList)
            {
                GangCMDResult result = Request.New<GangCMDResult>(MessageID.GangCMDResult);
                result.id = cmd.id;
                result.uid = cmd.uid;
                Gang gang = this.GangOf(account);
                int title = (int)account.Currency((int)PlayerAttType.player_gang_title);
                ConstDefinition permissions = Tables.Get<ConstDefinition>(82 + title);
                Newtonsoft.Json.Linq.JObject param = string.IsNullOrEmpty(cmd.ParamJson) ? new Newtonsoft.Json.Linq.JObject() : Newtonsoft.Json.Linq.JObject.Parse(cmd.ParamJson);
                Account target = param["pid"] == null ? null : this.Accounts.ByPid((int)param["pid"]);
                bool mate = target != null && gang != null && target != account && gang.Members.Contains(target.Player.Pid);
                bool allowed = gang != null && permissions != null && (permissions.intValue & (1 << cmd.id)) != 0;
                result.result = allowed && this.GangCommand(account, gang, (GangCMDID)cmd.id, param, mate ? target : null, result) ? 0 : Refused;
                ret.AddCmdRets(result);
            }
            ret.RetCode = 0;
            request.Reply(ret);
            if (System.Linq.Enumerable.Any(asked.CmdsList, cmd => cmd.id == (int)GangCMDID.levelup_beast))
            {
                this.GetBeast(request);
            }
        }

        /// <summary>
        /// Carries out one permitted command; false when the guild's rules refuse it.
        /// </summary>
        private bool GangCommand(Account account, Gang gang, GangCMDID id, Newtonsoft.Json.Linq.JObject param, Account mate, GangCMDResult result)
        {
            int title = (int)account.Currency((int)PlayerAttType.player_gang_title);
            switch (id)
            {
                case GangCMDID.accept_member:
                    // An applicant still in no guild joins when accepted; either answer ends its application.
                    Account applicant = param["pid"] == null ? null : this.Accounts.ByPid((int)param["pid"]);
                    if (applicant == null || !gang.Applicants.Remove(applicant.Player.Pid) || applicant.GangId != 0)
                    {
                        return false;
                    }
                    if ((bool?)param["accept"] == true)
                    {
                        this.JoinGang(applicant, gang);
                    }
                    return true;
                case GangCMDID.quit_gang:
                    this.LeaveGang(account, gang, 241603);
                    result.AddAtts(PlayerAttribute(account, (int)PlayerAttType.player_gang_id));
                    result.AddAtts(PlayerAttribute(account, (int)PlayerAttType.player_gang_title));
                    return true;
                case GangCMDID.expel_member:
                    // Only a member of a lower title (a greater number) is expelled.
                    if (mate == null || mate.Currency((int)PlayerAttType.player_gang_title) <= title)
                    {
                        return false;
                    }
                    this.LeaveGang(mate, gang, 241604);
                    return true;
                case GangCMDID.appoint_job:
                case GangCMDID.depose_job:
                case GangCMDID.gang_transfer:
                    int newTitle = id == GangCMDID.gang_transfer ? (int)GangTitle.PRESIDENT : id == GangCMDID.appoint_job ? (int)GangTitle.VP : (int)GangTitle.MEMBER;
                    if (mate == null || mate.Currency((int)PlayerAttType.player_gang_title) <= title)
                    {
                        return false;
                    }
                    mate.Currencies[(int)PlayerAttType.player_gang_title] = newTitle;
                    if (id == GangCMDID.gang_transfer)
                    {
                        // The president hands over and stays a vice president; the new one leads.
                        gang.Members.Remove(mate.Player.Pid);
                        gang.Members.Insert(0, mate.Player.Pid);
                        account.Currencies[(int)PlayerAttType.player_gang_title] = (int)GangTitle.VP;
                        result.AddAtts(PlayerAttribute(account, (int)PlayerAttType.player_gang_title));
                        this.TellMembers(gang, this.MemberMessage(account), 0);
                    }
                    this.TellMembers(gang, this.MemberMessage(mate), 0);
                    return true;
                case GangCMDID.upgrade_building:
                    return this.UpgradeBuilding(gang, param["id"] == null ? 0 : (int)param["id"], result);
                case GangCMDID.levelup_beast:
                    // The beast's experience is the guild's wealth; a level costs its SocMachineBeast row's level-up cost.
                    SocMachineBeast beast = Tables.Get<SocMachineBeast>(gang.BeastLevel);
                    ConstDefinition top = Tables.Get<ConstDefinition>(246);
                    if (beast == null || gang.Wealth < beast.SocLvUpCost || (top != null && gang.BeastLevel >= top.intValue) || Tables.Get<SocMachineBeast>(gang.BeastLevel + 1) == null)
                    {
                        return false;
                    }
                    gang.Wealth -= beast.SocLvUpCost;
                    gang.BeastLevel++;
                    this.TellWealth(gang);
                    this.News(gang, 241606, gang.BeastLevel.ToString());
                    // Each member has the level's reward by mail: 10 soul jades.
                    foreach (int pid in gang.Members)
                    {
                        this.SendMail(this.Accounts.ByPid(pid), "The machine beast rose to level " + gang.BeastLevel + ": a reward for each member", new Dictionary<int, int> { { 501, 10 } });
                    }
                    return true;
                case GangCMDID.message_manage:
                    // the declaration and the join settings, each under its attribute's number (GangAttEnum)
                    gang.Declaration = (string)param[((int)PlayerAttType.gang_dec).ToString()] ?? gang.Declaration;
                    gang.LimitLevel = (int?)param[((int)PlayerAttType.gang_limitlv).ToString()] ?? gang.LimitLevel;
                    gang.AutoJoin = (int?)param[((int)PlayerAttType.gang_autoJoin).ToString()] ?? gang.AutoJoin;
                    return true;
                case GangCMDID.manager_gboss:
                    return this.SetBoss(gang, param);
                case GangCMDID.change_name:
                    string name = (string)param["name"];
                    if (string.IsNullOrEmpty(name) || System.Linq.Enumerable.Any(this.Accounts.Gangs.Values, other => other.Name == name))
                    {
                        return false;
                    }
                    gang.Name = name;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A building's level rises when it is below the guild's (the hall's below the table's
        /// last row) and the guild's wealth pays its TableSociaty row's gold: at once here, so its
        /// end time is now and its level is sent with the result.
        /// </summary>
        private bool UpgradeBuilding(Gang gang, int building, GangCMDResult result)
        {
            int level = building == (int)BuildType.BUILD_YST ? gang.Level : building == (int)BuildType.BUILD_WG ? gang.WgLevel : building == (int)BuildType.BUILD_CK ? gang.CkLevel : 0;
            TableSociaty row = Tables.Get<TableSociaty>(building * 1000 + level);
            ConstDefinition top = Tables.Get<ConstDefinition>(353);
            if (row == null || Tables.Get<TableSociaty>(building * 1000 + level + 1) == null || (building != (int)BuildType.BUILD_YST && level >= gang.Level)
                || (top != null && level >= top.intValue) || gang.Wealth < row.gold)
            {
                return false;
            }
            gang.Wealth -= row.gold;
            this.TellWealth(gang);
            if (building == (int)BuildType.BUILD_YST)
            {
                gang.Level++;
            }
            else if (building == (int)BuildType.BUILD_WG)
            {
                gang.WgLevel++;
            }
            else
            {
                gang.CkLevel++;
            }
            result.data = new Newtonsoft.Json.Linq.JObject { { "id", building }, { "endTime", Server.Now.ToUnixTimeMilliseconds() } }.ToString(Newtonsoft.Json.Formatting.None);
            this.News(gang, 241605, ((BuildType)building).ToString(), (level + 1).ToString());
            return true;
        }

        /// <summary>
        /// A guild's attributes (the buildings' levels and its wealth) as the client asks them again.
        /// </summary>
        [Handles(MessageID.CSUpdGangAtt)]
        private void UpdGangAtt(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSUpdGangAtt asked = request.Message<CSUpdGangAtt>();
            SCUpdGangAtt ret = Request.New<SCUpdGangAtt>(MessageID.SCUpdGangAtt);
            Gang gang = this.GangOf(request.Account);
            if (gang != null)
            {
                foreach (int att in asked.AttIDsList)
                {
                    switch ((PlayerAttType)att)
                    {
                        case PlayerAttType.gang_lv:
                            ret.AddAtts(Att(att, gang.Level));
                            break;
                        case PlayerAttType.gang_wglv:
                            ret.AddAtts(Att(att, gang.WgLevel));
                            break;
                        case PlayerAttType.gang_cklv:
                            ret.AddAtts(Att(att, gang.CkLevel));
                            break;
                        case PlayerAttType.gang_wealth:
                            ret.AddAtts(Att(att, (int)gang.Wealth));
                            break;
                    }
                }
            }
            request.Reply(ret);
        }

        /// <summary>
        /// Feeds the guild's machine beast (RaiseType: normal, or with diamonds, its SocMachineBeast
        /// row's price), once a day a member: its experience (the guild's wealth) and the player's feats grow by 10.
        /// </summary>
        [Handles(MessageID.CSRaiseBeast)]
        private void RaiseBeast(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSRaiseBeast asked = request.Message<CSRaiseBeast>();
            SCRaiseBeast ret = Request.New<SCRaiseBeast>(MessageID.SCRaiseBeast);
            Account account = request.Account;
            Gang gang = this.GangOf(account);
            SocMachineBeast beast = gang == null ? null : Tables.Get<SocMachineBeast>(gang.BeastLevel);
            bool fed = gang != null && gang.RaiseRecords.Exists(record => record.Pid == account.Player.Pid);
            if (beast == null || fed || ((asked.Type & (int)RaiseType.DIAMON) != 0 && !account.Pay((int)PlayerAttType.player_diamond, beast.mDiamConut)))
            {
                ret.RetCode = beast == null || fed ? Refused : NotEnoughItems;
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            reward.Att(PlayerAttType.player_diamond);
            reward.Currency(PlayerAttType.player_gang_feats, 10);
            gang.Wealth += 10;
            ret.Reward = reward.Message;
            ret.RetCode = 0;
            request.Reply(ret);
            this.TellWealth(gang);
            // The feed is kept, and the members are told of it.
            RaiseRecordInfo record = Request.New<RaiseRecordInfo>(MessageID.RaiseRecordInfo);
            record.SetPid(account.Player.Pid);
            record.SetType(asked.Type);
            record.SetTime(Server.Now.ToUnixTimeMilliseconds());
            gang.RaiseRecords.Add(record);
            SCUpdRaiseRecord update = Request.New<SCUpdRaiseRecord>(MessageID.SCUpdRaiseRecord);
            update.AddRecords(record);
            foreach (int pid in gang.Members)
            {
                this.Push(this.Accounts.ByPid(pid), ChatLink, update);
            }
        }

        /// <summary>A new day: the machine beast is fed again (the feeds of the days before are dropped).</summary>
        [DailyReset]
        private void NewDayOfTheBeast(Account account)
        {
            Gang gang = this.GangOf(account);
            if (gang != null)
            {
                gang.RaiseRecords.RemoveAll(record => record.Time < account.DayStarted);
            }
        }

        /// <summary>
        /// Takes the account out of its guild (a guild whose last member goes is gone, and the
        /// next member leads one whose president goes) and tells the members who stay, with the
        /// guild's new head count.
        /// </summary>
        public void LeaveGang(Account account, Gang gang, int news)
        {
            gang.Members.Remove(account.Player.Pid);
            if (gang.Members.Count == 0)
            {
                this.Accounts.Gangs.Remove(gang.Id);
            }
            else if (account.Currency((int)PlayerAttType.player_gang_title) == (int)GangTitle.PRESIDENT)
            {
                this.Accounts.ByPid(gang.Members[0]).Currencies[(int)PlayerAttType.player_gang_title] = (int)GangTitle.PRESIDENT;
            }
            account.GangId = 0;
            account.Currencies[(int)PlayerAttType.player_gang_id] = 0;
            account.Currencies[(int)PlayerAttType.player_gang_title] = (int)GangTitle.NONE;
            this.News(gang, news, account.Player.NickName);
            this.TellMembers(gang, null, account.Player.Pid);
            this.TellGangAtt(gang, PlayerAttType.gang_memberCount, gang.Members.Count);
        }

        private MemberInfo MemberMessage(Account member)
        {
            MemberInfo info = Request.New<MemberInfo>(MessageID.MemberInfo);
            info.Pid = member.Player.Pid;
            info.Name = member.Player.NickName ?? string.Empty;
            info.Lv = member.Player.Level;
            info.Force = (int)Force(member);
            info.Title = (int)member.Currency((int)PlayerAttType.player_gang_title);
            info.HisContribution = (int)member.Currency((int)PlayerAttType.player_gang_contribution);
            info.OnlineState = this.Online(member) ? 1 : 0;
            info.LastLogoutTime = member.LastLogout;
            return info;
        }

        /// <summary>
        /// Tells each member of the guild online (but EXCEPT) a member that joined or changed, or one
        /// that left.
        /// </summary>
        private void TellMembers(Gang gang, MemberInfo changed, int quit, Account except = null)
        {
            SCUpdGangMembers update = Request.New<SCUpdGangMembers>(MessageID.SCUpdGangMembers);
            if (changed != null)
            {
                update.AddUpdMembers(changed);
            }
            if (quit != 0)
            {
                update.AddDelMembers(quit);
            }
            foreach (int pid in gang.Members)
            {
                Account member = this.Accounts.ByPid(pid);
                if (member != except)
                {
                    this.Push(member, ChatLink, update);
                }
            }
        }

        /// <summary>
        /// Tells each member online one of the guild's attributes as it changed (SCUpdGangAtt, as the
        /// client asks it).
        /// </summary>
        private void TellGangAtt(Gang gang, PlayerAttType att, int value)
        {
            SCUpdGangAtt update = Request.New<SCUpdGangAtt>(MessageID.SCUpdGangAtt);
            update.AddAtts(Att((int)att, value));
            foreach (int pid in gang.Members)
            {
                this.Push(this.Accounts.ByPid(pid), ChatLink, update);
            }
        }

        /// <summary>
        /// Tells each member online the guild's wealth as it changed, and the machine beast whose
        /// experience it is.
        /// </summary>
        private void TellWealth(Gang gang)
        {
            this.TellGangAtt(gang, PlayerAttType.gang_wealth, (int)gang.Wealth);
            this.TellBeast(gang);
        }

        /// <summary>Tells each member online the machine beast (with its boss).</summary>
        private void TellBeast(Gang gang)
        {
            SCGetBeast beast = this.BeastMessage(gang);
            foreach (int pid in gang.Members)
            {
                this.Push(this.Accounts.ByPid(pid), ChatLink, beast);
            }
        }

        /// <summary>
        /// Keeps one of the guild's events: its Dictionary text (the time, then ARGS) and when.
        /// </summary>
        private void News(Gang gang, int text, params string[] args)
        {
            GangNewsInfo news = Request.New<GangNewsInfo>(MessageID.GangNewsInfo);
            news.UniqueID = gang.News.Count + 1;
            news.DicID = text;
            news.Time = Server.Now.ToUnixTimeMilliseconds();
            news.Param = string.Join(",", args);
            gang.News.Add(news);
        }

        /// <summary>
        /// The guild nest (PainkillManager): the player's offerings today and clearings left, the
        /// guild's nests cleared and their clearers, the boxes the player took; a player in no
        /// guild is refused with the code the client answers by its guild notice
        /// (PainkillWindowDirector.FAIL_NONSOCIATY).
        /// </summary>
        [Handles(MessageID.CSGetPainkillInfo)]
        private void GetPainkillInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetPainkillInfo ret = Request.New<SCGetPainkillInfo>(MessageID.SCGetPainkillInfo);
            if (this.GangOf(request.Account) == null)
            {
                ret.SetRetCode(5864);
                request.Reply(ret);
                return;
            }
            ret.SetMyFeteNum(request.Account.Fetes);
            ret.SetBuff(request.Account.Fetes);
            ret.SetMyClearNum(Tables.Const(387) + request.Account.ClearingsBought - request.Account.Clearings);
            ret.SetYetClearNestIndex(this.GangOf(request.Account).NestClearers.Count);
            foreach (int nest in request.Account.NestRewards)
            {
                ret.AddMyYetGetRewardIndex(nest);
            }
            foreach (string name in this.GangOf(request.Account).NestClearers)
            {
                ret.AddName(name);
            }
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// The guild's machine beast: its level, its experience the guild's wealth, its boss not
        /// opened. Sent again as its level or its experience changes.
        /// </summary>
        [Handles(MessageID.CSGetBeast)]
        private void GetBeast(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            Gang gang = this.GangOf(request.Account);
            if (gang == null)
            {
                SCGetBeast refused = Request.New<SCGetBeast>(MessageID.SCGetBeast);
                refused.err_code = Refused;
                request.Reply(refused);
                return;
            }
            request.Reply(this.BeastMessage(gang));
        }

        private SCGetBeast BeastMessage(Gang gang)
        {
            SCGetBeast ret = Request.New<SCGetBeast>(MessageID.SCGetBeast);
            BeastInfo beast = Request.New<BeastInfo>(MessageID.BeastInfo);
            beast.Lv = gang.BeastLevel;
            beast.Exp = (int)gang.Wealth;
            beast.DonationIndex = 0;
            this.BossOfBeast(gang, beast);
            ret.machine_beast = beast;
            ret.err_code = 0;
            return ret;
        }

        /// <summary>
        /// The guild's three graves (GraveManager): each on its first boss and the player free to
        /// challenge it (GraveBossState.CAN_CHG).
        /// </summary>
        [Handles(MessageID.CSGetGraveInfo)]
        private void GetGraveInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetGraveInfo ret = Request.New<SCGetGraveInfo>(MessageID.SCGetGraveInfo);
            if (this.GangOf(request.Account) == null)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            for (int id = 1; id <= 3; id++)
            {
                GBossInfo boss = Request.New<GBossInfo>(MessageID.GBossInfo);
                boss.SetBossID(id);
                boss.SetDif(0);
                boss.SetLastDif(0);
                boss.SetState((int)GraveBossState.CAN_CHG);
                ret.AddBossInfo(boss);
            }
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// Enters a grave's fight: a player in a guild may.
        /// </summary>
        [Handles(MessageID.CSEnterGrave)]
        private void EnterGrave(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCEnterGrave ret = Request.New<SCEnterGrave>(MessageID.SCEnterGrave);
            ret.SetRetCode(this.GangOf(request.Account) == null ? Refused : 0);
            ret.SetEnterTime(Server.Now.ToUnixTimeMilliseconds());
            request.Reply(ret);
        }

        /// <summary>
        /// Leaves a grave's fight with its result (1 won): a won fight leaves the grave's reward to
        /// take (the player's grave state, player_grave_boss1-3, becomes GraveBossState.CAN_REWARD).
        /// </summary>
        [Handles(MessageID.CSLeaveGrave)]
        private void LeaveGrave(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSLeaveGrave asked = request.Message<CSLeaveGrave>();
            SCLeaveGrave ret = Request.New<SCLeaveGrave>(MessageID.SCLeaveGrave);
            int state = (int)PlayerAttType.player_grave_boss1 + asked.GraveID - 1;
            if (this.GangOf(request.Account) == null || Tables.Get<SocityMachineCemetery>(asked.GraveID) == null)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            if (asked.Result == 1 && request.Account.Currency(state) == (int)GraveBossState.CAN_CHG)
            {
                request.Account.Currencies[state] = (int)GraveBossState.CAN_REWARD;
            }
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// A won grave's reward, taken once: its boss's (the first) RunisReward row of drops (coins,
        /// contribution, feats, the guild's wealth); the grave is then done (GraveBossState.END).
        /// </summary>
        [Handles(MessageID.CSGetGraveReward)]
        private void GetGraveReward(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGetGraveReward asked = request.Message<CSGetGraveReward>();
            SCGetGraveReward ret = Request.New<SCGetGraveReward>(MessageID.SCGetGraveReward);
            Account account = request.Account;
            Gang gang = this.GangOf(account);
            SocityMachineCemetery grave = Tables.Get<SocityMachineCemetery>(asked.GraveID);
            int state = (int)PlayerAttType.player_grave_boss1 + asked.GraveID - 1;
            if (gang == null || grave == null || account.Currency(state) != (int)GraveBossState.CAN_REWARD)
            {
                ret.SetRetCode(Refused);
                request.Reply(ret);
                return;
            }
            account.Currencies[state] = (int)GraveBossState.END;
            Reward reward = new Reward(account);
            RunisReward row = Tables.Get<RunisReward>(grave.drop[0]);
            if (row != null)
            {
                reward.Currency(PlayerAttType.player_coin, row.ruins_gold);
                reward.Currency(PlayerAttType.player_gang_contribution, row.ruins_contribution);
                reward.Currency(PlayerAttType.player_gang_feats, row.ruins_fat);
                gang.Wealth += row.ruins_capital;
                this.TellWealth(gang);
            }
            reward.Att((PlayerAttType)state);
            ret.SetGraveID(asked.GraveID);
            ret.SetReward(reward.Message);
            ret.SetRetCode(0);
            request.Reply(ret);
        }

        /// <summary>
        /// Who raised the machine beast: the guild's feeds.
        /// </summary>
        [Handles(MessageID.CSGetRaiseRecords)]
        private void GetRaiseRecords(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetRaiseRecords ret = Request.New<SCGetRaiseRecords>(MessageID.SCGetRaiseRecords);
            Gang gang = this.GangOf(request.Account);
            ret.RetCode = gang == null ? Refused : 0;
            foreach (RaiseRecordInfo record in gang == null ? new List<RaiseRecordInfo>() : gang.RaiseRecords)
            {
                ret.AddRecords(record);
            }
            request.Reply(ret);
        }

        /// <summary>
        /// The guild's news: its own events, kept as they happen.
        /// </summary>
        [Handles(MessageID.CSGetGangNews)]
        private void GetGangNews(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetGangNews ret = Request.New<SCGetGangNews>(MessageID.SCGetGangNews);
            Gang gang = this.GangOf(request.Account);
            foreach (GangNewsInfo news in gang == null ? new List<GangNewsInfo>() : gang.News)
            {
                ret.AddNews(news);
            }
            ret.RetCode = gang == null ? Refused : 0;
            request.Reply(ret);
        }

        [Handles(MessageID.CSGetGang)]
        private void GetGang(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetGang ret = Request.New<SCGetGang>(MessageID.SCGetGang);
            Gang gang = this.GangOf(request.Account);
            if (gang == null)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            ret.GangInfo = this.GangMessage(gang);
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The members of the player's guild with their title, level, contribution and whether
        /// they are online.
        /// </summary>
        [Handles(MessageID.CSGetGangMembers)]
        private void GetGangMembers(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetGangMembers ret = Request.New<SCGetGangMembers>(MessageID.SCGetGangMembers);
            Gang gang = this.GangOf(request.Account);
            if (gang == null)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            foreach (int pid in gang.Members)
            {
                Account member = this.Accounts.ByPid(pid);
                if (member == null)
                {
                    continue;
                }
                ret.AddMembers(this.MemberMessage(member));
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// A donation of the kind the client names (its ConstDefinition row: "gold,diamond,
        /// contribution,feats,best", the contribution it needs): the player pays the gold and diamonds
        /// and gains the feats and, as contribution, the donation's value (Donation.Exp, the greater of
        /// the two); the guild's wealth grows by that contribution. A player donates as
        /// often a day as the VIP level's VipBase row allows (counted in task data DS_16).
        /// </summary>
        [Handles(MessageID.CSDonation)]
        private void Donation(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSDonation asked = request.Message<CSDonation>();
            SCDonation ret = Request.New<SCDonation>(MessageID.SCDonation);
            Account account = request.Account;
            Gang gang = this.GangOf(account);
            ConstDefinition row = Tables.Get<ConstDefinition>(asked.DonationID);
            int[] values = new int[5];
            string[] cells = row == null || row.Column3 == null ? new string[0] : row.Column3.Split(',');
            for (int i = 0; i < cells.Length && i < 5; i++)
            {
                int.TryParse(cells[i], out values[i]);
            }
            ret.SetDonationID(asked.DonationID);
            VipBase vip = Tables.Get<VipBase>((int)account.Currency((int)PlayerAttType.player_vip));
            if (gang == null || cells.Length != 5 || vip == null || account.DSData[16] >= vip.gang_beast_recover_count)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            if (account.Currency((int)PlayerAttType.player_coin) < values[0] || !account.Pay((int)PlayerAttType.player_diamond, values[1]))
            {
                ret.RetCode = NotEnoughItems;
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            reward.Currency(PlayerAttType.player_coin, -values[0]);
            reward.Att(PlayerAttType.player_diamond);
            int value = System.Math.Max(values[2], values[3]);
            reward.Currency(PlayerAttType.player_gang_contribution, value);
            reward.Currency(PlayerAttType.player_gang_feats, values[3]);
            gang.Wealth += value;
            account.DSData[16]++;
            reward.Message.AddSDatas(TaskData("DS_16", account.DSData[16]));
            this.TellWealth(gang);
            this.News(gang, 241602, account.Player.NickName, values[0] > 0 ? values[0].ToString() : values[1].ToString());
            ret.Reward = reward.Message;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The day's salary from the guild's storage: its TableSociaty row's (3000 + level) monthReward,
        /// paid once a day a member (task data DS_17, started again at the day's reset); refused out of a
        /// guild, once taken, or with the member's feats below the row's gate (maxViceLeaderCount, as
        /// GangStorage.GetSalary checks).
        /// </summary>
        [Handles(MessageID.CSGetSalary)]
        private void GetSalary(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            SCGetSalary ret = Request.New<SCGetSalary>(MessageID.SCGetSalary);
            Account account = request.Account;
            Gang gang = this.GangOf(account);
            TableSociaty row = gang == null ? null : Tables.Get<TableSociaty>(3000 + gang.CkLevel);
            if (row == null || account.DSData[17] > 0 || account.Currency((int)PlayerAttType.player_gang_feats) < row.maxViceLeaderCount)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            Reward reward = new Reward(account);
            Give(reward, row.monthReward);
            account.DSData[17] = 1;
            reward.Message.AddSDatas(TaskData("DS_17", 1));
            ret.Reward = reward.Message;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// A dojo skill raised a level by its next SociatySkill row (skill*100+level): refused
        /// without the row, with the guild's dojo below the row's level, or short of the coins and
        /// contribution it takes, which are paid; the coins, contribution and skills' levels come back.
        /// </summary>
        [Handles(MessageID.CSLevelupSkill)]
        private void LevelupSkill(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSLevelupSkill asked = request.Message<CSLevelupSkill>();
            SCLevelupSkill ret = Request.New<SCLevelupSkill>(MessageID.SCLevelupSkill);
            Account account = request.Account;
            Gang gang = this.GangOf(account);
            int skill = asked.SkillID;
            ret.SetSkillID(skill);
            SociatySkill row = gang == null || skill < 0 || skill >= account.GangSkills.Length ? null : Tables.Get<SociatySkill>((skill + 1) * 100 + account.GangSkills[skill] + 1);
            int coin = (int)PlayerAttType.player_coin, contribution = (int)PlayerAttType.player_gang_contribution;
            if (row == null || gang.WgLevel < row.requiredLevel || gang.WgLevel < row.min_lv_required
                || account.Currency(coin) < row.mineral || !account.Pay(contribution, row.exp_required))
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            account.Pay(coin, row.mineral);
            account.GangSkills[skill]++;
            ret.AddAtts(PlayerAttribute(account, coin));
            ret.AddAtts(PlayerAttribute(account, contribution));
            ret.AddAtts(PlayerAttribute(account, (int)PlayerAttType.player_gang_skill));
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// A chat line in its channel (ChatData.ChatType: world, guild, private). The sender shows
        /// it itself.
        /// </summary>
        [Handles(MessageID.CSSendMessage)]
        private void SendMessage(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSSendMessage asked = request.Message<CSSendMessage>();
            SCSendMessageRet ret = Request.New<SCSendMessageRet>(MessageID.SCSendMessageRet);
            ret.RetCode = this.Say(request.Account, asked.Type, asked.Receiver, asked.Content) ? 0 : Refused;
            request.Reply(ret);
        }

        /// <summary>
        /// A chat line from the account (a client's or one of the server's own players) in its
        /// channel: kept, and sent at once to each other player of the channel who is online; false
        /// when the channel refuses it.
        /// </summary>
        public bool Say(Account account, int channel, int toPid, string text)
        {
            ChatLine line = new ChatLine();
            line.Channel = channel;
            line.FromPid = account.Player.Pid;
            line.From = account.Player.NickName;
            line.ToPid = toPid;
            line.Text = text;
            line.Time = Server.Now.ToUnixTimeMilliseconds();
            if (string.IsNullOrEmpty(line.Text) || (line.Channel == (int)ChatData.ChatType.Socity && account.GangId == 0)
                || (line.Channel == (int)ChatData.ChatType.Private && this.Accounts.ByPid(line.ToPid) == null))
            {
                return false;
            }
            this.Accounts.Chat.Add(line);
            SCGetMessageRet push = Request.New<SCGetMessageRet>(MessageID.SCGetMessageRet);
            push.AddMsgs(this.ChatMessage(line));
            push.RetCode = 0;
            foreach (Account other in this.Accounts.All())
            {
                if (other != account && this.Hears(other, line))
                {
                    this.Push(other, ChatLink, push);
                }
            }
            return true;
        }

        private bool Hears(Account account, ChatLine line)
        {
            switch ((ChatData.ChatType)line.Channel)
            {
                case ChatData.ChatType.Socity:
                    Account sender = this.Accounts.ByPid(line.FromPid);
                    return sender != null && account.GangId == sender.GangId;
                case ChatData.ChatType.Private:
                    return account.Player.Pid == line.ToPid || account.Player.Pid == line.FromPid;
                default:
                    return true;
            }
        }

        private MessageInfo ChatMessage(ChatLine line)
        {
            MessageInfo info = Request.New<MessageInfo>(MessageID.MessageInfo);
            info.Type = line.Channel;
            info.Time = line.Time;
            info.Content = line.Text;
            Account sender = this.Accounts.ByPid(line.FromPid);
            if (sender != null)
            {
                info.Sender = this.FriendMessage(sender);
                info.sendPlayer = true;
            }
            return info;
        }

        /// <summary>
        /// The chat lines of a channel after the given time that the player hears.
        /// </summary>
        [Handles(MessageID.CSGetMessage)]
        private void GetMessage(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSGetMessage asked = request.Message<CSGetMessage>();
            SCGetMessageRet ret = Request.New<SCGetMessageRet>(MessageID.SCGetMessageRet);
            foreach (ChatLine line in this.Accounts.Chat)
            {
                if (line.Channel == asked.Type && line.Time > asked.Time && this.Hears(request.Account, line))
                {
                    ret.AddMsgs(this.ChatMessage(line));
                }
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// A piece of equipment linked in a chat line, by its uid, from the player who holds it.
        /// </summary>
        [Handles(MessageID.CSGetEquipInfo)]
        private void GetEquipInfo(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            string uid = request.Message<CSGetEquipInfo>().Id;
            SCGetEquipInfoRet ret = Request.New<SCGetEquipInfoRet>(MessageID.SCGetEquipInfoRet);
            ret.RetCode = Refused;
            foreach (Account account in this.Accounts.All())
            {
                Equip equip;
                if (uid != null && account.Equips.TryGetValue(uid, out equip))
                {
                    ret.EquipInfo = EquipMessage(equip);
                    ret.RetCode = 0;
                }
            }
            request.Reply(ret);
        }

        /// <summary>
        /// The player's mails, each with its attachment in the client's reward JSON.
        /// </summary>
        [Handles(MessageID.CSGetMail)]
        private void GetMail(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            request.Reply(this.MailsMessage(request.Account));
        }

        private SCGetMailRet MailsMessage(Account account)
        {
            return this.MailsMessage(account, account.Mails);
        }

        private SCGetMailRet MailsMessage(Account account, List<Mail> mails)
        {
            SCGetMailRet ret = Request.New<SCGetMailRet>(MessageID.SCGetMailRet);
            foreach (Mail mail in mails)
            {
                MailInfo info = Request.New<MailInfo>(MessageID.MailInfo);
                info.Id = mail.Id;
                info.Time = mail.Time;
                info.Receiver = account.Player.Pid;
                info.Content = mail.Content ?? string.Empty;
                info.SubType = mail.SubType;
                Newtonsoft.Json.Linq.JArray attachment = new Newtonsoft.Json.Linq.JArray();
                foreach (KeyValuePair<int, int> item in mail.Attachment)
                {
                    attachment.Add(new Newtonsoft.Json.Linq.JObject { { "type", IsAttribute(item.Key) ? ((PlayerAttType)item.Key).ToString() : "item" }, { "id", item.Key }, { "count", item.Value } });
                }
                // a mail with no attachment has none (the client shows no take button)
                info.Reward = attachment.Count == 0 ? string.Empty : attachment.ToString(Newtonsoft.Json.Formatting.None);
                ret.AddMails(info);
            }
            ret.RetCode = 0;
            return ret;
        }

        /// <summary>
        /// MailOperate: 1 takes a mail's attachment (the mail then goes), 2 deletes a mail (id 0:
        /// all mails).
        /// </summary>
        [Handles(MessageID.CSOperateMail)]
        private void OperateMail(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSOperateMail asked = request.Message<CSOperateMail>();
            SCOperateMailRet ret = Request.New<SCOperateMailRet>(MessageID.SCOperateMailRet);
            Account account = request.Account;
            ret.Id = asked.Id;
            ret.Action = asked.Action;
            Mail mail = account.Mails.Find(m => m.Id == asked.Id);
            if (asked.Action == (int)MailOperate.MAIL_DELETE_MAIL && asked.Id == 0)
            {
                account.Mails.Clear();
            }
            else if (mail == null || (asked.Action != (int)MailOperate.MAIL_DELETE_MAIL && asked.Action != (int)MailOperate.MAIL_RECEIVE_REWARD))
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            else
            {
                Reward reward = new Reward(account);
                if (asked.Action == (int)MailOperate.MAIL_RECEIVE_REWARD)
                {
                    foreach (KeyValuePair<int, int> item in mail.Attachment)
                    {
                        if (IsAttribute(item.Key))
                        {
                            reward.Currency((PlayerAttType)item.Key, item.Value);
                        }
                        else
                        {
                            reward.Item(item.Key, item.Value);
                        }
                    }
                }
                account.Mails.Remove(mail);
                ret.Reward = reward.Message;
            }
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// An attachment's id that is a player attribute (coins: PlayerAttType.player_coin), no item:
        /// written and given as the client's rewards carry an attribute ({"type":"player_coin"}).
        /// </summary>
        private static bool IsAttribute(int id)
        {
            return Tables.Get<ItemBase>(id) == null && System.Enum.IsDefined(typeof(PlayerAttType), id);
        }

        /// <summary>
        /// Sends a mail from the server, with items (or player attributes) attached; a player online has it at once.
        /// </summary>
        public Mail SendMail(Account account, string content, Dictionary<int, int> attachment, int subType = 0)
        {
            Mail mail = new Mail();
            mail.Id = ++this.Accounts.LastMailId;
            mail.Content = content;
            mail.SubType = subType;
            mail.Time = Server.Now.ToUnixTimeMilliseconds();
            mail.Attachment = attachment ?? new Dictionary<int, int>();
            account.Mails.Add(mail);
            this.Push(account, ChatLink, this.MailsMessage(account, new List<Mail> { mail }));
            return mail;
        }

        /// <summary>
        /// One of the server's own players asks the account to be its friend: a mail tells so, and
        /// a whisper makes it a contact that the account may add.
        /// </summary>
        public void AskFriend(Account from, Account to)
        {
            this.SendMail(to, from.Player.NickName + " asks to be your friend", null);
            this.Say(from, (int)ChatData.ChatType.Private, to.Player.Pid, ChatData.makeSimpleMessage("Shall we be friends?"));
        }

        /// <summary>
        /// friendActionCode: add or delete a friend, black-list (no longer a friend) or un-black-list
        /// a player, each by player id.
        /// </summary>
        [Handles(MessageID.CSOperateFriend)]
        private void OperateFriend(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSOperateFriend asked = request.Message<CSOperateFriend>();
            SCOperateFriendRet ret = Request.New<SCOperateFriendRet>(MessageID.SCOperateFriendRet);
            Account account = request.Account;
            this.Others();
            Account other = this.Accounts.ByPid(asked.PlayerId);
            ret.ActionCode = asked.ActionCode;
            bool done;
            switch ((friendActionCode)asked.ActionCode)
            {
                case friendActionCode.add:
                    done = other != null && other != account && account.Friends.Add(other.Player.Pid);
                    account.Blacks.Remove(asked.PlayerId);
                    break;
                case friendActionCode.delete:
                    done = other != null && account.Friends.Remove(other.Player.Pid);
                    break;
                case friendActionCode.black:
                    done = other != null && other != account && account.Blacks.Add(other.Player.Pid);
                    account.Friends.Remove(asked.PlayerId);
                    break;
                case friendActionCode.delBlack:
                    done = account.Blacks.Remove(asked.PlayerId);
                    break;
                default:
                    done = false;
                    break;
            }
            if (!done)
            {
                ret.RetCode = Refused;
                request.Reply(ret);
                return;
            }
            ret.FriendInfo = this.FriendMessage(other);
            ret.RetCode = 0;
            request.Reply(ret);
        }

        [Handles(MessageID.CSGetFriends)]
        private void GetFriends(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            request.Reply(this.FriendsMessage(request.Account));
        }

        private SCGetFriendsRet FriendsMessage(Account account)
        {
            SCGetFriendsRet ret = Request.New<SCGetFriendsRet>(MessageID.SCGetFriendsRet);
            foreach (int pid in account.Friends)
            {
                Account friend = this.Accounts.ByPid(pid);
                if (friend != null)
                {
                    ret.AddFriendInfo(this.FriendMessage(friend));
                }
            }
            ret.RetCode = 0;
            return ret;
        }

        /// <summary>
        /// What the chat link brings at once when it is opened: the player's mails and friends. A
        /// player with no friend whom no one has whispered to yet is asked by one of the server's own.
        /// </summary>
        private void OpenChatLink(Request request)
        {
            Account account = request.Account;
            request.Reply(this.MailsMessage(account));
            request.Reply(this.FriendsMessage(account));
            request.Reply(this.RollingNotice());
            if (account.Friends.Count == 0 && !this.Accounts.Chat.Exists(line => line.ToPid == account.Player.Pid))
            {
                this.AskFriend(this.Accounts.Others()[2], account);
            }
        }

        /// <summary>
        /// The server's rolling notice, sent to a player on the chat link (as it opens): shown once in
        /// the city's notice bar (notice type 6, shown as a banner; the client drops notices under vip 1).
        /// </summary>
        public string RollingNoticeText = "Welcome to 127.0.0.1";

        public void Announce(Account account)
        {
            this.Push(account, ChatLink, this.RollingNotice());
        }

        private SCGetNotice RollingNotice()
        {
            NoticeContent content = Request.New<NoticeContent>(MessageID.NoticeContent);
            content.AddParams(this.RollingNoticeText);
            NoticeInfo info = Request.New<NoticeInfo>(MessageID.NoticeInfo);
            info.Type = 6;
            info.Display = 0;
            info.vip = 1;
            info.AddContent(content);
            SCGetNotice notice = Request.New<SCGetNotice>(MessageID.SCGetNotice);
            notice.RetCode = 0;
            notice.NoticeInfo = info;
            return notice;
        }
    }
}
