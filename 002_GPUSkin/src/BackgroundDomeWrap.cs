/*
 * Binds BackgroundDome's atmosphere, material and drawing methods and its texture property for
 * Lua. Method callbacks take the dome from stack slot 1 with a type check, convert the remaining
 * slots and call the method. They return how many values they pushed: 0, or 1 for GetMaterial's
 * material and Draw's boolean. ChangeSceneAtmosphere is the one overloaded entry point and picks
 * its C# overload from the stack size rather than from a fixed argument count. The texture getter
 * and setter follow the property pattern and hand a nil-index message to the exception path.
 */
using System;
using LuaInterface;

public class BackgroundDomeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(BackgroundDome), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("ChangeSceneAtmosphere", ChangeSceneAtmosphere);
		L.RegFunction("RecoverSceneAtmosphere", RecoverSceneAtmosphere);
		L.RegFunction("GetMaterial", GetMaterial);
		L.RegFunction("Draw", Draw);
		L.RegVar("texture", get_texture, set_texture);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChangeSceneAtmosphere(IntPtr L)
	{
		try
		{
			// lua_gettop is the total argument count including the dome. So
			// dome:ChangeSceneAtmosphere(c, 1, 0.5) gives 4 and selects the three-argument
			// overload, while adding a boolean gives 5.
			int count = LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				BackgroundDome obj = (BackgroundDome)ToLua.CheckObject<BackgroundDome>(L, 1);
				ToLua.IsNull(obj);
				UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				obj.ChangeSceneAtmosphere(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5)
			{
				BackgroundDome obj = (BackgroundDome)ToLua.CheckObject<BackgroundDome>(L, 1);
				ToLua.IsNull(obj);
				UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 4);
				// The fifth slot must hold a Lua boolean for the four-argument overload.
				bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
				obj.ChangeSceneAtmosphere(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				// Any other count, such as a call with only a color, ends here with a Lua error
				// that names the method.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: BackgroundDome.ChangeSceneAtmosphere");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RecoverSceneAtmosphere(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:RecoverSceneAtmosphere");
			ToLua.CheckArgsCount(L, 1);
			// The profiler sample closes before the call below, so it spans only the
			// argument-count check.
			ToLuaProfile.AddProfileEndSample("l2c:RecoverSceneAtmosphere");
			BackgroundDome obj = (BackgroundDome)ToLua.CheckObject<BackgroundDome>(L, 1);
			ToLua.IsNull(obj);
			obj.RecoverSceneAtmosphere();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetMaterial(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:GetMaterial");
			ToLua.CheckArgsCount(L, 1);
			ToLuaProfile.AddProfileEndSample("l2c:GetMaterial");
			BackgroundDome obj = (BackgroundDome)ToLua.CheckObject<BackgroundDome>(L, 1);
			ToLua.IsNull(obj);
			UnityEngine.Material o = obj.GetMaterial();
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Draw(IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:Draw");
			ToLua.CheckArgsCount(L, 2);
			ToLuaProfile.AddProfileEndSample("l2c:Draw");
			BackgroundDome obj = (BackgroundDome)ToLua.CheckObject<BackgroundDome>(L, 1);
			ToLua.IsNull(obj);
			SrpEngine.PipelineContext arg0 = (SrpEngine.PipelineContext)ToLua.CheckObject<SrpEngine.PipelineContext>(L, 2);
			bool o = obj.Draw(arg0);
			// Draw's result is pushed as a Lua boolean, which is why this callback returns 1.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_texture(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get BackgroundDome.texture");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			UnityEngine.Texture2D ret = ((BackgroundDome)o).texture;
			ToLua.PushSealed(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get BackgroundDome.texture");
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index texture on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_texture(IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set BackgroundDome texture");
			o = ToLua.ToObject(L, 1);
			ToLua.IsNull(o);
			BackgroundDome self = (BackgroundDome)o;
			// The new texture must be a Texture2D at slot 2. The check runs before the assignment,
			// so a value of the wrong type leaves the old texture in place.
			UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)ToLua.CheckObject(L, 2, typeof(UnityEngine.Texture2D));
			self.texture = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set BackgroundDome texture");
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, @"attempt to index texture on a nil value");
		}
	}
}
