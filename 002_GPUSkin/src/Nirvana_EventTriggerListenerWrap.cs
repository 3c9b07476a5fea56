/*
 * Exposes Nirvana.EventTriggerListener to Lua through tolua, so scripts can both feed UI events to
 * a listener and subscribe Lua functions to them. Register maps each Lua name to a static
 * callback. The On* callbacks take the listener and an event-data object and call the matching
 * handler directly. The Add*Listener callbacks convert a Lua function into one of the listener's
 * delegate types and pass it to the matching Add method. Every callback checks its argument count,
 * fetches the listener from slot 1, and turns any failure into a Lua error.
 */
using System;
using LuaInterface;
using UnityEngine.EventSystems;

public class Nirvana_EventTriggerListenerWrap
{
    /// <summary>
    /// The listener is declared as deriving from Unity's EventTrigger, so inherited EventTrigger
    /// members are reached through that base class table. Only the members listed here are added by
    /// this class, and no properties are registered.
    /// </summary>
    public static void Register(LuaState L)
    {
        L.BeginClass(typeof(global::Nirvana.EventTriggerListener), typeof(UnityEngine.EventSystems.EventTrigger), null);
        // The On* entries let Lua invoke the event handlers itself, while the Add* entries
        // register Lua callbacks. The two groups are independent in this table.
        L.RegFunction("OnBeginDrag", OnBeginDrag);
        L.RegFunction("OnCancel", OnCancel);
        L.RegFunction("OnDrag", OnDrag);
        L.RegFunction("OnDrop", OnDrop);
        L.RegFunction("OnEndDrag", OnEndDrag);
        L.RegFunction("AddPointerUpListener", AddPointerUpListener);
        L.RegFunction("AddPointerExitListener", AddPointerExitListener);
        L.RegFunction("AddPointerEnterListener", AddPointerEnterListener);
        L.RegFunction("AddPointerDownListener", AddPointerDownListener);
        L.RegFunction("AddPointerClickListener", AddPointerClickListener);
        L.RegFunction("AddMoveListener", AddMoveListener);
        L.RegFunction("AddEndDragListener", AddEndDragListener);
        L.RegFunction("AddDropListener", AddDropListener);
        L.RegFunction("AddDragListener", AddDragListener);
        L.RegFunction("AddBeginDragListener", AddBeginDragListener);
        L.EndClass();
    }

