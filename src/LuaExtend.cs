using UnityEngine;

namespace LuaInterface
{
    public static class LuaExtend
    {
        // Calls funcName of the Lua table named after the behaviour's GameObject.
        public static void CallLua( MonoBehaviour behaviour, string funcName, params object[] args )
        {
            LuaManager.Call(behaviour.gameObject.name + "." + funcName, args);
        }
    }
}
