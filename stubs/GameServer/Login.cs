// Stand-in for the game's server: the login flow. Over HTTP: account login, register and quick
// (device) login, the server list, the notice, the region the player belongs to, name creation
// and entering the game, socket tokens; over the socket: the token check and heartbeats.
namespace GameServer
{
    using com.elvitix.mo.message;
    using Newtonsoft.Json.Linq;

    public partial class Server
    {
        /// <summary>
        /// CSLogin.LoginType values the client sends (GGameLogic): its own account login,
        /// register, quick login by device id, the login window's account and password as a
        /// channel's ("name/name|password"); any other type is a platform SDK's sign-in.
        /// </summary>
        private const int LoginAccount = 0;
        private const int LoginRegister = 1;
        private const int LoginQuick = 2;
        private const int LoginChannel = 888;
        /// <summary>
        /// Result codes the client shows from its message table: a taken account or player
        /// name, and entering a region where the account has no player.
        /// </summary>
        private const int NameTaken = 5010;
        private const int NoPlayer = 5009;
        /// <summary>
        /// The one region this server runs, and its notice.
        /// </summary>
        private const int RegionId = 1;
        public int NoticeId = 1;
        public string NoticeText = "127.0.0.1";

        [Handles(MessageID.CSLogin)]
        private void Login(Request request)
        {
            CSLogin login = request.Message<CSLogin>();
            SCLoginRet ret = Request.New<SCLoginRet>(MessageID.SCLoginRet);
            JObject json = string.IsNullOrEmpty(login.ChannelJson) ? new JObject() : JObject.Parse(login.ChannelJson);
            string uid = (string)json["uid"];
            string password = (string)json["password"];
            Account account = null;
            if (login.LoginType == LoginQuick)
            {
                account = this.Accounts.ByName(login.Mid) ?? this.Accounts.Create(login.Mid, string.Empty, login.Mid);
            }
            else if (login.LoginType == LoginRegister)
            {
                if (string.IsNullOrEmpty(uid) || this.Accounts.ByName(uid) != null)
                {
                    ret.RetCode = NameTaken;
                }
                else
                {
                    account = this.Accounts.Create(uid, password, login.Mid);
                }
            }
            else if (login.LoginType == LoginAccount || login.LoginType == LoginChannel)
            {
                account = this.Accounts.ByName(uid == null ? null : uid.Substring(uid.IndexOf('/') + 1).Split('|')[0]);
                if (account == null || account.Password != password)
                {
                    ret.RetCode = (int)SDKDefines.LoginError.account_null;
                    account = null;
                }
            }
            else
            {
                // A platform SDK's sign-in: there is no platform here, so it is not signed in.
                ret.RetMsg = "not signed in";
                ret.RetCode = (int)SDKDefines.LoginError.account_null;
            }
            if (account != null)
            {
                this.Accounts.Open(account);
                request.Account = account;
                ret.RetCode = (int)SDKDefines.LoginError.success;
                ret.Id = account.Name;
                ret.Token = account.LoginToken;
                if (account.Player.Pid != 0)
                {
                    PlayerRegionInfo region = Request.New<PlayerRegionInfo>(MessageID.PlayerRegionInfo);
                    region.RegionID = account.Player.RegionId;
                    region.PlayerLv = account.Player.Level;
                    ret.AddRegionInfo(region);
                }
            }
            request.Reply(ret);
        }

