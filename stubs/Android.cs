// Stand-in for Unity's Android Java bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass, AndroidJNI)
// together with the game's Android plug-in class com.dorteria.plugin.Android_Plugin. It is not
// Unity's or the plug-in's code and runs no Java. The plug-in's GetNetworkStatus reports Wi-Fi (2)
// when the environment variable GAME_SERVER is set and no network (0) otherwise; UnityPlayer.currentActivity is a stand-in object; every other call does nothing and
// returns its type's default (an empty string for strings).
using System;

namespace UnityEngine
{
    public static class AndroidJNI
    {
        public static int AttachCurrentThread()
        {
            return 0;
        }
    }

    public class AndroidJavaObject
    {
        internal readonly string className;

        internal AndroidJavaObject(string className)
        {
            this.className = className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            }
            return Default<T>();
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className == "com.dorteria.plugin.Android_Plugin" && methodName == "GetNetworkStatus" && typeof(T) == typeof(int))
            {
                bool online = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER"));
                return (T)(object)(online ? 2 : 0);
            }
            return Default<T>();
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        private static T Default<T>()
        {
            if (typeof(T) == typeof(string))
            {
                return (T)(object)string.Empty;
            }
            return default(T);
        }
    }
}
