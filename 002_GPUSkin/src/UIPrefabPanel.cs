/*
 * Holds a serialized panel object reference and adds no behaviour.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIPrefabPanel : UnityEngine.MonoBehaviour
{
    [SerializeField, Space(5), Header("面板")]
    private GameObject panel;
}
