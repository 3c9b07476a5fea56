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
        L.DoString(@"
            function run(a)
                local g = GridFindWay.New(4, 4, 0)
                g:LoadData(4, 2, '00000000', 0)
                g:SetBlock(1, 1)
                a.offset = { x = 1, y = 2, z = g.Width }
                return tostring(g:IsBlock(1, 1)) .. ' ' .. g.Height .. ' ' .. a.offset.z .. ' ' ..
                    UnityEngine.LogType.Warning .. ' ' .. UnityEngine.Space.Self
            end");

        Assert.Equal("true 2 4 30002 330001", L.GetFunction("run").Invoke<string>(attach));
        Assert.Equal(new Vector3(1, 2, 4), attach.offset);
        UnityEngine.Object.DestroyImmediate(attach.gameObject);
    }

    [Fact]
    public void LuaFunctionPassedAsDelegateIsCalledBackFromCSharp()
    {
        LuaState L = Bound();
        L.DoString(@"
            function listen(client)
                return WebGLSocketNetClient.ListenMessage(client, function(buf, len) got = buf .. ':' .. len end)
            end
            function received() return got end");

        var handle = L.GetFunction("listen").Invoke<BaseNetClient.ReceiveDelegate>(new BaseNetClient());
        handle(Encoding.ASCII.GetBytes("ping!"), 4);

        Assert.Equal("ping:4", L.GetFunction("received").Invoke<string>());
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
}
