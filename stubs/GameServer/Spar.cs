// Stand-in for the game's server: a spar between two players (the chat's invitation to a friend).
// The invitation (CSArenaPVP on the chat link) and its answers are relayed between the two players
// (SCArenaPVP to both, each with the other side's info); an accepted one opens a room for each of
// them on the arena's rooms (Arena.cs), a PK that pays no points, whose fight both see won by the
// same side. A player who closed the stranger switch (CSStrangerSwitch) takes no invitation from a
// player it has not made a friend.
namespace GameServer
{
    using System.Collections.Generic;
    using com.elvitix.mo.message;

    public partial class Server
    {
        /// <summary>
        /// Refusals the client shows: the invited player offline, in another invitation or fight,
        /// and taking none from strangers.
        /// </summary>
        private const int SparOffline = 5304;
        private const int SparBusy = 5305;
        private const int SparStrangersRefused = 5317;

        /// <summary>Each open invitation: the invited player by the inviter.</summary>
        private Dictionary<Account, Account> invitations = new Dictionary<Account, Account>();
        private HashSet<Account> strangersRefused = new HashSet<Account>();

        [Handles(MessageID.CSArenaPVP)]
        private void ArenaPVP(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            CSArenaPVP asked = request.Message<CSArenaPVP>();
            int result = this.Spar(request.Account, asked.Receiver, asked.code);
            if (result != 0)
            {
                SCArenaPVP ret = Request.New<SCArenaPVP>(MessageID.SCArenaPVP);
                ret.code = asked.code;
                ret.result = result;
                request.Reply(ret);
            }
        }

        /// <summary>
        /// A spar's step from the account (a client's or one of the server's own players) to the
        /// player RECEIVER (pvpCode): invite asks it (told to both), accept opens the two rooms,
        /// decline and cancel end the invitation (told to both); a refusal's code, else 0.
        /// </summary>
        public int Spar(Account account, int receiver, int code)
        {
            Account other = this.Accounts.ByPid(receiver);
            if (code == (int)pvpCode.invite)
            {
                int refused = other == null || other == account || !this.Online(other) ? SparOffline
                    : this.InSpar(account) || this.InSpar(other) ? SparBusy
                    : this.strangersRefused.Contains(other) && !other.Friends.Contains(account.Player.Pid) ? SparStrangersRefused : 0;
                if (refused == 0)
                {
                    this.invitations[account] = other;
                    this.TellSpar(account, other, code);
                }
                return refused;
            }
            // an answer of the invited player (to its inviter) or the inviter's cancel (to the invited)
            Account inviter = code == (int)pvpCode.cancel ? account : other;
            Account invited;
            if (inviter == null || !this.invitations.TryGetValue(inviter, out invited) || invited != (inviter == account ? other : account))
            {
                return Refused;
            }
            this.invitations.Remove(inviter);
            if (code == (int)pvpCode.accept)
            {
                this.Push(inviter, ChatLink, this.SparRoom(inviter, invited, false));
                this.Push(invited, ChatLink, this.SparRoom(invited, inviter, true));
            }
            else
            {
                this.TellSpar(inviter, invited, code == (int)pvpCode.cancel ? code : (int)pvpCode.decline);
            }
            return 0;
        }

        /// <summary>Whether the player is in an open invitation, either side, or in a room.</summary>
        private bool InSpar(Account account)
        {
            return this.invitations.ContainsKey(account) || this.invitations.ContainsValue(account)
                || new List<ArenaRoom>(this.rooms.Values).Exists(room => room.Player == account && !room.Fought);
        }

        /// <summary>Tells both sides of a spar's step (the inviter first), each with the other side's info.</summary>
        private void TellSpar(Account inviter, Account invited, int code)
        {
            foreach (Account side in new[] { inviter, invited })
            {
                SCArenaPVP ret = Request.New<SCArenaPVP>(MessageID.SCArenaPVP);
                ret.result = 0;
                ret.code = code;
                ret.srcUID = inviter.Player.Pid;
                ret.InviteData = this.FriendMessage(side == inviter ? invited : inviter);
                this.Push(side, ChatLink, ret);
            }
        }

        /// <summary>
        /// The player's room against the other side (a PK: no points); the invited player's room
        /// plays the fight as the inviter's does, seen from the other seat.
        /// </summary>
        private SCArenaPVP SparRoom(Account account, Account rival, bool mirrored)
        {
            ArenaRoom room = new ArenaRoom { Id = account.NewUid(), Player = account, Rival = rival, Channel = (int)ArenaType.PK, Mirrored = mirrored };
            this.rooms[room.Id] = room;
            ArenaRoomInfo info = Request.New<ArenaRoomInfo>(MessageID.ArenaRoomInfo);
            info.SetRoomID(room.Id);
            info.SetAddress(Host + ":" + this.SocketPort);
            SCArenaPVP ret = Request.New<SCArenaPVP>(MessageID.SCArenaPVP);
            ret.result = 0;
            ret.code = (int)pvpCode.accept;
            ret.IsSrcSucc = true;
            ret.srcUID = mirrored ? rival.Player.Pid : account.Player.Pid;
            ret.InviteData = this.FriendMessage(rival);
            ret.arenaSrvInfo = info;
            ret.arenaLogicKey = account.SocketToken;
            return ret;
        }

        /// <summary>
        /// The stranger switch: bit 0 of the setting, open when set. Closed, strangers' invitations
        /// are refused.
        /// </summary>
        [Handles(MessageID.CSStrangerSwitch)]
        private void StrangerSwitch(Request request)
        {
            if (!this.SignedIn(request))
            {
                return;
            }
            bool open = (request.Message<CSStrangerSwitch>().nSetting & 1) != 0;
            if (open)
            {
                this.strangersRefused.Remove(request.Account);
            }
            else
            {
                this.strangersRefused.Add(request.Account);
            }
            SCStrangerSwitch ret = Request.New<SCStrangerSwitch>(MessageID.SCStrangerSwitch);
            ret.result = 0;
            ret.SetState(open ? 1 : 0);
            request.Reply(ret);
        }
    }
}
