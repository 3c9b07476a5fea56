/*
 * Takes touch strings from the web host, parses them into identifier and position items, and
 * forwards each one to the WebGLTouchInputOverride component and to the static touch events.
 * Initialize must run first: it attaches the override to GameRoot/EventSystem only on channels
 * where IsUseWebGLTouch is true. Without the override the events still fire, but GetTouchCount
 * returns 0 and GetTouchPhase returns Stationary. Every callback reuses one shared list, which
 * GetWebTouchList clears and refills.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using SrpEngine.Modules;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Web触摸回调封装
/// </summary>
public class WebGLTouch
{
    [NoToLua]
    public delegate void TouchStartHandler(int figureIndex, Vector2 position);
    [NoToLua]
    public delegate void TouchDownHandler(int figureIndex, Vector2 position);
    [NoToLua]
    public delegate void TouchUpHandler(int figureIndex, Vector2 position);
    [NoToLua]
    public delegate void TouchCancelHandler(int figureIndex, Vector2 position);

    public struct WebTouchItem
    {
        public int identifier;
        public Vector2 position;
    }

    private static List<WebTouchItem> webTouchList = new List<WebTouchItem>();
    private static List<string> tempArgList = new List<string>();
    // 触摸事件的代理
    [NoToLua]
    public static event TouchStartHandler On_TouchStart;
    // 触摸事件的代理
    [NoToLua]
    public static event TouchDownHandler On_TouchDown;
    // 触摸事件的代理
    [NoToLua]
    public static event TouchUpHandler On_TouchUp;
    // 触摸事件的代理
    [NoToLua]
    public static event TouchCancelHandler On_TouchCancel;

    [NoToLua]
    public static void Initialize()
    {
        if (IsUseWebGLTouch())
        {
            wXTouchInputOverride = UnityEngine.GameObject.Find("GameRoot/EventSystem").GetOrAddComponent<WebGLTouchInputOverride>();
        }
    }

    [NoToLua]
    public static void Dispose()
    {
    }
    
    [NoToLua]
    public static bool IsUseWebGLTouch()
    {
        return WebGLChannelAgent.IsWeixin() || WebGLDevice.IsMobileWeb() || WebGLChannelAgent.IsByteGame() || WebGLChannelAgent.IsMgc();
    }

    [NoToLua]
    public static void OnWebTouchStart(string info)
    {
        GetWebTouchList(info, webTouchList);
        foreach (var webTouch in webTouchList)
        {
            if (null != wXTouchInputOverride)
            {
                wXTouchInputOverride.OnTouchStart(webTouch.identifier, webTouch.position);
            }

            if (On_TouchStart != null)
            {
                On_TouchStart(webTouch.identifier, webTouch.position);
            }
        }
    }

    [NoToLua]
    public static void OnWebTouchMove(string info)
    {
        // Moves are reported through On_TouchDown; there is no separate move event.
        GetWebTouchList(info, webTouchList);
        foreach (var webTouch in webTouchList)
        {
            if (null != wXTouchInputOverride)
            {
                wXTouchInputOverride.OnTouchMove(webTouch.identifier, webTouch.position);
            }

            if (On_TouchDown != null)
            {
                On_TouchDown(webTouch.identifier, webTouch.position);
            }
        }
    }

    [NoToLua]
    public static void OnWebTouchEnd(string info)
    {
        GetWebTouchList(info, webTouchList);
        foreach (var webTouch in webTouchList)
        {
            // Called for each ending finger before the override and the listeners are notified.
            UnityEngine.EventSystems.EventSystem.UnUseRycastStopOptimizeInEasyTouchSwipe(webTouch.identifier);

            if (null != wXTouchInputOverride)
            {
                wXTouchInputOverride.OnTouchEnd(webTouch.identifier, webTouch.position);
            }

            if (On_TouchUp != null)
            {
                On_TouchUp(webTouch.identifier, webTouch.position);
            }
        }
    }

    [NoToLua]
    public static void OnWebTouchCancel(string info)
    {
        GetWebTouchList(info, webTouchList);
        foreach (var webTouch in webTouchList)
        {
            UnityEngine.EventSystems.EventSystem.UnUseRycastStopOptimizeInEasyTouchSwipe(webTouch.identifier);

            if (null != wXTouchInputOverride)
            {
                wXTouchInputOverride.OnTouchCancel(webTouch.identifier, webTouch.position);
            }

            if (On_TouchCancel != null)
            {
                On_TouchCancel(webTouch.identifier, webTouch.position);
            }
        }
    }

    [NoToLua]
    public static void GetWebTouchList(string arg, List<WebTouchItem> touchList)
    {
        // The input is a flat comma list of identifier, x, y triples. Example: "0,120,340,1,50,60"
        // gives finger 0 at (120,340) and finger 1 at (50,60).
        touchList.Clear();
        // Null or empty input leaves the list empty, so callers loop zero times.
        if (string.IsNullOrEmpty(arg))
        {
            return;
        }
        int start = 0;
        tempArgList.Clear();
        // Splits on commas by hand, and the last field is added when the final character is
        // reached. A trailing comma therefore adds no empty field, while two adjacent commas add
        // an empty one.
        for (int i = 0; i < arg.Length; ++i)
        {
            if (arg[i] == ',')
            {
                string item = arg.Substring(start, i - start);
                tempArgList.Add(item);
                start = i + 1;
            }
            else if (i == arg.Length - 1)
            {
                string item = arg.Substring(start);
                tempArgList.Add(item);
            }
        }
        // Integer division drops an incomplete trailing triple: 7 fields give 2 touches. Fields
        // that are not integers, empty ones included, make Convert.ToInt32 throw FormatException.
        int touchCount = tempArgList.Count / 3;
        for (int i = 0; i < touchCount; ++i)
        {
            WebTouchItem touchItem = new WebTouchItem();
            touchItem.identifier = Convert.ToInt32(tempArgList[i * 3 + 0]);
            int posX = Convert.ToInt32(tempArgList[i * 3 + 1]);
            int posY = Convert.ToInt32(tempArgList[i * 3 + 2]);
            touchItem.position = new Vector2(posX, posY);
            touchList.Add(touchItem);
        }
    }

    /// <summary>
    /// Null until Initialize attaches it; every forwarder and query checks it first.
    /// </summary>
    private static WebGLTouchInputOverride wXTouchInputOverride;

    public static int GetTouchCount()
    {
        if (null == wXTouchInputOverride)
        {
            return 0;
        }
        return wXTouchInputOverride.touchCount;
    }

    public static UnityEngine.TouchPhase GetTouchPhase(int index)
    {
        // Stationary is also the answer when no override exists or the index is past the end; a
        // negative index reaches GetTouch, which returns a default Touch whose phase is Began.
        if (null == wXTouchInputOverride || index >= wXTouchInputOverride.touchCount)
        {
            return UnityEngine.TouchPhase.Stationary;
        }
        return wXTouchInputOverride.GetTouch(index).phase;
    }

    public static void SetIsUseRaycastStopOptimize(bool value)
    {
        // Only applies on channels that use WebGL touch; elsewhere the call does nothing.
        if ((IsUseWebGLTouch()))
        {
            UnityEngine.EventSystems.EventSystem.SetIsUseRaycastStopOptimize(value);
        }
    }
}
