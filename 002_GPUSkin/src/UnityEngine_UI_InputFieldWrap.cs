/*
 * Exposes Unity's InputField to Lua. Register builds a Lua class whose functions and properties
 * map to the static callbacks below. Lua calls each callback with the field in stack slot 1 and
 * any argument in slot 2. Each callback reads its inputs from the Lua stack, calls the InputField
 * member, pushes any result back, and returns how many values it pushed. The callbacks share no
 * state, and every exception is caught and turned into a Lua error. Register must run on the Lua
 * state before scripts touch InputField.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds only static callbacks; nothing is instantiated and no field is shared between calls.
/// </summary>
public class UnityEngine_UI_InputFieldWrap
{
    public static void Register(LuaInterface.LuaState L)
    {
        // Naming Selectable as the base lets scripts reach members inherited from it, so only
        // members declared for this type are listed here; every RegFunction and RegVar must fall
        // between BeginClass and EndClass.
        L.BeginClass(typeof(UnityEngine.UI.InputField), typeof(UnityEngine.UI.Selectable));
        L.RegFunction("OnBeginDrag", OnBeginDrag);
        L.RegFunction("OnDrag", OnDrag);
        L.RegFunction("OnEndDrag", OnEndDrag);
        L.RegFunction("AddEndEditListener", AddEndEditListener);
        // text, onValueChanged and characterLimit get both a getter and a setter, so Lua reads and
        // assignments both reach the field.
        L.RegVar("text", get_text, set_text);
        L.RegVar("onValueChanged", get_onValueChanged, set_onValueChanged);
        L.RegVar("characterLimit", get_characterLimit, set_characterLimit);
        // A null setter makes preferredWidth, minHeight and preferredHeight read-only from Lua.
        L.RegVar("preferredWidth", get_preferredWidth, null);
        L.RegVar("minHeight", get_minHeight, null);
        L.RegVar("preferredHeight", get_preferredHeight, null);
        L.EndClass();
    }

    /// <summary>
    /// The attribute lets the native Lua runtime call this static method as a C function under
    /// ahead-of-time compilation; the int result is the number of values pushed, 0 here because
    /// OnBeginDrag returns nothing.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int OnBeginDrag(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:OnBeginDrag");
            // Exactly two arguments are expected: the field in slot 1, as given by a colon call
            // such as field:OnBeginDrag(data), and the pointer data in slot 2.
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:OnBeginDrag");
            UnityEngine.UI.InputField obj = (UnityEngine.UI.InputField)ToLua.CheckObject<UnityEngine.UI.InputField>(L, 1);
            ToLua.IsNull(obj);
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            obj.OnBeginDrag(arg0);
            return 0;
        }
        catch (Exception e)
        {
            // Turns the C# exception into a Lua error so it does not unwind through the native
            // caller.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Same shape as OnBeginDrag, forwarding each drag movement to the field.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int OnDrag(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:OnDrag");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:OnDrag");
            UnityEngine.UI.InputField obj = (UnityEngine.UI.InputField)ToLua.CheckObject<UnityEngine.UI.InputField>(L, 1);
            ToLua.IsNull(obj);
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            obj.OnDrag(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Same shape again, forwarding the end of a drag.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int OnEndDrag(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:OnEndDrag");
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:OnEndDrag");
            UnityEngine.UI.InputField obj = (UnityEngine.UI.InputField)ToLua.CheckObject<UnityEngine.UI.InputField>(L, 1);
            ToLua.IsNull(obj);
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            obj.OnEndDrag(arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int AddEndEditListener(IntPtr L)
    {
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:AddEndEditListener");
            // As with the drag callbacks, the argument count is checked before anything is read
            // from the stack.
            ToLua.CheckArgsCount(L, 2);
            ToLuaProfile.AddProfileEndSample("l2c:AddEndEditListener");
            UnityEngine.UI.InputField obj = (UnityEngine.UI.InputField)ToLua.CheckObject<UnityEngine.UI.InputField>(L, 1);
            ToLua.IsNull(obj);
            // Slot 2 is converted into a UnityAction<string>, so a Lua function taking one string
            // argument can be passed.
            UnityEngine.Events.UnityAction<string> arg0 = (UnityEngine.Events.UnityAction<string>)(object)ToLua.CheckDelegate<UnityEngine.Events.UnityAction<string>>(L, 2);
            // Registered under this class so scripts can write field:AddEndEditListener(fn), even
            // though the method lives in InputFieldExtensions rather than on InputField.
            InputFieldExtensions.AddEndEditListener(obj, arg0);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_text(IntPtr L)
    {
        // o is declared outside the try so the catch can pass whatever was read from slot 1 along
        // with the nil-index message.
        object o = null;
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.UI.InputField.text");
            // Getters read slot 1 without a type check; a non-InputField object fails at the cast
            // below, and the catch reports that exception.
            o = ToLua.ToObject(L, 1);
            ToLua.IsNull(o);
            UnityEngine.UI.InputField obj = (UnityEngine.UI.InputField)o;
            string ret = obj.text;
            // Pushes a Lua string copy of the text and returns 1 for that single value.
            LuaDLL.lua_pushstring(L, ret);
            ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.UI.InputField.text");
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index text on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_onValueChanged(IntPtr L)
    {
        object o = null;
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.UI.InputField.onValueChanged");
            o = ToLua.ToObject(L, 1);
            ToLua.IsNull(o);
            UnityEngine.UI.InputField obj = (UnityEngine.UI.InputField)o;
            UnityEngine.UI.InputField.OnChangeEvent ret = obj.onValueChanged;
            // Pushes the event object itself, not a copy, so listeners a script adds through this
            // value are attached to the field's own event.
            ToLua.PushObject(L, ret);
            ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.UI.InputField.onValueChanged");
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index onValueChanged on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_characterLimit(IntPtr L)
    {
        object o = null;
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.UI.InputField.characterLimit");
            o = ToLua.ToObject(L, 1);
            ToLua.IsNull(o);
            UnityEngine.UI.InputField obj = (UnityEngine.UI.InputField)o;
            int ret = obj.characterLimit;
            LuaDLL.lua_pushinteger(L, ret);
            ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.UI.InputField.characterLimit");
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index characterLimit on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_preferredWidth(IntPtr L)
    {
        object o = null;
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.UI.InputField.preferredWidth");
            o = ToLua.ToObject(L, 1);
            ToLua.IsNull(o);
            UnityEngine.UI.InputField obj = (UnityEngine.UI.InputField)o;
            float ret = obj.preferredWidth;
            // The float is widened to a Lua number, so a value like 120.5 arrives unchanged.
            LuaDLL.lua_pushnumber(L, ret);
            ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.UI.InputField.preferredWidth");
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index preferredWidth on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_minHeight(IntPtr L)
    {
        object o = null;
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.UI.InputField.minHeight");
            o = ToLua.ToObject(L, 1);
            ToLua.IsNull(o);
            UnityEngine.UI.InputField obj = (UnityEngine.UI.InputField)o;
            float ret = obj.minHeight;
            LuaDLL.lua_pushnumber(L, ret);
            ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.UI.InputField.minHeight");
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index minHeight on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_preferredHeight(IntPtr L)
    {
        object o = null;
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.UI.InputField.preferredHeight");
            o = ToLua.ToObject(L, 1);
            ToLua.IsNull(o);
            UnityEngine.UI.InputField obj = (UnityEngine.UI.InputField)o;
            float ret = obj.preferredHeight;
            LuaDLL.lua_pushnumber(L, ret);
            ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.UI.InputField.preferredHeight");
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index preferredHeight on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_text(IntPtr L)
    {
        object o = null;
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.UI.InputField text");
            o = ToLua.ToObject(L, 1);
            ToLua.IsNull(o);
            UnityEngine.UI.InputField obj = (UnityEngine.UI.InputField)o;
            string arg0 = ToLua.CheckString(L, 2);
            obj.text = arg0;
            ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.UI.InputField text");
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index text on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_onValueChanged(IntPtr L)
    {
        object o = null;
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.UI.InputField onValueChanged");
            o = ToLua.ToObject(L, 1);
            ToLua.IsNull(o);
            UnityEngine.UI.InputField obj = (UnityEngine.UI.InputField)o;
            // Replaces the whole event object: listeners added to the previous object stay with it
            // and no longer fire for this field.
            UnityEngine.UI.InputField.OnChangeEvent arg0 = (UnityEngine.UI.InputField.OnChangeEvent)ToLua.CheckObject<UnityEngine.UI.InputField.OnChangeEvent>(L, 2);
            obj.onValueChanged = arg0;
            ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.UI.InputField onValueChanged");
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index onValueChanged on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_characterLimit(IntPtr L)
    {
        object o = null;
        try
        {
            ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.UI.InputField characterLimit");
            o = ToLua.ToObject(L, 1);
            ToLua.IsNull(o);
            UnityEngine.UI.InputField obj = (UnityEngine.UI.InputField)o;
            // luaL_checknumber returns a double and the cast truncates toward zero, so 12.9 sets a
            // limit of 12 and -3.7 sets -3.
            int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
            obj.characterLimit = arg0;
            ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.UI.InputField characterLimit");
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index characterLimit on a nil value");
        }
    }
}
