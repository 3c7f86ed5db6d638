// Stand-in for Android's JNI bridge (AndroidJavaClass, AndroidJavaObject): no Java runs. Objects
// record the calls made on them, a class's statics come back as their names, and startActivity
// prints the intent it is given with every call made on it, in order.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "startActivity") Console.WriteLine("startActivity " + args[0]);
        }

        public T CallStatic<T>(string methodName, params object[] args) =>
            (T)(object)new AndroidJavaObject(className + "." + methodName + "(" + string.Join(", ", args) + ")");

        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(string)
            ? (T)(object)fieldName
            : (T)(object)new AndroidJavaObject(className + "." + fieldName);

        public override string ToString() => className + (calls.Count > 0 ? " [" + string.Join("; ", calls) + "]" : "");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
