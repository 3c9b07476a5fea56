/*
 * Static keyboard bridge for InputFields. Initialize, OnGameStop, ShowKeyboard and HideKeyboard
 * return without effect. OnConfirm and OnComplete both clear the showing flag and then write the
 * returned text into targetInputField.
 */
using UnityEngine;
using UnityEngine.UI;

public class WxInputFieldKeyboard
{
    private static bool isInitialize = false;

    private static bool isShowing = false;

    private static InputField targetInputField = null;

    public static void Initialize()
    {
        return;
    }

    public static void OnGameStop()
    {
        return;
    }

    public static void ShowKeyboard(InputField inputField)
    {
        return;
    }

    public static void HideKeyboard(InputField inputField)
    {
        return;
    }

    public static void OnConfirm(string value) {
        isShowing = false;
        // With no target field the text is only logged, though the showing flag has already been
        // cleared.
        if (null == targetInputField)
        {
            Debug.LogErrorFormat("[WxInputFieldKeyboard] OnConfirm, Error, targetInputField is null  {0}", value);
            return;
        }
        targetInputField.text = value;
    }

    public static void OnComplete(string value)
    {
        isShowing = false;
        if (null == targetInputField)
        {
            Debug.LogErrorFormat("[WxInputFieldKeyboard] OnConfirm, Error, targetInputField is null  {0}", value);
            return;
        }
        targetInputField.text = value;
    }


    static void OnInput(string result) {
        
    }
}
