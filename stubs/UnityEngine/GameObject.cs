// Stand-in for the Unity engine's GameObject and components, which can't run here: only the members that
// the scripts and the example's scene use. SendMessage delivers by name as the engine does, which is how
// Awake, Android's UnitySendMessage and the physics callbacks reach the scripts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        private readonly List<Component> components = new List<Component>();

        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
                received = true;
            }
            if (!received) Console.Error.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public string name { get { return gameObject.name; } }
        public string tag { get { return gameObject.tag; } }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Collider2D : Component
    {
    }
}
