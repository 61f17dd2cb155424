// Stand-in for the Unity engine's services: input, time, saved prefs, resources, layers, the
// application and the log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Escape = 27 }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // The host sets the input before each frame; one-frame events are cleared after it.
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool held, wasHeld;
        public static Touch[] touches = new Touch[0];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttonsDown = new HashSet<string>();
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        /// <summary>
        /// Only button 0 is modelled; the right and middle buttons always read as up here, while
        /// Unity reports them.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// An axis the host never set reads 0 here, where Unity throws an ArgumentException for an
        /// axis not set up in the input settings.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
        /// <summary>
        /// A button name that is not set up just reads false here; Unity throws an
        /// ArgumentException for it.
        /// </summary>
        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        // The host's side.
        public static void SetMouse(Vector3 position, bool buttonHeld) { mousePosition = position; held = buttonHeld; }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        public static void PressButton(string buttonName) { buttonsDown.Add(buttonName); }
        public static void ReleaseKey(KeyCode key) { keysUp.Add(key); }

        internal static void EndFrame()
        {
            wasHeld = held;
            buttonsDown.Clear();
            keysUp.Clear();
            touches = new Touch[0];
        }

        internal static void Reset()
        {
            EndFrame();
            held = wasHeld = false;
            axes.Clear();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    // Kept in memory for the run of the program.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float f ? f : 0; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    // The assets that the host registers by path, and text assets from Resources/<path>.txt beside
    // the program; null for an unknown path.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            var go = asset as GameObject;
            if (go != null) MarkAsset(go);
            if (asset.name == string.Empty) asset.name = Path.GetFileName(path);
            assets[path] = asset;
        }

        static void MarkAsset(GameObject go)
        {
            go.asset = true;
            Engine.objects.Remove(go);
            foreach (Transform c in go.transform) MarkAsset(c.gameObject);
        }

        public static Object Load(string path)
        {
            Object asset;
            if (assets.TryGetValue(path, out asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public static int NameToLayer(string layerName) { return ProjectSettings.Layer(layerName); }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void Quit() { Engine.quit = true; Debug.Log("[quit]"); }
        public static void OpenURL(string url) { Engine.Urls.Add(url); Debug.Log("[open url] " + url); }
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message)
        {
            Engine.Errors.Add(message.ToString());
            Console.Error.WriteLine("Error: " + message);
        }
    }
}
