// Stand-in for the Android activity bridge: the UnityPlayer class's "currentActivity" object, whose
// calls are printed as `activity: METHOD(ARGS)`. The real activity (ads, store, leaderboard,
// toast, rate) is not here.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args) => Console.WriteLine("activity: " + methodName + "(" + string.Join(", ", args) + ")");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
    }
}
