/*
 * Registers the wrappers with a Lua state: UnityEngine.Object goes under a nested UnityEngine
 * module and the rest go globally. Each BeginModule must be closed by its EndModule in this
 * nesting order.
 */
using UnityEngine;
using LuaInterface;

public class ToLuaReRegister {

    public static void Register(LuaState luaState) {
        luaState.BeginModule(null);
        luaState.BeginModule("UnityEngine");
        UnityEngine_ObjectReWrap.Register(luaState);
        luaState.EndModule();

        ToLuaProfileReWrap.Register(luaState);
        Nirvana_UINameTableReWrap.Register(luaState);
        Nirvana_UINameTable_BindPairReWrap.Register(luaState);
        luaState.EndModule();
    }
}
