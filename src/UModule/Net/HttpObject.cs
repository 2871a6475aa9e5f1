namespace UModule.Net
{
    using System.Collections.Generic;
    using com.elvitix.mo.message;

    /// <summary>
    /// The HTTP link to the game server. Each request is one packet (the client's own framing)
    /// posted to the server's URL, one at a time in the order sent; the reply body holds one or
    /// more framed packets, dispatched through NetworkManager.ExecResult from Update on the main
    /// thread. The session id that the server puts in a reply's header is sent back with every
    /// later request.
    /// </summary>
    public class HttpObject
    {
        /// <summary>
        /// A request as it was sent; kept as lastSendMsg so that it can be sent again.
        /// </summary>
        public class SendRecord
        {
            public MessageID mid;
            public object message;
            public int extra;
        }

        private static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
        private string url;
        private int sessionID;
        private Queue<SendRecord> waiting = new Queue<SendRecord>();
        private System.Threading.Tasks.Task<byte[]> inFlight;
        private System.DateTime sentAt;
        /// <summary>
        /// Set when a request got no reply; nothing more is sent until ReSend.
        /// </summary>
        private bool failed;
        public SendRecord lastSendMsg;

        private HttpObject(string url)
        {
            this.url = url;
        }

        public static HttpObject CreateSingleObject(string url)
        {
            return new HttpObject(url);
        }

        public void ResetUrl(string url)
        {
            this.url = url;
        }

        public void SendMessage(int messageId, object message, int extra = 0)
        {
            SendRecord record = new SendRecord();
            record.mid = (MessageID)messageId;
            record.message = message;
            record.extra = extra;
            this.waiting.Enqueue(record);
        }

        /// <summary>
        /// With force the last request goes out again; without, it is given up and the requests
        /// behind it go on.
        /// </summary>
        public void ReSend(bool force)
        {
            this.failed = false;
            if (force && this.lastSendMsg != null && this.inFlight == null)
            {
                this.Post(this.lastSendMsg);
            }
        }

        public void Clear()
        {
            this.waiting.Clear();
            this.inFlight = null;
            this.failed = false;
            this.lastSendMsg = null;
        }

        /// <summary>
        /// A request that has waited longer than NetworkManager.timeout counts as failed.
        /// </summary>
        public void CheckNetworkState()
        {
            if (this.inFlight != null && (System.DateTime.UtcNow - this.sentAt).TotalSeconds > NetworkManager.Instance.timeout)
            {
                this.inFlight = null;
                this.Fail();
            }
        }

        public void Update()
        {
            if (this.inFlight != null)
            {
                if (!this.inFlight.IsCompleted)
                {
                    return;
                }
                System.Threading.Tasks.Task<byte[]> done = this.inFlight;
                this.inFlight = null;
                if (done.IsFaulted || done.IsCanceled)
                {
                    LogManager.GetInstance().LogError("HttpObject: no reply to " + this.lastSendMsg.mid, LogManager.ModuleFilter.Network, null);
                    this.Fail();
                    return;
                }
                this.Dispatch(done.Result);
            }
            if (!this.failed && this.waiting.Count > 0)
            {
                this.Post(this.waiting.Dequeue());
            }
        }

        private void Post(SendRecord record)
        {
            this.lastSendMsg = record;
            Packet packet = new Packet();
            packet.PacketEncode((int)record.mid, record.message, true, this.sessionID);
            System.Net.Http.ByteArrayContent content = new System.Net.Http.ByteArrayContent(packet.MessageBytes);
            this.sentAt = System.DateTime.UtcNow;
            this.inFlight = ReadReply(client.PostAsync(this.url, content));
        }

        private static async System.Threading.Tasks.Task<byte[]> ReadReply(System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> request)
        {
            System.Net.Http.HttpResponseMessage response = await request;
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync();
        }

        /// <summary>
        /// The failed request is handed to ErrorHandler as a busy server, which offers to send it
        /// again (GGameLogic.reSend).
        /// </summary>
        private void Fail()
        {
            this.failed = true;
            Packet packet = new Packet();
            packet.Header.MessageID = this.lastSendMsg != null ? (int)this.lastSendMsg.mid : 0;
            packet.Header.ErrorID = (int)ErrorType.E_RC_SERVER_RECV_BUFFER_FULL;
            NetworkManager.Instance.ExecResult(packet);
        }

        private void Dispatch(byte[] bytes)
        {
            foreach (Packet packet in Packet.Split(bytes))
            {
                if (packet.Header.ErrorID == 0 && packet.Header.SessionID != 0)
                {
                    this.sessionID = packet.Header.SessionID;
                }
                NetworkManager.Instance.ExecResult(packet);
            }
        }
    }
}
