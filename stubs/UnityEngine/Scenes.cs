// Stand-in for Unity's Input, Application, Resources and SceneManager: keys and scenes come from the host's part.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum KeyCode { None, Return, Space, A, D, F, G, S, W }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        /// <summary>The host presses a key: GetKeyDown is true during the next frame.</summary>
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }
        internal static void EndFrame() { down.Clear(); }
        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Application
    {
        public static string dataPath = Path.GetTempPath();
        /// <summary>Set once a script has asked the application to quit.</summary>
        public static bool QuitRequested { get; private set; }

        public static void Quit() { QuitRequested = true; }
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

        internal static void Clear()
        {
            dataPath = Path.GetTempPath();
            QuitRequested = false;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The host registers an asset; a GameObject becomes a prefab, out of the scene.</summary>
        public static void Register(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null) go.isAsset = true;
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            Object asset;
            if (assets.TryGetValue(path, out asset)) return asset;
            GameObject blank = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            blank.isAsset = true;
            return blank;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (assets.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset)) return asset;
            return (Object)Activator.CreateInstance(systemTypeInstance);
        }
    }

    public class AsyncOperation : YieldInstruction { }

    public struct Scene
    {
        public string name { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> setups = new Dictionary<string, Action>();
        static readonly List<string> buildScenes = new List<string>();
        static string active = "";
        static string pending;

        /// <summary>The host registers a scene: its build index comes from the order, its setup builds its objects.</summary>
        public static void Register(string name, Action setup)
        {
            if (!buildScenes.Contains(name)) buildScenes.Add(name);
            setups[name] = setup;
        }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(buildScenes[sceneBuildIndex]); }

        // A script's load during a frame waits for the frame's end, as in Unity; the host's part loads at once.
        public static void LoadScene(string sceneName)
        {
            if (Engine.inFrame) { pending = sceneName; return; }
            foreach (GameObject go in Engine.SceneObjects())
                if (!go.keptOnLoad && go.transform.parent == null) Engine.DestroyNow(go);
            active = sceneName;
            Action setup;
            if (setups.TryGetValue(sceneName, out setup) && setup != null) setup();
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            return new AsyncOperation();
        }

        internal static void LoadPending()
        {
            string sceneName = pending;
            pending = null;
            if (sceneName != null) LoadScene(sceneName);
        }

        internal static void Clear()
        {
            pending = null;
            setups.Clear();
            buildScenes.Clear();
            active = "";
        }
    }
}
