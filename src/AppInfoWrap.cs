/*
 * Exposes the `AppInfo` type to Lua scripts through the tolua runtime: `Register` builds a Lua
 * class table whose `New` entry, `__tostring` entry and named fields are each bound to one of the
 * static callbacks below. Lua code reading a field such as `version` calls the matching getter,
 * which pushes the current static `AppInfo` value onto the Lua stack. Assigning a field calls the
 * matching setter, which checks the value and writes it back into `AppInfo`. Every callback
 * converts managed exceptions into Lua errors instead of letting them cross into native code.
 */
using System;
using LuaInterface;

public class AppInfoWrap
{
    /// <summary>
    /// Does nothing. Every member Lua reaches is static, so nothing here needs an instance of the
    /// wrapper.
    /// </summary>
    public AppInfoWrap()
    {
    }

    public static void Register(LuaState L)
    {
        // Opens the Lua class table for `AppInfo` with `object` as its base type. Each
        // `RegFunction` and `RegVar` below lands in this table, so they must stay between this
        // call and `EndClass`.
        L.BeginClass(typeof(AppInfo), typeof(object), null);
        // `AppInfo.New()` in Lua runs `_CreateAppInfo`. No other constructor form is registered.
        L.RegFunction("New", _CreateAppInfo);
        // Lets Lua's `tostring` on an `AppInfo` value use the shared tolua conversion rather than
        // a custom one.
        L.RegFunction("__tostring", ToLua.op_ToString);
        // Each `RegVar` pairs a Lua-visible key with a getter and a setter. The key string is what
        // scripts must spell exactly; renaming it here breaks every script that uses the old name.
        L.RegVar("name", get_name, set_name);
        L.RegVar("version", get_version, set_version);
        L.RegVar("versionString", get_versionString, set_versionString);
        L.RegVar("versionCode", get_versionCode, set_versionCode);
        L.RegVar("DEBUG_MODE", get_DEBUG_MODE, set_DEBUG_MODE);
        L.RegVar("language", get_language, set_language);
        L.RegVar("ShowAd", get_ShowAd, set_ShowAd);
        L.RegVar("ShowMarsAd", get_ShowMarsAd, set_ShowMarsAd);
        L.RegVar("ShowVideoAd", get_ShowVideoAd, set_ShowVideoAd);
        L.RegVar("ShowYeziAd", get_ShowYeziAd, set_ShowYeziAd);
        L.RegVar("DoExit", get_DoExit, set_DoExit);
        L.RegVar("DoBeforeExit", get_DoBeforeExit, set_DoBeforeExit);
        L.RegVar("bNeedRegister", get_bNeedRegister, set_bNeedRegister);
        L.RegVar("isYijie", get_isYijie, set_isYijie);
        L.RegVar("isEWAN", get_isEWAN, set_isEWAN);
        L.RegVar("isHUAWEI", get_isHUAWEI, set_isHUAWEI);
        L.RegVar("isGIGIFUN", get_isGIGIFUN, set_isGIGIFUN);
        L.RegVar("isHLX", get_isHLX, set_isHLX);
        // Closes the class table opened by `BeginClass`. Any registration added after this line no
        // longer belongs to `AppInfo`.
        L.EndClass();
    }

