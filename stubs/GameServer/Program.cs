// Stand-in for the game's server: a console program listening on 127.0.0.1 (see README).
namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
