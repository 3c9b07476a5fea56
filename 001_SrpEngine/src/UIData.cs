/*
 * Per-prefab UI data (strings, colours, fonts) that image and text helpers look up by index.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class UIData : MonoBehaviour
{
    public abstract string GetString(int index);

    public abstract Color GetColor(int index);

    public abstract FontData GetFontData(int index);
}
