/*
 * Runs Lua code in a LuaState set up the way the game sets it up, and checks that the wraps let
 * scripts reach C# constructors, methods, properties, enums, delegates and argument errors. Every
 * fact gets a fresh state from Bound, which starts the state and runs DelegateFactory.Init before
 * LuaBinder.Bind. Each fact loads Lua functions with DoString, calls them from C# through
 * GetFunction with Invoke or Call, and compares the returned strings and objects, or the C# state
 * they changed, with expected values.
 */
using System.Text;
using LuaInterface;
using SrpEngine.WebGL;
using UnityEngine;
using Xunit;

public class LuaBindingTests : PlayerTest
{
    // A state as the game binds it: delegate makers first, then every wrap.
    static LuaState Bound()
    {
        // Each call builds a new state, so globals such as got or safeArea set by one fact's
        // scripts are not visible to another fact.
        var L = new LuaState();
        L.Start();
        DelegateFactory.Init();
        LuaBinder.Bind(L);
        return L;
    }

    [Fact]
    public void LuaCreatesObjectsCallsMethodsUsesPropertiesAndReadsEnums()
    {
        LuaState L = Bound();
        var attach = new GameObject("attach").AddComponent<AttachTransform>();
        // The script uses New(4, 4, 0) followed by LoadData(4, 2, ...). The expected "2 4" shows
        // that Height comes from the loaded data while Width keeps 4, and a Lua table {x, y, z}
        // assigned to offset becomes a Vector3.
        L.DoString(@"
            function run(a)
                local g = GridFindWay.New(4, 4, 0)
                g:LoadData(4, 2, '00000000', 0)
                g:SetBlock(1, 1)
                a.offset = { x = 1, y = 2, z = g.Width }
                return tostring(g:IsBlock(1, 1)) .. ' ' .. g.Height .. ' ' .. a.offset.z .. ' ' ..
                    UnityEngine.LogType.Warning .. ' ' .. UnityEngine.Space.Self
            end");

        // Lua concatenates the two enum entries as numbers, so the last two fields of the expected
        // string are numeric.
        Assert.Equal("true 2 4 30002 330001", L.GetFunction("run").Invoke<string>(attach));
        Assert.Equal(new Vector3(1, 2, 4), attach.offset);
        UnityEngine.Object.DestroyImmediate(attach.gameObject);
    }

    [Fact]
    public void EnumValuesReadByNameInLua()
    {
        LuaState L = Bound();
        // Enum entries of both a game type and a Unity type are reached by name under their
        // namespaces and concatenate as numbers.
        L.DoString("function names() return LoadResult.Succ .. ' ' .. UnityEngine.LightType.Spot end");

        Assert.Equal("20000 300000", L.GetFunction("names").Invoke<string>());
    }

    [Fact]
    public void GestureTypeReadInLuaCanBeSetBack()
    {
        LuaState L = Bound();
        // The gesture type enum read from one Gesture is written into another, and the value has
        // to survive the round trip.
        L.DoString("function copy(a, b) b.type = a.type end");
        var from = new HedgehogTeam.EasyTouch.Gesture { type = HedgehogTeam.EasyTouch.EasyTouch.EvtType.On_Swipe };
        var to = new HedgehogTeam.EasyTouch.Gesture();

        L.GetFunction("copy").Call(from, to);

        Assert.Equal(HedgehogTeam.EasyTouch.EasyTouch.EvtType.On_Swipe, to.type);
    }

    [Fact]
    public void LuaFunctionPassedAsDelegateIsCalledBackFromCSharp()
    {
        LuaState L = Bound();
        // The Lua function passed to ListenMessage becomes a C# delegate. listen returns whatever
        // ListenMessage returns, and the test invokes that as a ReceiveDelegate.
        L.DoString(@"
            function listen(client)
                return WebGLSocketNetClient.ListenMessage(client, function(buf, len) got = buf .. ':' .. len end)
            end
            function received() return got end
            function unlisten(client, handle, onDisconnect)
                WebGLSocketNetClient.UnlistenMessage(client, handle)
                WebGLSocketNetClient.UnlistenDisconnect(client, WebGLSocketNetClient.ListenDisconnect(client, onDisconnect))
            end");

        var client = new BaseNetClient();
        var handle = L.GetFunction("listen").Invoke<BaseNetClient.ReceiveDelegate>(client);
        // The buffer holds "ping!" but the length passed is 4. The Lua side therefore sees "ping",
        // and the global got becomes "ping:4".
        handle(Encoding.ASCII.GetBytes("ping!"), 4);

        Assert.Equal("ping:4", L.GetFunction("received").Invoke<string>());

        // Lua takes both handlers off again.
        L.GetFunction("unlisten").Call(client, handle, (BaseNetClient.DisconnectDelegate)(() => { }));
        // The private event fields are read by reflection; null means no handler is left on either
        // event.
        foreach (var name in new[] { "ReceiveEvent", "DisconnectEvent" })
            Assert.Null(typeof(BaseNetClient).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(client));
    }

    [Fact]
    public void WrongArgumentsFromLuaRaiseTheWrapsLuaError()
    {
        LuaState L = Bound();
        L.DoString(@"
            local ok, err = pcall(GridFindWay.New, 4)
            function failure() return tostring(ok) .. ' ' .. err end");

        Assert.Equal("false invalid arguments to ctor method: GridFindWay.New", L.GetFunction("failure").Invoke<string>());
    }

    [Fact]
    public void LuaReachesAnimatorUtilityAndWebGLDeviceThroughTheirWraps()
    {
        LuaState L = Bound();
        var animator = new GameObject("actor").AddComponent<Animator>();
        // Both static settings are saved here and put back at the end, because the Lua code
        // changes them.
        var platSetting = WebGLChannelAgent.platSetting;
        string platform = WebGLDevice.platform;
        WebGLChannelAgent.platSetting = ScriptableObject.CreateInstance<WebGLPlatSetting>();
        WebGLChannelAgent.platSetting.platType = WebGLPlatType.WebGL_Web;
        // GetScreenSafeArea returns the rect plus a width and a height as separate results.
        // safeArea is assigned as a global so that area() can read it later.
        L.DoString(@"
            function run(animator)
                local U = AnimatorUtility
                U.SetFloat(animator, 'speed', 2.5)
                U.SetBool(animator, 'run', true)
                U.SetLayerWeight(animator, 'Idle', 0.5)
                WebGLDevice.platform = 'androidWeb'
                local w, h
                safeArea, w, h = WebGLDevice.GetScreenSafeArea(nil, nil, nil)
                local battery
                WebGLDevice.GetSystemBatteryAsync(function(level) battery = level end)
                return U.GetFloat(animator, 'speed') .. ' ' .. tostring(U.GetBool(animator, 'run')) .. ' ' ..
                    tostring(WebGLDevice.IsMobileWeb()) .. ' ' .. w .. 'x' .. h .. ' ' .. battery
            end
            function area() return safeArea.x .. ' ' .. safeArea.y .. ' ' .. safeArea.width .. ' ' .. safeArea.height end");

        // The expected battery level 0 means the callback has already run by the time run returns.
        // If it had not, battery would still be nil and the concatenation would fail.
        Assert.Equal($"2.5 true true {Screen.width}x{Screen.height} 0", L.GetFunction("run").Invoke<string>(animator));
        // The safe area loses 80 pixels on each side: x = 80 and width = Screen.width - 160, while
        // the height is the full screen.
        Assert.Equal($"80 0 {Screen.width - 160} {Screen.height}", L.GetFunction("area").Invoke<string>());
        Assert.Equal(2.5f, animator.GetFloat("speed"));
        WebGLChannelAgent.platSetting = platSetting;
        WebGLDevice.platform = platform;
    }

    [Fact]
    public void GroundClickListenerInLuaReadsTheHit()
    {
        LuaState L = Bound();
        // A camera at z = -10 faces a default unit BoxCollider at the origin, whose near face lies
        // at z = -0.5.
        var camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        camera.transform.position = new Vector3(0f, 0f, -10f);
        new GameObject("ClickManager").AddComponent<ClickManager>();
        var ground = new GameObject("Ground") { layer = GameLayers.Walkable }.AddComponent<BoxCollider>();
        // The listener is added through ClickManager.Instance, which is the component created just
        // above.
        L.DoString(@"
            ClickManager.Instance:ListenClickGround(function(hit)
                got = hit.point.z .. ' ' .. hit.normal.z .. ' ' .. hit.distance
                collider, transform = hit.collider, hit.transform
            end)
            function result() return got end
            function hitObjects() return collider, transform end");

        Shared.Click();

        // The ray hits the near face at z = -0.5 with a normal of -1 facing the camera, at a
        // distance of 10 - 0.5 = 9.5.
        Assert.Equal("-0.5 -1 9.5", L.GetFunction("result").Invoke<string>());
        // Invoke<Collider> takes the first of hitObjects' two results, which is the hit collider
        // and the same object as ground.
        Assert.Same(ground, L.GetFunction("hitObjects").Invoke<Collider>());
    }
}
