// Replacement for the part of tolua's LuaDLL that AppInfoWrap calls, on a KeraLua state. A Lua error raised
// from C# by longjmp crashes the process once it crosses C# frames, so the check functions throw a C#
// exception instead, which the callbacks' try/catch hands to toluaL_exception; luaL_throw and toluaL_exception
// push the message and return ErrorResult, and the Lua wrapper around each registered function raises it.
using System;
using KeraLua;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    public static class LuaDLL
    {
        public const int ErrorResult = -1;

        public static int lua_gettop(IntPtr L)
        {
            return Lua.FromIntPtr(L).GetTop();
        }

        public static void lua_pushstring(IntPtr L, string str)
        {
            Lua.FromIntPtr(L).PushString(str);
        }

        public static void lua_pushinteger(IntPtr L, long n)
        {
            Lua.FromIntPtr(L).PushInteger(n);
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            Lua.FromIntPtr(L).PushBoolean(value);
        }

        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (!lua.IsNumber(stackPos)) throw ArgError(lua, stackPos, "number");
            return lua.ToNumber(stackPos);
        }

        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (lua.Type(stackPos) != LuaType.Boolean) throw ArgError(lua, stackPos, "boolean");
            return lua.ToBoolean(stackPos);
        }

        public static int luaL_throw(IntPtr L, string message)
        {
            Lua.FromIntPtr(L).PushString(message);
            return ErrorResult;
        }

        public static int toluaL_exception(IntPtr L, Exception e, string msg)
        {
            return luaL_throw(L, msg ?? e.Message);
        }

        internal static Exception ArgError(Lua lua, int stackPos, string expected)
        {
            return new ArgumentException(string.Format("bad argument #{0} ({1} expected, got {2})", stackPos, expected, lua.TypeName(stackPos)));
        }
    }
}