    /// <summary>
    /// All the callbacks in this class share the same steps: a count check, a fetch of the
    /// listener, a conversion of slot 2, one forwarded call, and a return of zero results.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int OnBeginDrag(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:OnBeginDrag");
            // A call such as listener:OnBeginDrag(data) puts the listener in slot 1 and the event
            // data in slot 2, which gives the required count of 2. Omitting the data fails here,
            // before any handler runs.
            ToLua.CheckArgsCount(L, 2);
            // The profiler sample opened above closes here, before the object fetch and the
            // handler call, so the handler's own time falls outside the sample.
            ToLuaProfile.AddProfileEndSample("l2c:OnBeginDrag");
            // Every method in this class passes the same number to CheckObject, so any change to
            // it must be made in all of them.
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            // The generic CheckObject requires a PointerEventData in slot 2 and raises a Lua error
            // for another type, before the handler is reached.
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            // The handler runs synchronously on the listener with the supplied data. Because of
            // virtual dispatch, it is the same method the EventSystem calls when a drag begins on
            // this object.
            self.OnBeginDrag(arg0);
            return 0;
        }
        catch(Exception e)
        {
            // toluaL_exception turns the .NET exception into a Lua error, so a failing handler
            // surfaces in the calling script instead of escaping the native callback.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int OnCancel(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:OnCancel");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:OnCancel");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            // Cancel is not a pointer event, so this slot is checked against BaseEventData rather
            // than PointerEventData, unlike the other On* wrappers.
            UnityEngine.EventSystems.BaseEventData arg0 = (UnityEngine.EventSystems.BaseEventData)ToLua.CheckObject<UnityEngine.EventSystems.BaseEventData>(L, 2);
            self.OnCancel(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int OnDrag(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:OnDrag");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:OnDrag");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            self.OnDrag(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int OnDrop(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:OnDrop");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:OnDrop");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            self.OnDrop(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int OnEndDrag(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:OnEndDrag");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:OnEndDrag");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            self.OnEndDrag(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// The Add*Listener wrappers take a Lua function in slot 2 and pass it on as a delegate. What
    /// the listener does with repeated or later-removed subscriptions is decided by its Add
    /// methods, not here.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddPointerUpListener(IntPtr L)
    {
        try
        {
            // This label string only names the profiler sample; the name Lua calls comes from the
            // RegFunction string in Register.
            ToLuaProfile.AddProfileBeginSample("l2c:AddPointerUpListener");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:AddPointerUpListener");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            // CheckDelegate wraps the Lua value in slot 2 as a PointerEventDelegate, so the
            // listener can invoke it from C# when a pointer-up reaches it. A value that cannot be
            // converted raises a Lua error.
            global::Nirvana.EventTriggerListener.PointerEventDelegate arg0 = (global::Nirvana.EventTriggerListener.PointerEventDelegate)ToLua.CheckDelegate<global::Nirvana.EventTriggerListener.PointerEventDelegate>(L, 2);
            self.AddPointerUpListener(arg0);
            // Returning zero gives Lua no handle for the subscription, so nothing here returns a
            // way to remove it.
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddPointerExitListener(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:AddPointerExitListener");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:AddPointerExitListener");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            global::Nirvana.EventTriggerListener.PointerEventDelegate arg0 = (global::Nirvana.EventTriggerListener.PointerEventDelegate)ToLua.CheckDelegate<global::Nirvana.EventTriggerListener.PointerEventDelegate>(L, 2);
            self.AddPointerExitListener(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddPointerEnterListener(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:AddPointerEnterListener");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:AddPointerEnterListener");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            global::Nirvana.EventTriggerListener.PointerEventDelegate arg0 = (global::Nirvana.EventTriggerListener.PointerEventDelegate)ToLua.CheckDelegate<global::Nirvana.EventTriggerListener.PointerEventDelegate>(L, 2);
            self.AddPointerEnterListener(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddPointerDownListener(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:AddPointerDownListener");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:AddPointerDownListener");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            global::Nirvana.EventTriggerListener.PointerEventDelegate arg0 = (global::Nirvana.EventTriggerListener.PointerEventDelegate)ToLua.CheckDelegate<global::Nirvana.EventTriggerListener.PointerEventDelegate>(L, 2);
            self.AddPointerDownListener(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddPointerClickListener(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:AddPointerClickListener");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:AddPointerClickListener");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            // Click listeners use the same PointerEventDelegate type as the up, down, enter and
            // exit listeners, so one Lua function can be registered for several of these events.
            global::Nirvana.EventTriggerListener.PointerEventDelegate arg0 = (global::Nirvana.EventTriggerListener.PointerEventDelegate)ToLua.CheckDelegate<global::Nirvana.EventTriggerListener.PointerEventDelegate>(L, 2);
            self.AddPointerClickListener(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddMoveListener(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:AddMoveListener");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:AddMoveListener");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            // Unlike the other Add wrappers, this one converts the Lua function to
            // AxisEventDelegate, the listener's delegate type for move events, so the conversion
            // checks against that type.
            global::Nirvana.EventTriggerListener.AxisEventDelegate arg0 = (global::Nirvana.EventTriggerListener.AxisEventDelegate)ToLua.CheckDelegate<global::Nirvana.EventTriggerListener.AxisEventDelegate>(L, 2);
            self.AddMoveListener(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddEndDragListener(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:AddEndDragListener");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:AddEndDragListener");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            global::Nirvana.EventTriggerListener.PointerEventDelegate arg0 = (global::Nirvana.EventTriggerListener.PointerEventDelegate)ToLua.CheckDelegate<global::Nirvana.EventTriggerListener.PointerEventDelegate>(L, 2);
            self.AddEndDragListener(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddDropListener(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:AddDropListener");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:AddDropListener");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            global::Nirvana.EventTriggerListener.PointerEventDelegate arg0 = (global::Nirvana.EventTriggerListener.PointerEventDelegate)ToLua.CheckDelegate<global::Nirvana.EventTriggerListener.PointerEventDelegate>(L, 2);
            self.AddDropListener(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddDragListener(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:AddDragListener");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:AddDragListener");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            global::Nirvana.EventTriggerListener.PointerEventDelegate arg0 = (global::Nirvana.EventTriggerListener.PointerEventDelegate)ToLua.CheckDelegate<global::Nirvana.EventTriggerListener.PointerEventDelegate>(L, 2);
            self.AddDragListener(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// The begin-drag, drag and end-drag listeners are registered through separate calls, so a
    /// script that follows a whole drag must subscribe through each of AddBeginDragListener,
    /// AddDragListener and AddEndDragListener.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddBeginDragListener(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:AddBeginDragListener");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:AddBeginDragListener");
            global::Nirvana.EventTriggerListener self = (global::Nirvana.EventTriggerListener)ToLua.CheckObject(L, 1, -1582464327);
            ToLua.IsNull(self);
            global::Nirvana.EventTriggerListener.PointerEventDelegate arg0 = (global::Nirvana.EventTriggerListener.PointerEventDelegate)ToLua.CheckDelegate<global::Nirvana.EventTriggerListener.PointerEventDelegate>(L, 2);
            self.AddBeginDragListener(arg0);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }
}
