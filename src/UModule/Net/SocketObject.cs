/*
 * Keeps one TCP link per server type alive and in step between a background reader thread and the
 * main thread's Update. Connect starts an asynchronous connect that Update polls; when it
 * completes, Update starts the reader, sends the token, and from then on drains the shared
 * received queue and dispatches each packet. Outgoing packets pass through SendMessage, wait in
 * unsentPackets until the token reply arrives, and are tracked in awaiting when a reply is
 * expected. closedByPeer is how the reader thread and failed writes tell the main thread the link
 * is gone; Update then moves pending requests back to unsentPackets through Lost.
 */
namespace UModule.Net
{
    using System.Collections;
    using System.Collections.Generic;
    using com.elvitix.mo.message;

    /// <summary>
    /// One TCP link to a socket server (PVP, chat/logic or guild battle), speaking the client's
    /// own framing. On connect it sends its token (CSVerifyToken); packets sent before the token
    /// is accepted wait in unsentPackets. Replies are read on a background thread and dispatched
    /// through NetworkManager.ExecResult from Update on the main thread. A request with a reply in
    /// NetworkManager.requestResponseMap is kept until that reply comes; when it waits longer than
    /// NetworkManager.timeout, the link's disconnect callback hears of it and ResetSendState sends
    /// it again.
    /// </summary>
    public class SocketObject
    {
        /// <summary>
        /// The values are ordered so that IsConnectSuccess can test state &gt;= Connected; a new
        /// state must keep that order.
        /// </summary>
        public enum State
        {
            Closed = 0,
            Connecting = 1,
            Connected = 2,
            Verified = 3,
        }

        private const float HeartBeatInterval = 30f;

        /// <summary>
        /// A request still waiting for its reply: replyId is the message id of that reply, and at
        /// is the UTC time it was last written.
        /// </summary>
        private class Sent
        {
            public Packet packet;
            public int replyId;
            public System.DateTime at;
        }

        public int serverType;
        /// <summary>
        /// Set only when the server accepts the token, cleared by Disconnect; while false,
        /// SendMessage queues instead of writing.
        /// </summary>
        public bool hasLogin;
        public State state;
        public ArrayList unsentPackets = new ArrayList();
        private string token;
        private string ip;
        private string hostname;
        private int port;
        private System.Net.Sockets.TcpClient client;
        private System.Net.Sockets.NetworkStream stream;
        private System.Threading.Tasks.Task connecting;
        /// <summary>
        /// Written by the reader thread or by a failed Write and read by Update, which then runs
        /// Lost on the main thread.
        /// </summary>
        private bool closedByPeer;
        /// <summary>
        /// Shared with the reader thread, so every access locks the queue itself.
        /// </summary>
        private Queue<Packet> received = new Queue<Packet>();
        /// <summary>
        /// Kept in send order, so the first entry has the earliest time; CheckReplies only looks at
        /// that one.
        /// </summary>
        private List<Sent> awaiting = new List<Sent>();
        /// <summary>
        /// Makes a timeout reach the disconnect callback once, until a reply arrives or
        /// ResetSendState runs.
        /// </summary>
        private bool reportedNoReply;
        private System.DateTime lastHeartBeat;

        private SocketObject(int serverType, string token, string ip, string hostname, int port)
        {
            this.serverType = serverType;
            this.token = token;
            this.ip = ip;
            this.hostname = hostname;
            this.port = port;
        }

        public static SocketObject CreateSingleObject(int serverType, string token, string ip, string hostname, int port)
        {
            SocketObject socket = new SocketObject(serverType, token, ip, hostname, port);
            socket.Connect();
            return socket;
        }

        private void Connect()
        {
            this.SetState(State.Connecting);
            // A flag left over from the last link would otherwise make the next Update treat the
            // new link as lost.
            this.closedByPeer = false;
            this.client = new System.Net.Sockets.TcpClient();
            this.client.NoDelay = true;
            // A non-empty ip is preferred over the hostname; Update polls this task instead of
            // blocking.
            this.connecting = this.client.ConnectAsync(string.IsNullOrEmpty(this.ip) ? this.hostname : this.ip, this.port);
        }

        public void Reconnect(string token, string ip, string hostname, int port)
        {
            this.token = token;
            this.ip = ip;
            this.hostname = hostname;
            this.port = port;
            this.Connect();
        }

        /// <summary>
        /// Drops the link and opens it again with the same address and token.
        /// </summary>
        public void ResetConnect()
        {
            this.Disconnect();
            this.Connect();
        }

        public void Disconnect()
        {
            // The fields are cleared before the old client is closed, so a reader thread woken by
            // the close sees that its stream is no longer this.stream and does not set
            // closedByPeer. unsentPackets and awaiting are kept for the next link; Clear drops
            // them.
            System.Net.Sockets.TcpClient old = this.client;
            this.client = null;
            this.stream = null;
            this.connecting = null;
            this.hasLogin = false;
            if (old != null)
            {
                old.Close();
            }
            this.SetState(State.Closed);
        }

