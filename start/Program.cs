// The host's part: does what Unity does at launch (the Launch scene's root objects), then runs frames.
namespace Start
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
