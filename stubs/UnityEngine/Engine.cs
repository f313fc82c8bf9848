// Stand-in for Unity's player loop, run by the host's part: frames, invokes, coroutines, deferred destroy, and a reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static bool inFrame;

        /// <summary>What Debug printed, one entry a call.</summary>
        public static readonly List<string> Logged = new List<string>();

        /// <summary>Runs one frame of the given unscaled length.</summary>
        public static void RunFrame(float frameTime)
        {
            frame++;
            inFrame = true;
            Input.BeginFrame();
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Real time moves by the given frame length here, not by the wall clock as in Unity.
            Time.realtimeSinceStartup += frameTime;

            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                    {
                        MonoBehaviour b = c as MonoBehaviour;
                        if (b != null && b.enabled) live.Add(b);
                    }
            foreach (MonoBehaviour b in live)
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    IEnumerator routine = Call(b, "Start") as IEnumerator;
                    if (routine != null) b.StartCoroutine(routine);
                }
            // Only Start and Update are called from this loop. Unity's loop also runs FixedUpdate,
            // LateUpdate and its other per-frame messages.
            foreach (MonoBehaviour b in live)
                if (Runs(b)) Call(b, "Update");

            foreach (Invocation i in invokes.ToArray())
            {
                if (i.due > Time.time || !invokes.Contains(i)) continue;
                if (i.owner == null) { invokes.Remove(i); continue; }
                if (i.repeat < 0f) invokes.Remove(i);
                else i.due += Math.Max(i.repeat, 1e-4f);
                Call(i.owner, i.method);
            }

            foreach (Coroutine co in coroutines.ToArray())
                if (co.stepFrame != frame && Ready(co)) Step(co);
            coroutines.RemoveAll(co => co.done);

            ApplyDestroy();
            inFrame = false;
            SceneManager.LoadPending();
            Input.EndFrame();
        }

        /// <summary>Clears every object, timer, key, scene and the host for the next run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in SceneObjects()) DestroyNow(go);
            objects.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            coroutines.Clear();
            Logged.Clear();
            frame = 0;
            inFrame = false;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.realtimeSinceStartup = 0f;
            Time.timeScale = 1f;
            Input.Clear();
            Resources.assets.Clear();
            SceneManager.Clear();
            Application.Clear();
            AndroidJavaObject.currentActivity = null;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.isAsset) yield return go;
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static bool Ready(Coroutine co)
        {
            if (co.done) return false;
            if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; return false; }
            Coroutine inner = co.waitingFor as Coroutine;
            if (inner != null) return inner.done;
            return Time.time >= co.resumeTime;
        }

        internal static void Step(Coroutine co)
        {
            co.stepFrame = frame;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { co.done = true; return; }
            object current = co.routine.Current;
            co.waitingFor = null;
            co.resumeTime = 0f;
            WaitForSeconds wait = current as WaitForSeconds;
            if (wait != null) co.resumeTime = Time.time + wait.seconds;
            else if (current is IEnumerator) co.waitingFor = co.owner.StartCoroutine((IEnumerator)current);
            else if (current is Coroutine) co.waitingFor = current;
        }

        static void ApplyDestroy()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queued = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in queued) DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy) go.ActivationChanged(false);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                MarkTree(go);
            }
            else if (c != null && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkTree(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MarkTree(child.gameObject);
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Calls a script's method by name, public or not, as the engine does; a thrown exception is logged.</summary>
        internal static object Call(MonoBehaviour target, string methodName, object value = null)
        {
            string key = target.GetType().FullName + "." + methodName + (value == null ? "" : "+");
            MethodInfo method;
            if (!methods.TryGetValue(key, out method)) methods[key] = method = Lookup(target.GetType(), methodName, value != null);
            if (method == null) return null;
            try { return method.Invoke(target, method.GetParameters().Length == 1 ? new object[] { value } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static MethodInfo Lookup(Type type, string methodName, bool withValue)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == methodName && (count == 0 || (count == 1 && withValue))) return m;
                }
            return null;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale = 1f;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Logged.Add(message == null ? "Null" : message.ToString());
            Console.WriteLine(message);
        }
        public static void LogException(Exception exception)
        {
            Engine.Logged.Add(exception.GetType().Name + ": " + exception.Message);
            Console.WriteLine(exception);
        }
    }
}