    /// <summary>
    /// Native Lua calls this static method directly. The attribute marks it as a reverse P/Invoke
    /// target so ahead-of-time compiled Mono builds can produce the native entry point.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int _CreateAppInfo(IntPtr L)
    {
        try
        {
            // `lua_gettop` returns the number of arguments Lua passed, since the stack holds only
            // the call's arguments at entry.
            int count = LuaDLL.lua_gettop(L);

            // Only the zero-argument form is accepted. `AppInfo.New()` gives count 0 and creates
            // an instance; `AppInfo.New(5)` gives count 1 and goes to the error branch.
            if (count == 0)
            {
                AppInfo obj = new AppInfo();
                // The new object is pushed as the single return value, which matches the `return
                // 1` that tells Lua how many results are on the stack.
                ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                // The result of `luaL_throw` is returned so Lua receives the error raised for the
                // bad argument count.
                return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: AppInfo.New");
            }
        }
        catch (Exception e)
        {
            // Turns the managed exception into a Lua error. Letting it escape would unwind through
            // the native Lua frames that invoked this callback.
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_name(IntPtr L)
    {
        try
        {
            // `AppInfo.name` is read through the type, not an instance, so every script and every
            // `AppInfo` object sees the same single value.
            LuaDLL.lua_pushstring(L, AppInfo.name);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_version(IntPtr L)
    {
        try
        {
            // Pushes the integer as one result. The getter ignores any arguments on the stack.
            LuaDLL.lua_pushinteger(L, AppInfo.version);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_versionString(IntPtr L)
    {
        try
        {
            // Kept as a separate string field from the integer `version`. Updating one does not
            // change the other.
            LuaDLL.lua_pushstring(L, AppInfo.versionString);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_versionCode(IntPtr L)
    {
        try
        {
            // Another integer independent of `version`. Each of the two is set only through its
            // own setter.
            LuaDLL.lua_pushinteger(L, AppInfo.versionCode);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_DEBUG_MODE(IntPtr L)
    {
        try
        {
            // Lua receives a real boolean, so scripts can test it directly in conditions.
            LuaDLL.lua_pushboolean(L, AppInfo.DEBUG_MODE);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_language(IntPtr L)
    {
        try
        {
            // Pushed as a plain integer. Any meaning of the number is decided outside this
            // wrapper.
            LuaDLL.lua_pushinteger(L, AppInfo.language);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ShowAd(IntPtr L)
    {
        try
        {
            // The boolean getters from here to `get_isHLX` share one pattern: read a static
            // `AppInfo` flag, push it, return one result.
            LuaDLL.lua_pushboolean(L, AppInfo.ShowAd);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ShowMarsAd(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushboolean(L, AppInfo.ShowMarsAd);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ShowVideoAd(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushboolean(L, AppInfo.ShowVideoAd);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_ShowYeziAd(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushboolean(L, AppInfo.ShowYeziAd);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_DoExit(IntPtr L)
    {
        try
        {
            // Reports only the stored flag. Reading it triggers no exit logic in this wrapper.
            LuaDLL.lua_pushboolean(L, AppInfo.DoExit);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_DoBeforeExit(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushboolean(L, AppInfo.DoBeforeExit);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_bNeedRegister(IntPtr L)
    {
        try
        {
            // Same pattern as the other flag getters: one static boolean pushed as one result.
            LuaDLL.lua_pushboolean(L, AppInfo.bNeedRegister);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_isYijie(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushboolean(L, AppInfo.isYijie);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_isEWAN(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushboolean(L, AppInfo.isEWAN);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_isHUAWEI(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushboolean(L, AppInfo.isHUAWEI);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_isGIGIFUN(IntPtr L)
    {
        try
        {
            LuaDLL.lua_pushboolean(L, AppInfo.isGIGIFUN);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int get_isHLX(IntPtr L)
    {
        try
        {
            // The last getter: a static boolean pushed as one result, with exceptions converted as
            // in every callback here.
            LuaDLL.lua_pushboolean(L, AppInfo.isHLX);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_name(IntPtr L)
    {
        try
        {
            // For a field assignment Lua passes the target at stack index 1 and the new value at
            // index 2, so every setter reads only index 2.
            string v = ToLua.CheckString(L, 2);
            AppInfo.name = v;
            // Returning 0 tells Lua the assignment produced no results.
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_version(IntPtr L)
    {
        try
        {
            // `luaL_checknumber` yields a double, and the cast truncates toward zero. Assigning
            // 3.7 stores 3, and -2.5 stores -2. Values outside the `int` range convert to an
            // unspecified result under C#'s default unchecked conversion.
            int v = (int)LuaDLL.luaL_checknumber(L, 2);
            AppInfo.version = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_versionString(IntPtr L)
    {
        try
        {
            // Writes straight into the static field, so the new string is seen by every later
            // `get_versionString` call from any script.
            string v = ToLua.CheckString(L, 2);
            AppInfo.versionString = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_versionCode(IntPtr L)
    {
        try
        {
            // Same truncating double-to-int conversion as `set_version`. For example, 12.9 is
            // stored as 12.
            int v = (int)LuaDLL.luaL_checknumber(L, 2);
            AppInfo.versionCode = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_DEBUG_MODE(IntPtr L)
    {
        try
        {
            // Argument 2 is checked as a boolean before the static flag changes, so the flag is
            // never written from an unchecked value.
            bool v = LuaDLL.luaL_checkboolean(L, 2);
            AppInfo.DEBUG_MODE = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_language(IntPtr L)
    {
        try
        {
            // Truncated like the other integer setters. No range check is made here, so any `int`
            // the cast produces is stored.
            int v = (int)LuaDLL.luaL_checknumber(L, 2);
            AppInfo.language = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ShowAd(IntPtr L)
    {
        try
        {
            // The boolean setters from here to `set_isHLX` share one shape: check index 2 as a
            // boolean, store it in the static `AppInfo` flag, and return no results.
            bool v = LuaDLL.luaL_checkboolean(L, 2);
            AppInfo.ShowAd = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ShowMarsAd(IntPtr L)
    {
        try
        {
            bool v = LuaDLL.luaL_checkboolean(L, 2);
            AppInfo.ShowMarsAd = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ShowVideoAd(IntPtr L)
    {
        try
        {
            bool v = LuaDLL.luaL_checkboolean(L, 2);
            AppInfo.ShowVideoAd = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_ShowYeziAd(IntPtr L)
    {
        try
        {
            bool v = LuaDLL.luaL_checkboolean(L, 2);
            AppInfo.ShowYeziAd = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_DoExit(IntPtr L)
    {
        try
        {
            // Only records the flag. Acting on it is left to whatever code reads `AppInfo.DoExit`.
            bool v = LuaDLL.luaL_checkboolean(L, 2);
            AppInfo.DoExit = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_DoBeforeExit(IntPtr L)
    {
        try
        {
            // Stored independently of `DoExit`. Setting one flag does not change the other.
            bool v = LuaDLL.luaL_checkboolean(L, 2);
            AppInfo.DoBeforeExit = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_bNeedRegister(IntPtr L)
    {
        try
        {
            // Same check-then-store shape. A failed check leaves the previous value in place.
            bool v = LuaDLL.luaL_checkboolean(L, 2);
            AppInfo.bNeedRegister = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_isYijie(IntPtr L)
    {
        try
        {
            // The flag setters from here to the end each change exactly one static field. Setting
            // one does not clear the others, so several can be true at once.
            bool v = LuaDLL.luaL_checkboolean(L, 2);
            AppInfo.isYijie = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_isEWAN(IntPtr L)
    {
        try
        {
            bool v = LuaDLL.luaL_checkboolean(L, 2);
            AppInfo.isEWAN = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_isHUAWEI(IntPtr L)
    {
        try
        {
            bool v = LuaDLL.luaL_checkboolean(L, 2);
            AppInfo.isHUAWEI = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_isGIGIFUN(IntPtr L)
    {
        try
        {
            bool v = LuaDLL.luaL_checkboolean(L, 2);
            AppInfo.isGIGIFUN = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    private static int set_isHLX(IntPtr L)
    {
        try
        {
            // The last setter. Like every callback here, any exception goes through
            // `toluaL_exception` instead of escaping to native code.
            bool v = LuaDLL.luaL_checkboolean(L, 2);
            AppInfo.isHLX = v;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, null);
        }
    }
}
