/*
 * Lets Lua subscribe to an input field's end of editing with a plain function.
 */
using UnityEngine.Events;
using UnityEngine.UI;

public static class InputFieldExtensions
{
    public static void AddEndEditListener(this InputField inputField, UnityAction<string> call)
    {
        inputField.onEndEdit.AddListener(call);
    }
}
