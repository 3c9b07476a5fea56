// Stand-in for the quick-game SDK (CRWASM): only the members this project calls.
namespace CRWASM
{
    public partial class SafeArea
    {
        public int top, bottom, right, width;
    }

    public partial class RTSystemInfo
    {
        public SafeArea safeArea;
        public int screenWidth, screenHeight;
    }
}
