/*
 * Marks a collider object as clickable for an owner. On Awake it adds itself to the owner's list
 * and keeps the returned node, so that OnDestroy can unlink it directly.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 该脚本挂在所有带Collider的对象上，将对象视为Clickable对象
/// </summary>
[RequireComponent(typeof(Collider))]
public sealed class Clickable : MonoBehaviour
{
    // 物体指示 
    [Tooltip("The owner of this clickable object.")]
    [SerializeField]
    ClickableObject owner = null;
    public ClickableObject Owner { 
        get => owner; 
        set => owner = value; 
    }

    // 碰撞体引用
    Collider[] colliders;

    // ClickableObject中的链表节点
    LinkedListNode<Clickable> node;

    /// <summary>
    /// 设置碰撞体
    /// </summary>
    /// <param name="enabled"></param>
    public void SetClickable(bool enabled)
    {
        if (colliders != null)
        {
            foreach (var c in colliders)
            {
                c.enabled = enabled;
            }
        }
    }

    private void Awake()
    {
        // Only this object's own colliders are cached; before Awake, SetClickable does nothing.
        colliders = GetComponents<Collider>();

        // 子类绑定到父节点中的子物体链表中
        if (owner != null)
        {
            // Only an owner set before Awake is registered; assigning Owner later does not add
            // this to its list.
            node = owner.AddClickable(this);        // 父链绑定Store node
        }
    }

    private void OnDestroy()
    {
        if (owner != null && node != null)
        {
            owner.RemoveClickable(node);
        }
    }

}