        public void Clear()
        {
            this.unsentPackets.Clear();
            this.awaiting.Clear();
            // Locked because the reader thread may be enqueuing at the same time.
            lock (this.received)
            {
                this.received.Clear();
            }
        }

        public bool IsConnectSuccess()
        {
            return this.state >= State.Connected;
        }

        /// <summary>
        /// True while the token is accepted and no request waits past the timeout.
        /// </summary>
        public bool isNetOk()
        {
            return this.state == State.Verified && !this.reportedNoReply;
        }

        /// <summary>
        /// Sends again each request that still waits for its reply.
        /// </summary>
        public void ResetSendState()
        {
            this.reportedNoReply = false;
            // Entries are only written again, not added again, and each one's clock restarts, so
            // the timeout counts anew from now.
            foreach (Sent sent in this.awaiting)
            {
                sent.at = System.DateTime.UtcNow;
                this.Write(sent.packet);
            }
        }

        /// <summary>
        /// Hands packets (decoded Packet objects) to the dispatch queue, as if they had come in.
        /// </summary>
        public void InsertPacketResult(ArrayList packets)
        {
            lock (this.received)
            {
                // Each element must be a Packet; any other object makes the cast throw partway
                // through, leaving the earlier ones queued.
                foreach (Packet packet in packets)
                {
                    this.received.Enqueue(packet);
                }
            }
        }

        public void SendMessage(int messageId, object message)
        {
            Packet packet = new Packet();
            packet.PacketEncode(messageId, message);
            if (this.hasLogin)
            {
                this.Send(packet);
            }
            else
            {
                // For example, a message sent right after CreateSingleObject waits here until the
                // token reply arrives and is then sent in its queued order.
                this.unsentPackets.Add(packet);
            }
        }

        private void Send(Packet packet)
        {
            int replyId;
            // Only requests whose id maps to a reply, and only while resending is allowed, are
            // kept to be sent again.
            if (NetworkManager.Instance.allowResend && NetworkManager.requestResponseMap.TryGetValue(packet.Header.MessageID, out replyId))
            {
                Sent sent = new Sent();
                sent.packet = packet;
                sent.replyId = replyId;
                sent.at = System.DateTime.UtcNow;
                this.awaiting.Add(sent);
            }
            this.Write(packet);
        }

        private void Write(Packet packet)
        {
            // Nothing is written while no stream is open; a request kept in awaiting is still
            // written later by ResetSendState or moved back to unsentPackets by Lost.
            if (this.stream == null)
            {
                return;
            }
            try
            {
                this.stream.Write(packet.MessageBytes, 0, packet.MessageBytes.Length);
            }
            catch (System.Exception exception)
            {
                LogManager.GetInstance().LogException("SocketObject write failed.", exception, LogManager.ModuleFilter.Network, null);
                this.closedByPeer = true;
            }
        }

        public void Update()
        {
            if (this.connecting != null && this.connecting.IsCompleted)
            {
                System.Threading.Tasks.Task done = this.connecting;
                this.connecting = null;
                if (done.IsFaulted || done.IsCanceled)
                {
                    LogManager.GetInstance().LogError("SocketObject: connect to " + this.ip + this.hostname + ":" + this.port + " failed.", LogManager.ModuleFilter.Network, null);
                    this.Lost();
                    return;
                }
                this.stream = this.client.GetStream();
                System.Threading.Thread reader = new System.Threading.Thread(this.Read);
                reader.IsBackground = true;
                // Each reader is given its own stream, so a reader left over from an earlier link
                // can tell it is stale.
                reader.Start(this.stream);
                this.SetState(State.Connected);
                CSVerifyToken verify = PacketDistributed.CreatePacket(MessageID.CSVerifyToken) as CSVerifyToken;
                verify.Token = this.token;
                verify.ConnectType = NetworkManager.serverTypeMap[this.serverType];
                Packet packet = new Packet();
                packet.PacketEncode((int)MessageID.CSVerifyToken, verify);
                // Written directly rather than through Send, because hasLogin is still false and
                // Send's caller would only queue it.
                this.Write(packet);
            }
            while (true)
            {
                Packet packet;
                // The lock is held only to dequeue, so handlers run without it and the reader
                // keeps filling the queue.
                lock (this.received)
                {
                    if (this.received.Count == 0)
                    {
                        break;
                    }
                    packet = this.received.Dequeue();
                }
                this.Received(packet);
            }
            // Checked after the drain, so packets read before the link closed are still
            // dispatched.
            if (this.closedByPeer && this.state != State.Closed)
            {
                this.Lost();
                return;
            }
            if (this.state == State.Verified)
            {
                this.CheckReplies();
            }
        }

