/// <summary>
/// Registers the submit event type for Lua under UnityEvent&lt;string&gt;, so scripts use the
/// base's listener methods.
/// </summary>
public class UnityEngine_UI_InputField_SubmitEventWrap
{
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginClass(typeof(UnityEngine.UI.InputField.SubmitEvent), typeof(UnityEngine.Events.UnityEvent<string>));
        L.EndClass();
    }
}
