/*
 * An object the player can click: its Clickable colliders register here (AddClickable keeps the node,
 * RemoveClickable unlinks it). ClickManager hands a click on any of them to the click listener;
 * SetClickable turns all their colliders on or off, new ones included.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClickableObject : MonoBehaviour
{
    readonly LinkedList<Clickable> clickables = new LinkedList<Clickable>();
    Action clickListener;
    bool clickable = true;

    public LinkedListNode<Clickable> AddClickable(Clickable item)
    {
        item.SetClickable(clickable);
        return clickables.AddLast(item);
    }

    public void RemoveClickable(LinkedListNode<Clickable> node)
    {
        if (node.List == clickables) clickables.Remove(node);
    }

    public void SetClickListener(Action listener) => clickListener = listener;

    public void SetClickable(bool value)
    {
        clickable = value;
        foreach (var item in clickables) item.SetClickable(value);
    }

    internal void OnClick() => clickListener?.Invoke();
}
