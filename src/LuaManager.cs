/*
 * Owns the single Lua state that every caller shares. Awake builds it, registers AppInfo into the
 * globals, runs Main.lua and calls Main. Call then runs a named function and reports a missing one
 * on standard error.
 */
using System;
using UnityEngine;
using LuaInterface;

public class LuaManager : MonoBehaviour
{
    private static LuaState lua;

    void Awake()
    {
        lua = new LuaState();
        lua.BeginModule(null);
        AppInfoWrap.Register(lua);
        lua.EndModule();
        lua.DoFile(LuaConst.luaDir + "Main.lua");
        Call("Main");
    }

    public static void Call( string funcName, params object[] args )
    {
        if (!lua.Call(funcName, args))
        {
            Console.Error.WriteLine("Lua function not found: " + funcName);
        }
    }
}
