/*
 * Copies bindText's string onto the Text on the same object each frame, but only when the two
 * differ.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主要是为了解决Unity的合批BUG,需要配合预制Text_Value.prefab
/// 为了减少代码改动风险,所以直接在LuaUiCommonUtility.SetText里面hook
/// </summary>
public class TextValueBind : MonoBehaviour
{
    private Text curText;
    [SerializeField]
    private Text bindText;
    private void Start()
    {
        // Taken in Start, so the copy begins from the first Update after Start.
        curText = GetComponent<Text>();
    }

    private void Update()
    {
        if (curText != null && bindText != null && curText.text != bindText.text)
        {
            curText.text = bindText.text;
        }
    }
}
