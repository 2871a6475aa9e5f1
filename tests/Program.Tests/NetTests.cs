using System;
using com.elvitix.mo.message;
using UModule.Net;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The client's network layer against the game server stand-in on 127.0.0.1, and the error
    /// paths of the client's framing.
    /// </summary>
    public class NetTests
    {
        private static Packet Frame(MessageID id, PacketDistributed message)
        {
            Packet packet = new Packet();
            packet.PacketEncode((int)id, message);
            return packet;
        }

        private static CSGetToken TokenRequest()
        {
            CSGetToken request = (CSGetToken)PacketDistributed.CreatePacket(MessageID.CSGetToken);
            request.ServerType = 2;
            request.Reconnect = 0;
            return request;
        }

        // Login opens the logic link (socket, server type 2) with a token from the HTTP link. When
        // its token is no longer the account's (a later token went to the guild battle link), the server
        // refuses it (TCP token invalid, flag LOGIC) and ErrorHandler asks for a new token and
        // links again.
        [Fact]
        public void LogicLinkIsVerifiedAtLogin_AndRelinksWhenItsTokenIsRefused()
        {
            MainCity.Enter();
            NetworkManager net = NetworkManager.Instance;
            Assert.True(MainCity.Run(() => net.GetSocketServer(2).state == SocketObject.State.Verified, 300));

            net.TryConnectToSocketServer(NetworkManager.ServerType.GuildBattle);
            Assert.True(MainCity.Run(() => net.GetSocketServer(3) != null && net.GetSocketServer(3).isNetOk(), 300));
            SocketObject stale = net.GetSocketServer(2);
            stale.ResetConnect();
            Assert.True(MainCity.Run(() => net.GetSocketServer(2) != null && net.GetSocketServer(2) != stale && net.GetSocketServer(2).isNetOk(), 600));
            Assert.Equal(SocketObject.State.Closed, stale.state);
            net.DisconnectSocketServer(3);
        }

        [Fact]
        public void FramesOfOneReplyAreDecodedInOrder()
        {
            byte[] first = Frame(MessageID.CSGetToken, TokenRequest()).MessageBytes;
            byte[] second = Frame(MessageID.CSHeartBeat, PacketDistributed.CreatePacket(MessageID.CSHeartBeat)).MessageBytes;
            byte[] both = new byte[first.Length + second.Length];
            Array.Copy(first, both, first.Length);
            Array.Copy(second, 0, both, first.Length, second.Length);

            var packets = Packet.Split(both);

            Assert.Equal(2, packets.Count);
            Assert.Equal((int)MessageID.CSGetToken, packets[0].Header.MessageID);
            Assert.Equal(2, ((CSGetToken)packets[0].Message).ServerType);
            Assert.Equal((int)MessageID.CSHeartBeat, packets[1].Header.MessageID);
        }

        [Fact]
        public void BrokenFramesAreMarkedAndNotParsed()
        {
            byte[] good = Frame(MessageID.CSGetToken, TokenRequest()).MessageBytes;

            byte[] shortFrame = new byte[PacketHeader.Size - 1];
            byte[] cut = new byte[good.Length - 5];
            Array.Copy(good, cut, cut.Length);
            byte[] changed = (byte[])good.Clone();
            changed[PacketHeader.Size] ^= 0x01;

            foreach (byte[] bytes in new[] { shortFrame, cut, changed })
            {
                Packet packet = new Packet();
                packet.PacketDecode(bytes);
                Assert.Equal(-2, packet.Header.ErrorID);
                Assert.Equal(0, packet.Header.MessageID);
                Assert.Null(packet.Message);
            }
        }
    }
}
