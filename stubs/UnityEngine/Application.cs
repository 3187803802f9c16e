// Stand-in for Unity's Application, Resources, Debug, Time, Input and Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The folder of the built program, where the build copies src/Resources/.</summary>
        public static string dataPath { get { return AppContext.BaseDirectory.Replace('\\', '/').TrimEnd('/'); } }

        public static void LoadLevelAdditive(string name) { Host.LoadLevel(name); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Host.LoadLevelAsync(name); }

        /// <summary>
        /// Only records and prints the address; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Host.openedUrls.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }

        /// <summary>
        /// Only sets a flag for the host to read; a built Unity player closes.
        /// </summary>
        public static void Quit() { Host.quitRequested = true; }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".html", ".htm", ".xml", ".bytes", ".json", ".csv", ".yaml", ".fnt" };

        /// <summary>
        /// Finds only text files with these extensions, and always returns them as a TextAsset;
        /// Unity loads any asset type.
        /// </summary>
        public static Object Load(string path)
        {
            string file = textExtensions.Select(e => Application.dataPath + "/Resources/" + path + e).FirstOrDefault(File.Exists);
            if (file == null) return null;
            return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
        }

        /// <summary>
        /// Empty here; Unity frees the assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("WARNING: " + message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Time
    {
        /// <summary>A fixed step per frame, set by the host.</summary>
        public static float deltaTime = 0.02f;
        public static float time;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    /// <summary>Reads the device state that the host holds for this frame; Down and Up are the
    /// changes since the previous frame.</summary>
    public static class Input
    {
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        static HashSet<int> mouse = new HashSet<int>(), lastMouse = new HashSet<int>();
        static HashSet<string> buttons = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static void NextFrame()
        {
            lastKeys = keys;
            keys = new HashSet<KeyCode>(Host.keys);
            lastMouse = mouse;
            mouse = new HashSet<int>(Host.mouseButtons);
            buttons = new HashSet<string>(Host.buttons);
            axes = new Dictionary<string, float>(Host.axes);
            mousePosition = Host.mousePosition;
        }

        public static Vector3 mousePosition { get; private set; }

        /// <summary>Unity's key names: "a".."z", "0".."9", or a KeyCode name such as "left shift".</summary>
        internal static KeyCode KeyFromName(string name)
        {
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            return (KeyCode)Enum.Parse(typeof(KeyCode), name.Replace(" ", ""), true);
        }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }
        public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

        /// <summary>
        /// An axis or button the host has not set reads as 0 or false here; Unity throws for names
        /// missing from the Input Manager.
        /// </summary>
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
        public static bool GetButton(string name) { return buttons.Contains(name); }

        public static bool GetMouseButton(int button) { return mouse.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return mouse.Contains(button) && !lastMouse.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return !mouse.Contains(button) && lastMouse.Contains(button); }
    }
}
