using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host does: a GameManager with LuaManager, sent Awake, runs Main.lua from a folder made
// for it: the example's Lua scripts and Run, which runs the Lua code it is given. What is printed is captured.
public sealed class Game
{
    public readonly StringWriter Out = new StringWriter();
    public readonly StringWriter Error = new StringWriter();

    public Game()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(dir, "Main.lua"), File.ReadAllText("Lua/Main.lua") + "\nfunction Run(code) assert(load(code))() end\n");
        LuaConst.luaDir = dir + "/";
        Console.SetOut(Out);
        Console.SetError(Error);
        new GameObject("GameManager").AddComponent<LuaManager>().gameObject.SendMessage("Awake", null);
    }

    // Runs Lua code through LuaManager and returns the lines it printed.
    public string[] Run(string code)
    {
        Out.GetStringBuilder().Clear();
        LuaManager.Call("Run", code);
        return Lines();
    }

    public string[] Lines()
    {
        return Out.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }
}
