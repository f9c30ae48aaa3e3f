/*
 * Engine stand-in (not Unity): AndroidJavaClass and AndroidJavaObject, the engine's bridge to
 * Android's Java classes. There is no Android here: each call is printed and kept in Calls, so that
 * what a script asked of Android (an intent's action, package, type and extras, the activity that
 * starts it) can be read. A static field or a call that gives a value gives a reference named after
 * the class and member that it came from.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public struct Call_
        {
            public AndroidJavaObject target;
            public string method;
            public object[] args;
        }

        /// <summary>Every call made, in order.</summary>
        public static readonly List<Call_> Calls = new List<Call_>();
        public readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Calls.Add(new Call_ { target = this, method = methodName, args = args });
            Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Reference<T>(methodName);
        }
        public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }
        public T GetStatic<T>(string fieldName) { return Reference<T>(fieldName); }

        T Reference<T>(string member)
        {
            string name = className + "." + member;
            if (typeof(T) == typeof(string)) return (T)(object)name;
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) : default(T);
        }

        public override string ToString() { return className; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
