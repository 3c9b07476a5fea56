using UnityEngine.Events;
using UnityEngine.UI;

public static class ButtonExtensions
{
    public static void AddClickListener(this Button button, UnityAction call)
    {
        button.onClick.AddListener(call);
    }

    // Replaces the runtime listeners with the one given.
    public static void SetClickListener(this Button button, UnityAction call)
    {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(call);
    }
}
