// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNIHelper) and
// for the ad SDK behind it, com.studio.shell.assist.SDKAssist (an ad service): a static call reaches
// the C# class of that name, which logs it; no device and no ad network are reached.
using System;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly Type javaClass;

        public AndroidJavaObject(string className) { javaClass = Type.GetType(className, true); }

        public void CallStatic(string methodName, params object[] args) => javaClass.GetMethod(methodName).Invoke(null, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)javaClass.GetMethod(methodName).Invoke(null, args);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNIHelper
    {
        public static bool debug { get; set; }
    }
}

namespace com.studio.shell.assist
{
    public static class SDKAssist
    {
        public static void showWin() => Log("showWin");
        public static void showFailed() => Log("showFailed");
        public static void onNoAd() => Log("onNoAd");

        /// <summary>No ad is ever loaded here.</summary>
        public static bool isIncentivizedAvailable(string tag)
        {
            Log("isIncentivizedAvailable " + tag);
            return false;
        }

        static void Log(string call) => Debug.Log("SDKAssist." + call + " (ad SDK stand-in: no ad shown)");
    }
}
