// The host's part, which Unity and the Android activity play in the game: builds the scene, starts it, then
// delivers one line of standard input at a time (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument, when given, becomes the channel id that Util.GetChannelId returns.
        if (args.Length > 0) AndroidChannel.id = args[0];

        var scene = new Dictionary<string, GameObject>();
        foreach (string name in new[] { "GameManager", "AndroidCall", "soap", "wall" }) scene[name] = new GameObject(name);
        scene["GameManager"].AddComponent<LuaManager>();
        scene["AndroidCall"].AddComponent<AndroidCall>();
        scene["soap"].tag = "soap";
        scene["soap"].AddComponent<ColliderController>();
        scene["soap"].AddComponent<CFCollisionController>();
        // Colliders are kept by object name, so a message argument of "soap" or "wall" is passed
        // as that collider instead of as text.
        var colliders = new Dictionary<string, Collider2D>
        {
            { "soap", scene["soap"].AddComponent<Collider2D>() },
            { "wall", scene["wall"].AddComponent<Collider2D>() },
        };
        // Awake comes after every component is added and before any input, because it creates the
        // Lua state and runs Main.lua, which every later Lua call needs.
        scene["GameManager"].SendMessage("Awake", null);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2) continue;
            if (words[0] == "CallAndroid")
            {
                string[] values = words.Skip(2).ToArray();
                // The method is chosen by name and parameter count only, so "CallAndroid ShowAD
                // banner" picks the one-parameter ShowAD.
                MethodInfo method = typeof(CallAndroid).GetMethods().FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == values.Length);
                if (method == null)
                {
                    Console.Error.WriteLine("no such call: " + line);
                    continue;
                }
                // Each word is converted to its parameter's type, so "Iapppay T1 60" passes "T1"
                // and the int 60. A word that can't be converted throws out of the loop.
                object[] parameters = method.GetParameters().Select((p, i) => Convert.ChangeType(values[i], p.ParameterType)).ToArray();
                object result = method.Invoke(null, parameters);
                if (method.ReturnType != typeof(void)) Console.WriteLine(words[1] + " answered " + (result ?? "null"));
            }
            else if (scene.TryGetValue(words[0], out GameObject target))
            {
                // The line is split into at most three pieces, so the rest of it, spaces included,
                // is one argument. A two-word line gives null.
                string argument = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(2);
                bool wasActive = target.activeSelf;
                target.SendMessage(words[1], argument != null && colliders.ContainsKey(argument) ? colliders[argument] : argument);
                // A line is printed only when this message turned an active object inactive.
                if (wasActive && !target.activeSelf) Console.WriteLine(words[0] + " is hidden");
            }
            else
            {
                Console.Error.WriteLine("no such object: " + words[0]);
            }
        }
    }
}
