// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the host app's activity behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal static HostActivity currentActivity;
        readonly HostActivity activity;

        internal AndroidJavaObject(HostActivity activity) { this.activity = activity; }

        /// <summary>
        /// The call goes by reflection to the public method of that name on the host activity, with
        /// all arguments passed as one object array, rather than through Java as in Unity.
        /// </summary>
        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

        object Invoke(string methodName, object[] args)
        {
            if (activity == null) throw new Exception("java.lang.ClassNotFoundException: com.unity3d.player.UnityPlayer");
            MethodInfo m = activity.GetType().GetMethod(methodName);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: no non-static method " + methodName);
            return m.Invoke(activity, m.GetParameters().Length == 0 ? null : new object[] { args });
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// The class name is ignored in this stub, unlike Unity, which binds the named Java class.
        /// An object made this way holds no activity, so calling a method on it throws.
        /// </summary>
        public AndroidJavaClass(string className) : base(null) { }
        /// <summary>
        /// The field name is ignored: any name gives a wrapper around the installed activity,
        /// whereas Unity reads the named static Java field.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(currentActivity); }
    }

    /// <summary>
    /// The host app's activity: answers that the host sets, and the calls the scripts make, recorded in order.
    /// </summary>
    public class HostActivity
    {
        public int SceneNum;
        public string[] FingerArray = { "0", "0", "0", "0", "0" };
        public string[] ComponentStatus = { "0", "0", "0", "0", "0" };
        public string[] ConfigArray = { "0", "0", "0", "0", "0", "90", "90", "90", "90", "90", "180", "180", "180", "180", "180" };
        public string GloveMode = "1 0";
        public readonly List<string> Calls = new List<string>();

        /// <summary>Makes this the activity that the scripts reach.</summary>
        public void Install() { AndroidJavaObject.currentActivity = this; }

        /// <summary>The host calls a script method by object name.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target != null) target.SendMessage(methodName, message);
        }

        public int getSceneNum() { return SceneNum; }
        public string[] getFingerArray() { return FingerArray; }
        public string[] getComponentStatus() { return ComponentStatus; }
        public string[] getConfigArray() { return ConfigArray; }
        public string getGloveMode() { return GloveMode; }

        public void sendToAndroidGameResult(object[] args) { Record("sendToAndroidGameResult", args); }
        public void makePauseUnity(object[] args) { Record("makePauseUnity", args); }
        public void u3dTTS(object[] args) { Record("u3dTTS", args); }
        public void sendToLowerComputer(object[] args) { Record("sendToLowerComputer", args); }
        public void sendToAndroidBreath(object[] args) { Record("sendToAndroidBreath", args); }
        public void ToLowerTouchFeedBack(object[] args) { Record("ToLowerTouchFeedBack", args); }
        public void sendToAndroidEvaluateResult(object[] args) { Record("sendToAndroidEvaluateResult", args); }

        void Record(string method, object[] args)
        {
            List<string> parts = new List<string>();
            foreach (object arg in args)
            {
                IEnumerable list = arg as IEnumerable;
                if (list != null && !(arg is string))
                {
                    List<string> items = new List<string>();
                    foreach (object item in list) items.Add(item.ToString());
                    parts.Add(string.Join(" ", items));
                }
                else parts.Add(arg.ToString());
            }
            Calls.Add(method + "(" + string.Join(", ", parts) + ")");
        }
    }
}
