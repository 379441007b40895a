// Replacement for the part of tolua's ToLua and LuaByteBuffer that the scripts use, on a KeraLua state. An
// object pushed to Lua is a userdata holding its index in a list here, under its class's metatable.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;

namespace LuaInterface
{
    public static class ToLua
    {
        private static readonly List<object> objects = new List<object>();

        public static void PushObject(IntPtr L, object obj)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (obj == null)
            {
                lua.PushNil();
                return;
            }
            Marshal.WriteInt32(lua.NewUserData(sizeof(int)), objects.Count);
            objects.Add(obj);
            lua.GetMetaTable(obj.GetType().FullName);
            lua.SetMetaTable(-2);
        }

        public static string CheckString(IntPtr L, int stackPos)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (lua.Type(stackPos) != LuaType.String) throw LuaDLL.ArgError(lua, stackPos, "string");
            return lua.ToString(stackPos, false);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            Lua lua = Lua.FromIntPtr(L);
            IntPtr data = lua.ToUserData(1);
            lua.PushString(data == IntPtr.Zero ? lua.TypeName(1) : objects[Marshal.ReadInt32(data)].ToString());
            return 1;
        }
    }

    public class LuaByteBuffer
    {
        public byte[] buffer;

        public LuaByteBuffer(byte[] buffer)
        {
            this.buffer = buffer;
        }
    }
}
