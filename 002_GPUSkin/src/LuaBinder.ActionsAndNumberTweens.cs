/*
 * Turns a Lua function, and optionally a Lua table, into a .NET delegate of one fixed type that
 * Unity, DOTween or game code can later invoke. Every method follows the same path. It counts the
 * arguments on the Lua stack and reads argument 1 as a function. It reads argument 2 as a table
 * only when the count is not exactly one. It then builds the delegate through DelegateTraits for
 * its own delegate type and pushes it back as the single result. The methods share no state and
 * touch only the Lua state passed in, and each catches any exception and hands it to
 * toluaL_exception.
 */
using System;
using LuaInterface;


public static partial class LuaBinder
{
    /// <summary>
    /// The attribute matches this static method to the LuaCSFunction signature so the native Lua
    /// side can call it directly; like every method here it receives only the Lua state pointer and
    /// returns how many values it left on the stack.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_UnityEngine_GameObject_int(IntPtr L)
    {
        // The try block covers argument reading, delegate creation and the push, so a failure at
        // any of those steps lands in the catch below instead of unwinding through the native Lua
        // caller.
        try
        {
            // lua_gettop gives the number of values on the stack, which on entry is the number of
            // arguments the script passed.
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            // The function is read before the count is tested, so even a call with no arguments
            // checks index 1 first; anything thrown there goes to the catch block.
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                // Only a count of exactly one builds a function-only delegate; every other count
                // takes the else branch. Example: count 2 reads the table at index 2, count 3 also
                // reads it and leaves the third argument unused, and count 0 still reaches the
                // table check.
                if (count == 1)
                {
                    // The resulting Action takes a GameObject and then an int, in that order,
                    // which makes it a different delegate type from the int-then-GameObject binder
                    // further down.
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.GameObject, int>>.Create(arg0);
				    // Push leaves the delegate on top of the stack, where the script receives it
				    // as the call's return value.
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // Index 2 is checked as a table, and the table goes to Create together with
				    // the function so the delegate is built from both.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.GameObject, int>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            // Returning 1 tells Lua that exactly one value, the delegate pushed by whichever
            // branch ran, is the result.
            return 1;
        }
        catch(System.Exception e)
        {
			// The caught exception and the Lua state go to toluaL_exception, and its return value
			// stands in for the result count.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Same flow as the binder above; the delegate produced here is an Action that receives a
	/// single Texture and passes it to the Lua function.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_UnityEngine_Texture(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                // Example: a script passing just a function has count 1 and gets a delegate built
                // from the function alone, while a script passing a function and a table has count
                // 2 and takes the table branch.
                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.Texture>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.Texture>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Builds a Predicate over strings. Each call hands one string to the Lua function and needs a
	/// bool back, which is the shape that List&lt;string&gt; and Array search methods such as Find
	/// and Exists accept.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Predicate_string(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<System.Predicate<string>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // Reaching this line with count 2 or more means the second argument must be a
				    // table; a number or string here raises an exception that the catch below
				    // handles.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Predicate<string>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Builds a Comparison over two strings, the shape List&lt;string&gt;.Sort accepts. The int it
	/// returns is read as negative when the first string sorts before the second, zero when they
	/// are equal and positive when it sorts after.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Comparison_string(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<System.Comparison<string>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // The optional table travels with the function into Create, exactly as in the
				    // function-only branch but with the second argument added.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Comparison<string>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// The Action produced here receives a ReflectionProbe and a
	/// ReflectionProbe.ReflectionProbeEvent value, in that order.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_UnityEngine_ReflectionProbe_UnityEngine_ReflectionProbe_ReflectionProbeEvent(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    // The nested enum type ReflectionProbe.ReflectionProbeEvent is part of the
                    // generic argument, so only a delegate with exactly this two-parameter shape
                    // is created.
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.ReflectionProbe, UnityEngine.ReflectionProbe.ReflectionProbeEvent>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.ReflectionProbe, UnityEngine.ReflectionProbe.ReflectionProbeEvent>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces an Action that receives one Cubemap, following the same count test and table rule
	/// as every binder in this class.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_UnityEngine_Cubemap(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.Cubemap>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // With a table present the count is at least 2, and any arguments beyond index
				    // 2 are ignored.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.Cubemap>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces an Action over string[], so the Lua function receives the whole array as one
	/// argument rather than one string per call.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_strings(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    // The array type itself is the generic argument here, so this binder does not
                    // produce an Action taking separate string parameters.
                    gen_ret = LuaInterface.DelegateTraits<System.Action<string[]>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<string[]>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces an Action receiving a bool and a NativeArray&lt;byte&gt;.ReadOnly. The ReadOnly
	/// view lets the callback read the bytes but gives it no way to write them.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_bool_Unity_Collections_NativeArray_byte_ReadOnly(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<System.Action<bool, Unity.Collections.NativeArray<byte>.ReadOnly>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // The table check here is the same as in the other binders; only the delegate
				    // type passed to DelegateTraits changes.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<bool, Unity.Collections.NativeArray<byte>.ReadOnly>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces an Action receiving a bool followed by an
	/// SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_bool_SrpEngine_WebGL_WebGLSharedBuffers_SharedBuffer(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    // The delegate type is fixed at this call, so the script cannot choose a
                    // different callback shape through this binder.
                    gen_ret = LuaInterface.DelegateTraits<System.Action<bool, SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<bool, SrpEngine.WebGL.WebGLSharedBuffers.SharedBuffer>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces an Action receiving a UnityEngine.AssetBundle and then an
	/// SrpEngine.WebGL.WebGLLoadUtility.LoadResult, in that order.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_UnityEngine_AssetBundle_SrpEngine_WebGL_WebGLLoadUtility_LoadResult(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.AssetBundle, SrpEngine.WebGL.WebGLLoadUtility.LoadResult>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // Once the count is not 1 the table read always happens, so a script that
				    // passes an extra non-table argument gets an exception instead of a
				    // function-only delegate.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.AssetBundle, SrpEngine.WebGL.WebGLLoadUtility.LoadResult>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces an Action receiving a string and then a bool; each invocation forwards both values
	/// to the Lua function.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_string_bool(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<System.Action<string, bool>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<string, bool>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces an Action over a single double, the widest of the numeric shapes these binders
	/// expose as a plain Action.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_double(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<System.Action<double>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // An explicit nil at index 2 also makes the count 2, so it goes through the
				    // table check rather than the function-only branch.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<double>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces an Action receiving an int and then a UnityEngine.Object. The base Object type lets
	/// any Unity object, such as a loaded asset, be delivered through the same delegate.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_int_UnityEngine_Object(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<System.Action<int, UnityEngine.Object>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<int, UnityEngine.Object>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces an Action receiving an int and then a GameObject, the reverse order of the first
	/// binder in this class, so the two delegates are not interchangeable.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_int_UnityEngine_GameObject(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<System.Action<int, UnityEngine.GameObject>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // Both branches end with the same Push, so the stack ends with one delegate
				    // regardless of which branch ran.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<int, UnityEngine.GameObject>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces a Func&lt;bool&gt; that takes no arguments. Each invocation calls the Lua function
	/// and uses what it returns as the bool result, the shape of a polled condition.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Func_bool(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<System.Func<bool>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // The table-bound delegate keeps the same no-argument signature; the table is
				    // only an extra input to Create.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Func<bool>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces an Action receiving a PhysicsScene and a NativeArray of ModifiableContactPair, in
	/// that order.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_UnityEngine_PhysicsScene_Unity_Collections_NativeArray_UnityEngine_ModifiableContactPair(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    // The NativeArray of contact pairs is passed to the Lua function as a single
                    // argument rather than as one call per pair.
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.PhysicsScene, Unity.Collections.NativeArray<UnityEngine.ModifiableContactPair>>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.PhysicsScene, Unity.Collections.NativeArray<UnityEngine.ModifiableContactPair>>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces an Action over a single AsyncOperation, the same shape as the
	/// AsyncOperation.completed event, so the Lua function can be told when a load or similar
	/// operation has finished.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int System_Action_UnityEngine_AsyncOperation(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.AsyncOperation>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // The table read happens only after the function at index 1 has already been
				    // checked, so a missing function is reported before any problem with the
				    // table.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<System.Action<UnityEngine.AsyncOperation>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOTween's parameterless TweenCallback, the type that DOTween lifecycle hooks such
	/// as OnComplete and OnUpdate accept.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_TweenCallback(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    // DelegateTraits is specialised on the DOTween delegate type itself, so the
                    // result can be passed straight to DOTween without conversion.
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.TweenCallback>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.TweenCallback>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOTween's EaseFunction, letting the Lua function act as a custom ease curve whose
	/// returned float DOTween applies to the tween's progress.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_EaseFunction(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.EaseFunction>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // The ease delegate is called by DOTween as the tween advances, so it can run
				    // on every tween update rather than only once.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.EaseFunction>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces the generic TweenCallback&lt;int&gt;, which passes one int to the Lua function, for
	/// example the waypoint index reported by DOTween's OnWaypointChange hook.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_TweenCallback_int(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.TweenCallback<int>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.TweenCallback<int>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOSetter&lt;float&gt;, which DOTween calls with each new interpolated value. It
	/// pairs with the DOGetter&lt;float&gt; below in calls such as DOTween.To(getter, setter,
	/// endValue, duration).
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_Core_DOSetter_float(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    // A DOSetter returns nothing, so any value the Lua function returns is not
                    // part of the delegate's result.
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<float>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<float>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOGetter&lt;float&gt;, which DOTween calls to read the current value before
	/// tweening it. The Lua function therefore has to return the starting value of the float being
	/// animated.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_Core_DOGetter_float(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<float>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // The table branch creates the same getter type, so a getter built here can be
				    // paired with a setter built with or without a table.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<float>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOGetter&lt;double&gt; for tweening double values; it pairs only with the
	/// DOSetter&lt;double&gt; binder, because DOTween.To requires the getter and setter to share
	/// one type.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_Core_DOGetter_double(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<double>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<double>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOSetter&lt;double&gt;, which receives each interpolated double during the tween.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_Core_DOSetter_double(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    // Example: tweening from 0 to 10 over one second, DOTween calls this setter on
                    // every update with the interpolated value, such as about 5 at the halfway
                    // point under a linear ease.
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<double>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<double>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOGetter&lt;int&gt;, which returns the current integer value the tween should start
	/// from.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_Core_DOGetter_int(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<int>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // As in every binder here, the else branch also runs for counts above 2, and
				    // the extra arguments are left on the stack unread.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<int>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOSetter&lt;int&gt;, which receives each interpolated value already narrowed to an
	/// int by DOTween.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_Core_DOSetter_int(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<int>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // A table given here goes into Create along with the function, matching how
				    // the int getter above handles one.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<int>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOGetter&lt;uint&gt;, which returns the current unsigned value for the tween to
	/// start from.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_Core_DOGetter_uint(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<uint>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<uint>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOSetter&lt;uint&gt;, which receives each interpolated unsigned value and pairs
	/// with the getter above.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_Core_DOSetter_uint(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    // Only the generic argument separates this binder from the int and long
                    // setters; the stack handling is identical.
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<uint>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<uint>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOGetter&lt;long&gt;, which returns the current 64-bit value the tween should start
	/// from.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_Core_DOGetter_long(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<long>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<long>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOSetter&lt;long&gt;, which receives each interpolated 64-bit value and pairs with
	/// DOGetter&lt;long&gt;.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_Core_DOSetter_long(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<long>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    // A count of exactly 1 skips this line, so a single function argument never
				    // triggers the table check.
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<long>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOGetter&lt;ulong&gt;, which returns the current unsigned 64-bit value for the
	/// tween to start from.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_Core_DOGetter_ulong(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<ulong>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<ulong>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            return 1;
        }
        catch(System.Exception e)
        {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

	/// <summary>
	/// Produces DOSetter&lt;ulong&gt;, the last binder in the class, which receives each
	/// interpolated unsigned 64-bit value and pairs with DOGetter&lt;ulong&gt;.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int DG_Tweening_Core_DOSetter_ulong(IntPtr L)
    {
        try
        {
            int count = LuaDLL.lua_gettop(L);
            System.Delegate gen_ret;
            var arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

                if (count == 1)
                {
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<ulong>>.Create(arg0);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }
                else
                {
				    var arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
                    gen_ret = LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<ulong>>.Create(arg0, arg1);
				    LuaInterface.ToLua.Push(L, gen_ret);
                }

            // As in every binder, one value is reported: the setter delegate left on the stack by
            // whichever branch ran.
            return 1;
        }
        catch(System.Exception e)
        {
			// Errors from reading either argument or from Create all end here, so no exception
			// from this binder reaches the native caller unhandled.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
}
