// Stand-in for the game's server: a console program listening on 127.0.0.1 (see README).
//
// Run:   dotnet run --project stubs/GameServer -- HTTP_PORT SOCKET_PORT      (e.g. 18080 18081)
//        ARENA_SEASON_START=yyyy-MM-dd sets the day the arena's first season began (else today).
//        SERVER_CLOCK=yyyy-MM-ddTHH:mm:ss sets the server's clock (UTC) at its start (else the machine's).
//        It answers until it is stopped or reads a line "quit" on standard input.
//
// The client's settings: GConfig reads Resources/Config/ServerSettings.txt (key=value lines);
// httpServerIP=http://127.0.0.1:HTTP_PORT/ is the URL of the client's HTTP link (login, server
// list, notice, socket tokens). The server hands out the rest itself from its own ports: the
// region gateway in the server list (http://127.0.0.1:HTTP_PORT/) and the socket address in each
// token reply (127.0.0.1:SOCKET_PORT).
//
// In-process (tests): GameServer.Server server = GameServer.Server.Start(0, 0) listens on free
// ports; set GConfig.httpServerIP = server.Url before the client's HTTP link is made;
// server.Stop() ends it. server.Accounts holds the in-memory state per account.
//
// Both links carry the client's own framing (UModule.Net.Packet). Requests are answered by
// methods of the partial class Server marked [Handles(MessageID.CSxxx)], one file an area
// (Login.cs, ...): add a file with such methods to answer more requests.
namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int httpPort;
            int socketPort;
            if (args.Length < 2 || !int.TryParse(args[0], out httpPort) || !int.TryParse(args[1], out socketPort))
            {
                System.Console.Error.WriteLine("usage: GameServer HTTP_PORT SOCKET_PORT");
                return 2;
            }
            // the client's code that finds a hero's force (Server.HeroForce) tells the client's task
            // data of the hero's stars and logs the tables it lacks: here it logs nowhere
            TaskDataProvider.GetInstance().Init();
            new UnityEngine.GameObject("LogManager").AddComponent<LogManager>().Close();
            // the server's clock at its start (UTC), when SERVER_CLOCK sets it
            System.DateTime clock;
            if (System.DateTime.TryParseExact(System.Environment.GetEnvironmentVariable("SERVER_CLOCK"), "yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out clock))
            {
                Server.ClockOffset = clock - System.DateTime.UtcNow;
            }
            Server server = Server.Start(httpPort, socketPort);
            // the arena season's first day (yyyy-MM-dd), when ARENA_SEASON_START sets it
            System.DateTime seasonStart;
            if (System.DateTime.TryParseExact(System.Environment.GetEnvironmentVariable("ARENA_SEASON_START"), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out seasonStart))
            {
                server.ArenaSeasonStart = seasonStart;
            }
            System.Console.WriteLine("game server on " + server.Url + " and 127.0.0.1:" + server.SocketPort);
            string line;
            while ((line = System.Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                {
                    server.Stop();
                    return 0;
                }
            }
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }
    }
}
