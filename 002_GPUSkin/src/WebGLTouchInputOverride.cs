/*
 * A BaseInput that replaces the StandaloneInputModule's input source with touches fed by
 * WebGLTouch. While enabled it sets itself as the module's inputOverride, so the module reads
 * touchCount and GetTouch from the _touches list. Start, move, end and cancel callbacks create or
 * update pooled TouchData records keyed by finger id. LateUpdate then turns Began into Stationary
 * and removes Ended and Canceled touches, so each of those phases is visible for one frame.
 */
using System.Collections.Generic;
using SrpEngine.Modules;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using TouchPhase = UnityEngine.TouchPhase;

/// <summary>
/// 触摸输入覆盖
/// </summary>
[RequireComponent(typeof(StandaloneInputModule))]
public class WebGLTouchInputOverride : BaseInput
{
    /// <summary>
    /// Found in Awake; RequireComponent ensures the module exists on the same object.
    /// </summary>
    StandaloneInputModule _standaloneInputModule;

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        _standaloneInputModule = GetComponent<StandaloneInputModule>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (_standaloneInputModule)
        {
            _standaloneInputModule.inputOverride = this;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Clearing the override on disable returns the module to its own default input.
        if (_standaloneInputModule)
        {
            _standaloneInputModule.inputOverride = null;
        }
    }


    // 触摸开始时的回调
    public void OnTouchStart(int identifier, Vector2 position)
    {
        TouchData data = FindOrCreateTouchData(identifier);
        data.touch.phase = TouchPhase.Began;
        data.touch.position = position;
        data.touch.rawPosition = data.touch.position;
        // Timestamps are frame time times 1,000,000, stored as a long; UpdateTouchData divides by
        // the same factor, so deltaTime comes out in GetFrameTime's unit.
        data.timeStamp = (long)(SRPTime.GetFrameTime() * 1000000);
    }

    // 触摸移动时的回调
    public void OnTouchMove(int identifier, Vector2 position)
    {
        TouchData data = FindOrCreateTouchData(identifier);
        UpdateTouchData(data, position, (long)(SRPTime.GetFrameTime() * 1000000), TouchPhase.Moved);
    }

    // 触摸结束时的回调
    public void OnTouchEnd(int identifier, Vector2 position)
    {
        // End and cancel use FindTouchData, not FindOrCreateTouchData, so an unknown finger id is
        // ignored rather than added.
        TouchData data = FindTouchData(identifier);
        if (data == null)
        {
            return;
        }
        UpdateTouchData(data, position, (long)(SRPTime.GetFrameTime() * 1000000), TouchPhase.Ended);
    }

    // 触摸取消时的回调
    public void OnTouchCancel(int identifier, Vector2 position)
    {
        TouchData data = FindTouchData(identifier);
        if (data == null)
        {
            return;
        }
        UpdateTouchData(data, position, (long)(SRPTime.GetFrameTime() * 1000000), TouchPhase.Canceled);
    }

    private void LateUpdate()
    {
        foreach (TouchData data in _touches)
        {
            if (data.touch.phase == TouchPhase.Began)
            {
                data.touch.phase = TouchPhase.Stationary;
            }
        }

        RemoveEndedTouches();
    }

    void RemoveEndedTouches()
    {
        if (_touches.Count > 0)
        {
            // Walks backwards so RemoveAt does not shift entries not yet visited; removed records
            // go back to the pool.
            for (int i = _touches.Count - 1; i >= 0; i--)
            {
                TouchData data = _touches[i];
                if (data.touch.phase == TouchPhase.Ended || data.touch.phase == TouchPhase.Canceled)
                {
                    _touches.RemoveAt(i);
                    touchDataPool.Release(data);
                }
            }
        }
    }

    TouchData FindTouchData(int identifier)
    {
        foreach (TouchData data in _touches)
        {
            Touch touch = data.touch;
            if (touch.fingerId == identifier)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Static, so all instances share pooled records; its callback runs Clear, which resets only
    /// timeStamp and leaves Touch fields from earlier use until they are overwritten.
    /// </summary>
    private static ObjectPool<TouchData> touchDataPool = new ObjectPool<TouchData>(l =>
    {
        l.Clear();
    });

    private TouchData FindOrCreateTouchData(int identifier)
    {
        TouchData data = FindTouchData(identifier);
        if (data != null)
        {
            return data;
        }
        // New records get fixed values: full pressure, direct type, tap count 1, and zero radius
        // and angles.
        data = touchDataPool.Get();
        data.touch.pressure = 1.0f;
        data.touch.maximumPossiblePressure = 1.0f;
        data.touch.type = TouchType.Direct;
        data.touch.tapCount = 1;
        data.touch.fingerId = identifier;
        data.touch.radius = 0;
        data.touch.radiusVariance = 0;
        data.touch.altitudeAngle = 0.0f;
        data.touch.azimuthAngle = 0.0f;
        data.touch.deltaTime = 0;
        _touches.Add(data);
        return data;
    }

    // 触摸点数据
    private class TouchData
    {
        public Touch touch;
        public long timeStamp;

        public void Clear()
        {
            timeStamp = 0;
        }
    }

    static void UpdateTouchData(TouchData data, Vector2 pos, long timeStamp, TouchPhase phase)
    {
        data.touch.phase = phase;
        data.touch.deltaPosition = pos - data.touch.position;
        data.touch.position = pos;
        data.touch.deltaTime = (timeStamp - data.timeStamp) / 1000000.0f;
    }

    // 触摸点列表
    private readonly List<TouchData> _touches = new List<TouchData>();


    #region BaseInput API overrides

    public override bool touchSupported
    {
        get
        {
            // Always true, so the input module takes its touch path.
            return true;
        }
    }

    public override int touchCount
    {
        get
        {
            return _touches.Count;
        }
    }

    public override Touch GetTouch(int index)
    {
        // Out-of-range indices return a default Touch instead of throwing.
        if (index < 0 || index >= touchCount)
        {
            return new Touch();
        }
        return _touches[index].touch;
    }

    #endregion
}