        [Handles(MessageID.CSGetRegionList)]
        private void GetRegionList(Request request)
        {
            SCGetRegionList ret = Request.New<SCGetRegionList>(MessageID.SCGetRegionList);
            RegionInfoMsg region = Request.New<RegionInfoMsg>(MessageID.RegionInfoMsg);
            region.Id = RegionId;
            region.IdName = RegionId.ToString();
            region.Name = Host;
            region.ServerIP = this.Url;
            region.State = 1;
            ret.AddRegions(region);
            ret.DefaultRegionID = RegionId;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// The notice goes out when the client's cached one is older (its id differs).
        /// </summary>
        [Handles(MessageID.CSGetBulletin)]
        private void GetBulletin(Request request)
        {
            CSGetBulletin asked = request.Message<CSGetBulletin>();
            SCGetBulletin ret = Request.New<SCGetBulletin>(MessageID.SCGetBulletin);
            ret.RetCode = 0;
            ret.Id = asked.Id == this.NoticeId ? 0 : this.NoticeId;
            ret.Content = asked.Id == this.NoticeId ? string.Empty : this.NoticeText;
            request.Reply(ret);
        }

        [Handles(MessageID.CSGetRegionBelongInfo)]
        private void GetRegionBelongInfo(Request request)
        {
            SCGetRegionBelongInfo ret = Request.New<SCGetRegionBelongInfo>(MessageID.SCGetRegionBelongInfo);
            RegionBelongInfo belong = Request.New<RegionBelongInfo>(MessageID.RegionBelongInfo);
            belong.RegionID = RegionId;
            belong.BelongID = RegionId;
            ret.BelongInfo = belong;
            ret.RetCode = 0;
            request.Reply(ret);
        }

        /// <summary>
        /// Enters the region with the login token; with a name, it makes the player's name first
        /// (a taken name, or no name for a player without one, is refused) and the new player
        /// finds a welcome mail with ten of item 501 attached.
        /// </summary>
        [Handles(MessageID.CSEnterGame)]
        private void EnterGame(Request request)
        {
            CSEnterGame enter = request.Message<CSEnterGame>();
            SCEnterGameRet ret = Request.New<SCEnterGameRet>(MessageID.SCEnterGameRet);
            Account account = request.Account;
            if (account == null)
            {
                request.Error((int)ErrorType.E_RC_PLAYER_TOKEN_INVALID);
                return;
            }
            if (!string.IsNullOrEmpty(enter.PlayerName) && account.Player.Pid == 0)
            {
                if (this.Accounts.NameTaken(enter.PlayerName))
                {
                    ret.RetCode = NameTaken;
                    request.Reply(ret);
                    return;
                }
                account.Player.Pid = this.Accounts.NextPlayerId();
                account.Player.NickName = enter.PlayerName;
                account.Player.RegionId = enter.RegionID;
                StartPlayer(account);
                this.SendMail(account, "Welcome", new System.Collections.Generic.Dictionary<int, int> { { SoulJade, 10 } });
            }
            if (account.Player.Pid == 0)
            {
                ret.RetCode = NoPlayer;
            }
            else
            {
                ret.RetCode = 0;
                ret.Pid = account.Player.Pid;
                ret.Name = account.Player.NickName;
            }
            request.Reply(ret);
        }

        /// <summary>
        /// A token for a socket link of the asked type; the link's address is this server's
        /// socket port.
        /// </summary>
        [Handles(MessageID.CSGetToken)]
        private void GetToken(Request request)
        {
            CSGetToken asked = request.Message<CSGetToken>();
            SCGetToken ret = Request.New<SCGetToken>(MessageID.SCGetToken);
            if (request.Account == null)
            {
                request.Error((int)ErrorType.E_RC_PLAYER_TOKEN_INVALID);
                return;
            }
            request.Account.SocketToken = System.Guid.NewGuid().ToString("N");
            ret.RetCode = 0;
            ret.ServerType = asked.ServerType;
            ret.Token = request.Account.SocketToken;
            ret.Address = Host + ":" + this.SocketPort;
            request.Reply(ret);
        }

        [Handles(MessageID.CSVerifyToken)]
        private void VerifyToken(Request request)
        {
            CSVerifyToken verify = request.Message<CSVerifyToken>();
            SCVerifyToken ret = Request.New<SCVerifyToken>(MessageID.SCVerifyToken);
            Account account = this.Accounts.BySocketToken(verify.Token);
            if (account == null)
            {
                request.Error((int)ErrorType.E_RC_SERVER_TCP_TOKEN_INVALID, verify.ConnectType == 4 ? 3 : verify.ConnectType);
                return;
            }
            request.Connection.Account = account;
            request.Connection.ConnectType = verify.ConnectType;
            request.Account = account;
            ret.RetCode = 0;
            ret.ServerType = verify.ConnectType;
            request.Reply(ret);
            if (verify.ConnectType == ChatLink)
            {
                this.OpenChatLink(request);
            }
        }

        /// <summary>
        /// Keeps the link alive; no reply.
        /// </summary>
        [Handles(MessageID.CSHeartBeat)]
        private void HeartBeat(Request request)
        {
        }
    }
}
