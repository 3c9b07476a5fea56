// Stand-in for Unity's Screen.safeArea, Application.OpenURL and Application.internetReachability: the
// platform queries Nirvana's DeviceTool, WebView and NetWorkState make. The host may set the reachability.
namespace UnityEngine
{
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static partial class Screen
    {
        public static Rect safeArea => new Rect(0, 0, width, height);
    }

    public static partial class Application
    {
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        // A page opened outside the game: there is no browser here, so it is only logged.
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    }
}
