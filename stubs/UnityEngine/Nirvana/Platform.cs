// Stand-in for Unity's Screen.safeArea: the platform query Nirvana's DeviceTool makes (its
// Application.OpenURL and internetReachability are in Core/Time.cs).
namespace UnityEngine
{
    public static partial class Screen
    {
        public static Rect safeArea => new Rect(0, 0, width, height);
    }
}
