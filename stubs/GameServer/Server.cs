// Stand-in for the game's server: the two listeners (HTTP and socket) on 127.0.0.1, the client's
// framing, and the dispatch of each request to the area method that answers it.
namespace GameServer
{
    using System.Collections.Generic;
    using com.elvitix.mo.message;
    using UModule.Net;

    /// <summary>
    /// Marks a method of Server as the answer to one request: void Name(Request request).
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = true)]
    public class HandlesAttribute : System.Attribute
    {
        public MessageID Id;

        public HandlesAttribute(MessageID id)
        {
            this.Id = id;
        }
    }

    /// <summary>
    /// Marks a method of Server that starts an area's daily counts again at the day's reset:
    /// void Name(Account account).
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public class DailyResetAttribute : System.Attribute
    {
    }

    public partial class Server
    {
        public const string Host = "127.0.0.1";
        /// <summary>
        /// The server's clock: the machine's (UTC), moved by ClockOffset (SERVER_CLOCK sets it).
        /// </summary>
        public static System.TimeSpan ClockOffset;
        public static System.DateTimeOffset Now { get { return System.DateTimeOffset.UtcNow + ClockOffset; } }
        public int HttpPort;
        public int SocketPort;
        public string Url { get { return "http://" + Host + ":" + this.HttpPort + "/"; } }
        public Accounts Accounts = new Accounts();

        private System.Net.HttpListener http;
        private System.Net.Sockets.TcpListener socket;
        private Dictionary<int, System.Reflection.MethodInfo> handlers = new Dictionary<int, System.Reflection.MethodInfo>();
        private List<System.Reflection.MethodInfo> dailyResets = new List<System.Reflection.MethodInfo>();
        private List<Connection> connections = new List<Connection>();
        private volatile bool stopped;

        /// <summary>
        /// Listens on 127.0.0.1 at the given ports; 0 picks a free port.
        /// </summary>
        public static Server Start(int httpPort, int socketPort)
        {
            Server server = new Server();
            foreach (System.Reflection.MethodInfo method in typeof(Server).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                foreach (HandlesAttribute handles in method.GetCustomAttributes(typeof(HandlesAttribute), false))
                {
                    server.handlers[(int)handles.Id] = method;
                }
                if (method.IsDefined(typeof(DailyResetAttribute), false))
                {
                    server.dailyResets.Add(method);
                }
            }
            server.socket = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Parse(Host), socketPort);
            server.socket.Start();
            server.SocketPort = ((System.Net.IPEndPoint)server.socket.LocalEndpoint).Port;
            server.HttpPort = httpPort != 0 ? httpPort : FreePort();
            server.http = new System.Net.HttpListener();
            server.http.Prefixes.Add(server.Url);
            server.http.Start();
            new System.Threading.Thread(server.ServeHttp) { IsBackground = true }.Start();
            new System.Threading.Thread(server.ServeSocket) { IsBackground = true }.Start();
            return server;
        }

        private static int FreePort()
        {
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Parse(Host), 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Stop()
        {
            this.stopped = true;
            this.http.Close();
            this.socket.Stop();
            lock (this.connections)
            {
                foreach (Connection connection in this.connections)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// One request a POST: its body is one framed packet; the reply body holds the framed
        /// replies, each with the account's session id in its header. A GET of a fight's replay
        /// address (RecordPath and its id) answers the record kept (SCBattleRecord's bytes).
        /// </summary>
        private void ServeHttp()
        {
            while (!this.stopped)
            {
                System.Net.HttpListenerContext context;
                try
                {
                    context = this.http.GetContext();
                }
                catch (System.Exception)
                {
                    return;
                }
                try
                {
                    if (context.Request.HttpMethod == "GET")
                    {
                        this.ServeRecord(context);
                        continue;
                    }
                    System.IO.MemoryStream body = new System.IO.MemoryStream();
                    context.Request.InputStream.CopyTo(body);
                    Packet packet = new Packet();
                    packet.PacketDecode(body.ToArray());
                    Request request = new Request(this, packet);
                    request.Account = this.Accounts.BySession(packet.Header.SessionID);
                    this.Answer(request);
                    System.IO.MemoryStream reply = new System.IO.MemoryStream();
                    foreach (Packet answer in request.Replies)
                    {
                        reply.Write(answer.MessageBytes, 0, answer.MessageBytes.Length);
                    }
                    byte[] bytes = reply.ToArray();
                    context.Response.ContentType = "application/octet-stream";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (System.Exception exception)
                {
                    System.Console.Error.WriteLine("GameServer: " + exception);
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
            }
        }

        public const string RecordPath = "record/";

        /// <summary>
        /// Keeps a fight's record, played to its end, and gives its battle its replay's address.
        /// </summary>
        public void KeepRecord(BRInfo battle, SCBattleRecord record)
        {
            record.succeed = true;
            string id = (this.Accounts.Records.Count + 1).ToString();
            this.Accounts.Records[id] = record;
            battle.VcrUrl = this.Url + RecordPath + id;
        }

        private void ServeRecord(System.Net.HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            SCBattleRecord record = null;
            lock (this.Accounts)
            {
                if (path.StartsWith("/" + RecordPath))
                {
                    this.Accounts.Records.TryGetValue(path.Substring(1 + RecordPath.Length), out record);
                }
            }
            if (record == null)
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            byte[] bytes = record.ToByteArray();
            context.Response.ContentType = "application/octet-stream";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private void ServeSocket()
        {
            while (!this.stopped)
            {
                System.Net.Sockets.TcpClient client;
                try
                {
                    client = this.socket.AcceptTcpClient();
                }
                catch (System.Exception)
                {
                    return;
                }
                Connection connection = new Connection(this, client);
                lock (this.connections)
                {
                    this.connections.Add(connection);
                }
                new System.Threading.Thread(connection.Serve) { IsBackground = true }.Start();
            }
        }

        internal void Forget(Connection connection)
        {
            lock (this.connections)
            {
                this.connections.Remove(connection);
            }
            if (connection.Account != null)
            {
                connection.Account.LastLogout = Now.ToUnixTimeMilliseconds();
            }
        }

        /// <summary>
        /// Runs the area method for the request's id under the state's lock. A broken frame is
        /// answered with a header error; a request no area answers gets no reply.
        /// </summary>
        internal void Answer(Request request)
        {
            int id = request.Packet.Header.MessageID;
            if (request.Packet.Header.ErrorID != 0)
            {
                request.Error((int)ErrorType.E_RC_SERVER_NOT_READY);
                return;
            }
            System.Reflection.MethodInfo method;
            if (!this.handlers.TryGetValue(id, out method))
            {
                System.Console.Error.WriteLine("GameServer: no answer for " + (MessageID)id);
                return;
            }
            lock (this.Accounts)
            {
                try
                {
                    this.NewDay(request.Account);
                    method.Invoke(this, new object[] { request });
                }
                catch (System.Reflection.TargetInvocationException exception)
                {
                    System.Console.Error.WriteLine("GameServer: " + (MessageID)id + ": " + exception.InnerException);
                }
            }
        }

        /// <summary>
        /// Once the day's reset (ConstDefinition 25's minute past midnight, on the server's clock,
        /// as the client's daily task runs) has passed since the account's last, each area starts
        /// its daily counts again.
        /// </summary>
        public void NewDay(Account account)
        {
            System.DateTime now = Now.UtcDateTime, reset = now.Date.AddMinutes(Tables.Const(25));
            if (reset > now)
            {
                reset = reset.AddDays(-1);
            }
            long day = new System.DateTimeOffset(reset).ToUnixTimeMilliseconds();
            if (account == null || account.DayStarted >= day)
            {
                return;
            }
            account.DayStarted = day;
            foreach (System.Reflection.MethodInfo area in this.dailyResets)
            {
                area.Invoke(this, new object[] { account });
            }
        }

        /// <summary>
        /// Sends a packet to the account's socket link of that type, when it has one.
        /// </summary>
        public void Push(Account account, int connectType, PacketDistributed message)
        {
            lock (this.connections)
            {
                foreach (Connection connection in this.connections)
                {
                    if (connection.Account == account && connection.ConnectType == connectType)
                    {
                        connection.Send(Request.Frame(message, 0));
                    }
                }
            }
        }
    }

    /// <summary>
    /// One request being answered: the decoded packet, the account it comes from (null before
    /// login), and the replies gathered for it.
    /// </summary>
    public class Request
    {
        public Server Server;
        public Packet Packet;
        public Account Account;
        public Connection Connection;
        public List<Packet> Replies = new List<Packet>();

        public Request(Server server, Packet packet)
        {
            this.Server = server;
            this.Packet = packet;
        }

        public T Message<T>() where T : PacketDistributed
        {
            return (T)this.Packet.Message;
        }

        public static T New<T>(MessageID id) where T : PacketDistributed
        {
            return (T)PacketDistributed.CreatePacket(id);
        }

        public static Packet Frame(PacketDistributed message, int sessionId)
        {
            Packet packet = new Packet();
            packet.PacketEncode((int)message.getMessageID(), message, true, sessionId);
            return packet;
        }

        public void Reply(PacketDistributed message)
        {
            this.Replies.Add(Frame(message, this.Account != null ? this.Account.SessionId : 0));
        }

        /// <summary>
        /// A reply with only a header result code (ErrorType), which the client's ErrorHandler
        /// answers; flag names the socket session for the token errors.
        /// </summary>
        public void Error(int errorType, int flag = 0)
        {
            Packet packet = new Packet();
            packet.Header.MessageID = this.Packet.Header.MessageID + 1;
            packet.Header.ErrorID = errorType;
            packet.Header.SessionID = flag;
            packet.MessageBytes = packet.Formatter.encode(packet, true);
            this.Replies.Add(packet);
        }
    }
}
