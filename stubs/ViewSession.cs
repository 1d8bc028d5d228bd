// Stand-in for Awesome.Iiko's view session, which no registry serves: the real one opens the
// terminal's UI view session; there is no UI here, so both calls are plain.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
