/*
 * Keeps key-down and key-up listeners as multicast delegates, which callers reach through the
 * static Instance. Each add call combines one handler into the delegate and each remove call
 * detaches one.
 */
using System;
using UnityEngine;


public class WXKeyboardInput
{
    private static WXKeyboardInput instance;
    private Action<string> OnKeyDownAction;
    private Action<string> OnKeyUpAction;
    public static WXKeyboardInput Instance
    {
        get
        {
            return instance;
        }
    }

    public void AddOnKeyUpListener(Action<string> OnKeyUpAction)
    {
        // Adding the same handler twice makes it run twice whenever the delegate is invoked.
        this.OnKeyUpAction += OnKeyUpAction;
    }
    public void RemoveOnKeyUpListener(Action<string> OnKeyUpAction)
    {
        if (this.OnKeyUpAction != null)
        {
            this.OnKeyUpAction -= OnKeyUpAction;
        }
    }

    public void AddOnKeyDownListener(Action<string> OnKeyDownAction)
    {
        this.OnKeyDownAction += OnKeyDownAction;
    }
    public void RemoveOnKeyDownListener(Action<string> OnKeyDownAction)
    {
        if (this.OnKeyDownAction != null)
        {
            this.OnKeyDownAction -= OnKeyDownAction;
        }
    }
}
