/*
 * Registers toggle callbacks; AddClickListener replaces the runtime listeners with one that
 * reports only changes that turn the toggle on.
 */
using UnityEngine.UI;
using LuaInterface;
using UnityEngine.Events;

public static class ToggleExtensions
{
    public static void AddValueChangedListener(this Toggle toggle, UnityAction<bool> call)
    {
        toggle.onValueChanged.AddListener(call);
    }

    public static void AddClickListener(this Toggle toggle, UnityAction<bool> call)
    {
        toggle.onValueChanged.RemoveAllListeners();

        // isLock drops nested events: if call flips the toggle synchronously, that second change
        // is ignored.
        var isLock = false;
        toggle.onValueChanged.AddListener(arg =>
        {
            if (isLock)
                return;
            isLock = true;
            if (arg)
                call(arg);
            isLock = false;
        });
    }
}
