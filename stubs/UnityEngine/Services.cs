// Stand-in for Unity's services: PlayerPrefs (kept in a file the host chooses), Input (fed by the
// host), Application.Quit, SceneManager with AsyncOperation, and WWW (a real HTTP GET via HttpClient).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        // Host side: where the save lives (null keeps it in memory); loads what is there.
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !System.IO.File.Exists(path)) return;
            foreach (string line in System.IO.File.ReadAllLines(path))
            {
                string[] p = line.Split('\t', 3);
                if (p.Length < 3) continue;
                string v = p[2].Replace("\\n", "\n").Replace("\\\\", "\\");
                values[p[1]] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                    : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Keys and Show have no counterpart in Unity's PlayerPrefs; they let the host list and
        /// print the saved values.
        /// </summary>
        public static IEnumerable<string> Keys => values.Keys.OrderBy(k => k, StringComparer.Ordinal).ToList();
        public static string Show(string key) { return values.TryGetValue(key, out object v) ? Convert.ToString(v, CultureInfo.InvariantCulture) : "(none)"; }

        /// <summary>
        /// Writes tab-separated lines of type tag, key and escaped value to the file given to
        /// UseFile, and does nothing when no file is set, unlike Unity's PlayerPrefs.Save, which
        /// writes to the platform's storage.
        /// </summary>
        public static void Save()
        {
            if (file == null) return;
            System.IO.File.WriteAllLines(file, values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" +
                Convert.ToString(kv.Value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n")));
        }
    }

    /// <summary>
    /// Only None and Escape exist here, unlike Unity's KeyCode, which lists every key and button.
    /// </summary>
    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static Touch[] nextTouches = new Touch[0], touches = new Touch[0];
        /// <summary>
        /// A settable field the host writes, where Unity's Input.mousePosition is a read-only
        /// property reporting the real pointer.
        /// </summary>
        public static Vector3 mousePosition;

        // Host side: a key pressed or fingers moved now count during the next frame.
        public static void PressKey(KeyCode key) { next.Add(key); }
        public static void SetTouches(params Touch[] t) { nextTouches = t; }

        internal static void BeginFrame()
        {
            down.UnionWith(next);
            next.Clear();
            touches = nextTouches;
            nextTouches = new Touch[0];
        }
        internal static void EndFrame() { down.Clear(); touches = new Touch[0]; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Application
    {
        /// <summary>
        /// Only raises a flag for the host to read, unlike a Unity player build, where Quit closes
        /// the application.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public float progress;
        public bool allowSceneActivation = true;
        public bool isDone { get; private set; }
        internal void Finish() { progress = 1; isDone = true; }
    }

    // A real HTTP GET of the URL, through a proxy when the http_proxy setting names one. The request
    // completes before the constructor returns, so a `yield return` on it resumes at the next frame.
    public class WWW
    {
        static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone => true;

        public WWW(string url)
        {
            try
            {
                using HttpResponseMessage response = Client().GetAsync(url).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.InnerException?.Message ?? e.Message;
            }
        }

        static HttpClient Client()
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? "";
            lock (clients)
            {
                if (!clients.TryGetValue(proxy, out HttpClient c))
                {
                    HttpClientHandler handler = new HttpClientHandler();
                    if (proxy != "") handler.Proxy = new WebProxy(proxy);
                    else handler.UseProxy = false;
                    c = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
                    clients[proxy] = c;
                }
                return c;
            }
        }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }

        // Loads at the end of the frame: everything not kept by DontDestroyOnLoad goes, then the
        // host's builder makes the scene.
        public static void LoadScene(string sceneName)
        {
            AsyncOperation op = LoadSceneAsync(sceneName);
            op.progress = 0.9f;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            Engine.loads.Add(op);
            return op;
        }
    }
}
