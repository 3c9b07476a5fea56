using UnityEngine.Events;
using UnityEngine.UI;

public static class ButtonExtensions
{
    public static void AddClickListener(this Button button, UnityAction call)
    {
        button.onClick.AddListener(call);
    }
}
