/// <summary>
/// Registers the change event type for Lua as a UnityEvent&lt;string&gt; subtype that adds no
/// members of its own.
/// </summary>
public class UnityEngine_UI_InputField_OnChangeEventWrap
{
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginClass(typeof(UnityEngine.UI.InputField.OnChangeEvent), typeof(UnityEngine.Events.UnityEvent<string>));
        L.EndClass();
    }
}
