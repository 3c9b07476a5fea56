/*
 * Extends Unity's Dropdown to track whether its option list is open and to react to each change.
 * While the list is open, listeners get the new state, objects in activeGameObject are switched on
 * and those in inactiveGameObject are switched off; closing reverses this. The state becomes true
 * after the base class builds the list and false before the list is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 自定义下拉列表，一班只需要继承实现下拉列表显隐事件回调，以下示例为调用两个方法。
/// 一个方法用于显示或者隐藏指定游戏物体；
/// 另一个方法直接调用指定游戏物体的下拉列表显隐事件，如果独立物体需要做一些统一管理的时候回用到；
/// 用法和Dropdown一致
/// </summary>
public class DropdownEx : Dropdown
{
    [Tooltip("下拉列表时需要显示的游戏物体")]
    public GameObject[] activeGameObject;
    [Tooltip("下拉列表时需要隐藏的游戏物体")]
    public GameObject[] inactiveGameObject;
    public System.Action<bool> OnShowStatusChange;

    bool listShowStatus = false;
    public bool ListShowStatus
    {
        get => listShowStatus;
        set
        {
            // Setting the same value again does nothing. Listeners run before the field is
            // updated, so reading ListShowStatus inside a callback still returns the old state.
            if (value != listShowStatus)
            {
                OnShowStatusChange?.Invoke(value);
                ShowGameObject(value);
                listShowStatus = value;
            }
        }
    }

    protected override GameObject CreateDropdownList(GameObject template)
    {
        GameObject go = base.CreateDropdownList(template);
        ListShowStatus = true;
        return go;
    }

    protected override void DestroyDropdownList(GameObject template)
    {
        ListShowStatus = false;
        base.DestroyDropdownList(template);
    }

    public void ShowGameObject(bool value)
    {
        if (activeGameObject != null)
        {
            foreach (GameObject go in activeGameObject) go.SetActive(value);
        }
        if (inactiveGameObject != null)
        {
            foreach (GameObject go in inactiveGameObject) go.SetActive(!value);
        }
    }
    public void AddListChangeListener(System.Action<bool> func)
    {
        OnShowStatusChange += func;
    }

    public void RemoveListChangeListener(System.Action<bool> func)
    {
        OnShowStatusChange -= func;
    }
}
