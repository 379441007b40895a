// Stand-in for the Unity engine's Vector3 and Application, and for the Android activity that Unity reaches
// through AndroidJavaClass/AndroidJavaObject. The activity can't run here: each call is printed on one line
// with its arguments and answers the type's default, so no purchase or login ever succeeds through it.
using System;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Application
    {
        public static string dataPath { get { return Directory.GetCurrentDirectory(); } }
        public static string persistentDataPath { get { return Path.GetTempPath(); } }
    }

    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("activity." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default(T);
        }
    }

    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject();
        }
    }
}