        private void Received(Packet packet)
        {
            int id = packet.Header.MessageID;
            SCVerifyToken verified = packet.Message as SCVerifyToken;
            // A token reply with a non-zero RetCode leaves the state at Connected and the packets
            // still waiting; the reply itself is still dispatched below.
            if (verified != null && verified.RetCode == 0)
            {
                this.hasLogin = true;
                this.lastHeartBeat = System.DateTime.UtcNow;
                this.SetState(State.Verified);
                // The list is swapped for a fresh one, then each packet that waited is sent in
                // order and, if a reply is expected, tracked by Send.
                ArrayList unsent = this.unsentPackets;
                this.unsentPackets = new ArrayList();
                foreach (Packet waitingPacket in unsent)
                {
                    this.Send(waitingPacket);
                }
            }
            // One reply answers one request: with two requests waiting for the same reply id, the
            // first reply removes only the earlier one.
            for (int i = 0; i < this.awaiting.Count; i++)
            {
                if (this.awaiting[i].replyId == id)
                {
                    this.awaiting.RemoveAt(i);
                    this.reportedNoReply = false;
                    break;
                }
            }
            NetworkManager.Instance.ExecResult(packet);
        }

        private void CheckReplies()
        {
            System.DateTime now = System.DateTime.UtcNow;
            // A heartbeat is written directly and never tracked; the clock starts when the token
            // is accepted.
            if ((now - this.lastHeartBeat).TotalSeconds >= HeartBeatInterval)
            {
                this.lastHeartBeat = now;
                Packet beat = new Packet();
                beat.PacketEncode((int)MessageID.CSHeartBeat, PacketDistributed.CreatePacket(MessageID.CSHeartBeat));
                this.Write(beat);
            }
            // With a timeout of 10, a request first written at second 0 is reported on the first
            // Update after second 10, and only once.
            if (!this.reportedNoReply && this.awaiting.Count > 0 && (now - this.awaiting[0].at).TotalSeconds > NetworkManager.Instance.timeout)
            {
                this.reportedNoReply = true;
                this.CallDisconnect();
            }
        }

        /// <summary>
        /// The link went down without Disconnect: the unanswered requests go back in front of the
        /// unsent ones, to be sent when a new link of this type takes them over.
        /// </summary>
        private void Lost()
        {
            // Example: awaiting [A, B] and unsentPackets [C] become unsentPackets [A, B, C], so
            // the unanswered requests go first.
            ArrayList unsent = new ArrayList();
            foreach (Sent sent in this.awaiting)
            {
                unsent.Add(sent.packet);
            }
            this.awaiting.Clear();
            unsent.AddRange(this.unsentPackets);
            this.unsentPackets = unsent;
            // Disconnect reports Closed to the connect callback before the link's disconnect
            // callback runs.
            this.Disconnect();
            this.CallDisconnect();
        }

        private void CallDisconnect()
        {
            NetworkManager manager = NetworkManager.Instance;
            // Server type 1 picks the primary callback, 2 the secondary, and any other value the
            // tertiary.
            NetworkManager.OnDisconnect callback = this.serverType == 1 ? manager.onDisconnectPrimary : this.serverType == 2 ? manager.onDisconnectSecondary : manager.onDisconnectTertiary;
            if (callback != null)
            {
                callback(this.serverType);
            }
        }

        private void SetState(State state)
        {
            this.state = state;
            // the connect callback hears the link's outcome (verified, or closed), as its caller
            // (the guild battle map's redirector) drops it at its first call
            if (NetworkManager.Instance.OnConnectCallBack != null && (state == State.Verified || state == State.Closed))
            {
                NetworkManager.Instance.OnConnectCallBack((int)state);
            }
        }

        /// <summary>
        /// Background reader: cuts the stream into frames and queues each decoded packet.
        /// </summary>
        private void Read(object state)
        {
            System.Net.Sockets.NetworkStream input = (System.Net.Sockets.NetworkStream)state;
            byte[] head = new byte[PacketHeader.Size];
            try
            {
                while (ReadFully(input, head, 0, head.Length))
                {
                    // The length counts the whole frame, header included; anything shorter than
                    // the header plus four bytes ends the reader.
                    int length = Packet.FrameLength(head, 0, head.Length);
                    if (length < PacketHeader.Size + 4)
                    {
                        break;
                    }
                    byte[] frame = new byte[length];
                    // The header already read is copied to the front, and only the remaining bytes
                    // are read into the frame after it.
                    System.Array.Copy(head, frame, head.Length);
                    if (!ReadFully(input, frame, head.Length, length - head.Length))
                    {
                        break;
                    }
                    Packet packet = new Packet();
                    packet.PacketDecode(frame);
                    lock (this.received)
                    {
                        this.received.Enqueue(packet);
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // Only the reader of the current stream reports the loss; a reader of a stream already
            // replaced or dropped ends silently.
            if (input == this.stream)
            {
                this.closedByPeer = true;
            }
        }

        private static bool ReadFully(System.Net.Sockets.NetworkStream input, byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                // A read of zero bytes means the peer closed the stream, so the frame cannot be
                // completed.
                int read = input.Read(buffer, offset, count);
                if (read <= 0)
                {
                    return false;
                }
                offset += read;
                count -= read;
            }
            return true;
        }
    }
}
