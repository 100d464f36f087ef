// Stand-in for Unity's AndroidJavaObject / AndroidJavaClass bridge. The only Java side is the activity
// that hosts the game and its ad SDK (UnityPlayer.currentActivity): each call is printed as
// "[activity] method(args)" (except the per-frame isReward poll); showRewardVideoAd plays no video but
// reports the reward through the next isReward(); quit() requests the host to quit.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static bool _rewardPending;
        private readonly string _className;

        public AndroidJavaObject(string className, params object[] args) { _className = className; }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(FieldType).IsAssignableFrom(typeof(AndroidJavaObject)))
                return (FieldType)(object)new AndroidJavaObject("android.app.Activity");
            return default(FieldType);
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Invoke(methodName, args) is ReturnType r ? r : default(ReturnType);
        }

        object Invoke(string methodName, object[] args)
        {
            if (_className != "android.app.Activity") return null;
            if (methodName == "isReward")
            {
                bool reward = _rewardPending;
                _rewardPending = false;
                return "{\"isReward\":" + (reward ? "true" : "false") + ",\"openMusic\":true}";
            }
            Console.WriteLine("[activity] " + methodName + "(" + string.Join(", ", (args ?? new object[0]).Select(Format)) + ")");
            if (methodName == "showRewardVideoAd") _rewardPending = true;
            else if (methodName == "quit") EngineHost.QuitRequested = true;
            return null;
        }

        static string Format(object a)
        {
            if (a == null) return "null";
            if (a is bool b) return b ? "true" : "false";
            return Convert.ToString(a, CultureInfo.InvariantCulture);
        }

        internal static void ResetActivity() { _rewardPending = false; }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
