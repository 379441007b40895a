/*
 * Static paths and switches for loading Lua: source folders under the project data path, a
 * writable Lua folder under persistentDataPath named after the Android OS folder, and debugger
 * toggles that are off by default.
 */
using UnityEngine;

public static class LuaConst
{
    //lua代码目录
    public static string luaDir = Application.dataPath + "/Lua/";
    //tolua目录
    public static string toluaDir = Application.dataPath + "/LuaFramework/ToLua/Lua/";
    //操作系统
    public static string osDir = "Android";
    //手机可读写目录
    //这个会生成在自己看不到得路径下
    public static string luaResDir = string.Format("{0}/{1}/Lua", Application.persistentDataPath, osDir);
    //zbs路径
    public static string zbsDir = luaResDir + "/mobdebug";
    //开启Lua TCP监听
    public static bool openLuaSocket = false;
    //开启Lua Socket编译调试功能,同ZBS编辑器配合使用
    public static bool openZbsDebugger = false;
}
