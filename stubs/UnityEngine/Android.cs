// Stand-in for the device behind Unity's AndroidJavaClass / AndroidJavaObject, and for the game's
// Android plugin com.example.unityplugin.MainActivity: GetAppVersion gives Application.version,
// isSystemPackage false (no promoted game is installed), GetKeyHash "", the toast calls log the toast.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Dispose() { }

        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default;

        public void CallStatic(string methodName, params object[] args) => CallStatic<object>(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object result = null;
            if (methodName == "GetAppVersion") result = Application.version;
            else if (methodName == "isSystemPackage") result = false;
            else if (methodName == "GetKeyHash") result = string.Empty;
            else if (methodName == "GetToastMessage") Debug.Log("[Toast] " + args[0]);
            else if (methodName == "CanceToastMessage") Debug.Log("[Toast] cancelled");
            return result is T value ? value : default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Stand-in for the Unity Ads plug-in: logs what it is asked.</summary>
    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode) => Debug.Log("[UnityAds] Initialize " + gameId);
    }
}
