/// <summary>
/// Exposes RawImage to Lua as a SetNativeSize call plus texture and material properties that
/// scripts can both read and assign, registered with MaskableGraphic as its base. Getters take the
/// image at stack index 1 and push one value. Setters take the image at index 1 and the new value
/// at index 2, and push nothing. Each callback profiles its work and hands exceptions to
/// toluaL_exception along with the member name.
/// </summary>
public class UnityEngine_UI_RawImageWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.RawImage), typeof(UnityEngine.UI.MaskableGraphic), null);
		L.RegFunction("SetNativeSize", new LuaInterface.LuaCSFunction(SetNativeSize));
		// Each property pairs a getter with a setter, so scripts can both read and assign it.
		L.RegVar("texture", new LuaInterface.LuaCSFunction(get_texture), new LuaInterface.LuaCSFunction(set_texture));
		L.RegVar("material", new LuaInterface.LuaCSFunction(get_material), new LuaInterface.LuaCSFunction(set_material));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetNativeSize(System.IntPtr L)
	{
		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:SetNativeSize");
			// Exactly one argument is expected, which is the image itself.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// The profile sample ends here, before the image is read and SetNativeSize runs.
			ToLuaProfile.AddProfileEndSample("l2c:SetNativeSize");
			UnityEngine.UI.RawImage obj = (UnityEngine.UI.RawImage)LuaInterface.ToLua.CheckObject<UnityEngine.UI.RawImage>(L, 1);
			LuaInterface.ToLua.IsNull(obj);
			obj.SetNativeSize();
			// SetNativeSize changes the image's size in place, so nothing is returned to the
			// script.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_texture(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.UI.RawImage.texture");
			// Unlike SetNativeSize, the receiver is read without a type check, so a value that is
			// not a RawImage fails at the cast and is caught below.
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.UI.RawImage self = (UnityEngine.UI.RawImage)o;
			UnityEngine.Texture ret = self.texture;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.UI.RawImage.texture");
			return 1;
		}
		catch (System.Exception e)
		{
			// The message names texture, and o is null if the stack read itself failed.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index texture on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_material(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:get UnityEngine.UI.RawImage.material");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.UI.RawImage self = (UnityEngine.UI.RawImage)o;
			UnityEngine.Material ret = self.material;
			LuaInterface.ToLua.Push(L, ret);
			ToLuaProfile.AddProfileEndSample("l2c:get UnityEngine.UI.RawImage.material");
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index material on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_texture(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.UI.RawImage texture");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.UI.RawImage self = (UnityEngine.UI.RawImage)o;
			// CheckObject<Texture> validates that argument 2 is a Texture before it is assigned.
			UnityEngine.Texture arg0 = (UnityEngine.Texture)LuaInterface.ToLua.CheckObject<UnityEngine.Texture>(L, 2);
			self.texture = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.UI.RawImage texture");
			// Setters return 0 because an assignment yields no value to Lua.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index texture on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_material(System.IntPtr L)
	{
		object o = null;

		try
		{
			ToLuaProfile.AddProfileBeginSample("l2c:set UnityEngine.UI.RawImage material");
			o = LuaInterface.ToLua.ToObject(L, 1);
			LuaInterface.ToLua.IsNull(o);
			UnityEngine.UI.RawImage self = (UnityEngine.UI.RawImage)o;
			// Follows the same pattern as set_texture, with argument 2 checked as a Material.
			UnityEngine.Material arg0 = (UnityEngine.Material)LuaInterface.ToLua.CheckObject<UnityEngine.Material>(L, 2);
			self.material = arg0;
			ToLuaProfile.AddProfileEndSample("l2c:set UnityEngine.UI.RawImage material");
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index material on a nil value");
		}
	}
}
