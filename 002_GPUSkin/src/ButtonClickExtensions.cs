/*
 * Button click registration; SetClickListener replaces the runtime listeners with the one given.
 */
using UnityEngine.Events;
using UnityEngine.UI;

public static class ButtonClickExtensions
{
    public static void SetClickListener(this Button button, UnityAction call)
    {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(call);
    }
}
