/*
 * Registers button click callbacks; SetClickListener replaces the runtime listeners with the one given.
 */
using UnityEngine.Events;
using UnityEngine.UI;

public static class ButtonExtensions
{
    public static void AddClickListener(this Button button, UnityAction call)
    {
        button.onClick.AddListener(call);
    }

    public static void SetClickListener(this Button button, UnityAction call)
    {
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(call);
    }
}
