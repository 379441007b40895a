// Replacement for tolua's LuaState, which can't be had here: the real work is done by a Lua 5.4 VM from
// KeraLua. It holds what AppInfoWrap registers with (module, class, functions, variables) and what LuaManager
// needs to run a file and call a function. No Lua error is raised from C#: a registered function that fails
// returns its message, and the Lua wrapper made around it here raises the error (see LuaDLL).
using System;
using System.Collections.Generic;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaState
    {
        // Run once on a new state: print goes through Console.Out; wrap and class serve registration. A
        // wrapped function answers true and its results, or false and the message that wrap raises.
        private const string Prelude = @"
local write = ...
function print(...)
    local t = table.pack(...)
    for i = 1, t.n do t[i] = tostring(t[i]) end
    write(table.concat(t, '\t', 1, t.n))
end
local function check(ok, ...)
    if ok then return ... end
    error((...), 2)
end
local function wrap(raw)
    return function(...) return check(raw(...)) end
end
local function class(cls, meta, getters, setters)
    meta.__index = function(t, k)
        local get = getters[k]
        if get then return get(t) end
        return rawget(cls, k)
    end
    meta.__newindex = function(t, k, v)
        local set = setters[k]
        if set then return set(t, v) end
        error('field or property ' .. tostring(k) .. ' does not exist', 2)
    end
    return setmetatable(cls, meta)
end
return wrap, class";

        private readonly Lua L = new Lua();
        // Delegates handed to Lua are kept here, so that they live as long as the state.
        private readonly List<LuaFunction> functions = new List<LuaFunction>();
        private readonly int wrapRef;
        private readonly int classRef;
        private string className;

        public LuaState()
        {
            L.Encoding = Encoding.UTF8;
            L.LoadString(Prelude, "prelude");
            PushFunction(state =>
            {
                Console.WriteLine(Lua.FromIntPtr(state).ToString(1, false));
                return 0;
            });
            L.PCall(1, 2, 0);
            classRef = L.Ref(LuaRegistry.Index);
            wrapRef = L.Ref(LuaRegistry.Index);
        }

        // Only the global module, which AppInfoWrap registers into (tolua's BeginModule(null)).
        public void BeginModule(string name)
        {
            L.PushGlobalTable();
        }

        public void EndModule()
        {
            L.Pop(1);
        }

        // Leaves on the stack, above the open module: the class table, its metatable (also that of its
        // instances, see ToLua.PushObject), its getters and its setters. The base type, object, adds nothing.
        public void BeginClass(Type t, Type baseType, string name)
        {
            className = name ?? t.Name;
            L.NewTable();
            L.NewMetaTable(t.FullName);
            L.NewTable();
            L.NewTable();
        }

        public void EndClass()
        {
            L.RawGetInteger(LuaRegistry.Index, classRef);
            L.Insert(-5);
            L.PCall(4, 1, 0);
            L.SetField(-2, className);
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            PushWrapped(func);
            L.SetField(name.StartsWith("__") ? -4 : -5, name);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            PushWrapped(get);
            L.SetField(-3, name);
            PushWrapped(set);
            L.SetField(-2, name);
        }

        public void DoFile(string fileName)
        {
            if (L.LoadFile(fileName) != LuaStatus.OK || L.PCall(0, 0, 0) != LuaStatus.OK)
            {
                throw new Exception(PopError());
            }
        }

        // Calls the function that funcName names, a global or a path through tables ("soap.OnTriggerEnter"),
        // with args; false when there is no such function. Nothing is looked up through a metamethod.
        public bool Call(string funcName, params object[] args)
        {
            L.PushGlobalTable();
            foreach (string key in funcName.Split('.'))
            {
                if (L.Type(-1) == LuaType.Table)
                {
                    L.PushString(key);
                    L.RawGet(-2);
                }
                else
                {
                    L.PushNil();
                }
                L.Remove(-2);
            }
            if (L.Type(-1) != LuaType.Function)
            {
                L.Pop(1);
                return false;
            }
            foreach (object arg in args)
            {
                if (arg is string) L.PushString((string)arg);
                else if (arg is int) L.PushInteger((int)arg);
                else ToLua.PushObject(L.Handle, arg);
            }
            if (L.PCall(args.Length, 0, 0) != LuaStatus.OK)
            {
                throw new Exception(PopError());
            }
            return true;
        }

        private void PushFunction(LuaFunction func)
        {
            functions.Add(func);
            L.PushCFunction(func);
        }

        private void PushWrapped(LuaCSFunction func)
        {
            L.RawGetInteger(LuaRegistry.Index, wrapRef);
            PushFunction(state =>
            {
                int n = func(state);
                Lua lua = Lua.FromIntPtr(state);
                lua.PushBoolean(n != LuaDLL.ErrorResult);
                lua.Insert(n == LuaDLL.ErrorResult ? -2 : -n - 1);
                return n == LuaDLL.ErrorResult ? 2 : n + 1;
            });
            L.PCall(1, 1, 0);
        }

        private string PopError()
        {
            string message = L.ToString(-1, false);
            L.Pop(1);
            return message;
        }
    }
}
