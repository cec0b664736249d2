// Stand-in for the Unity engine's player services (Application, PlayerPrefs, Resources, TextAsset,
// Screen) and scene loading (UnityEngine.SceneManagement). Settings come from the host: the data
// folder from UNITY_PERSISTENT_DATA_PATH, platform, reachability and screen size from their setters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public class Application
    {
        static string dataPath;

        /// <summary>The data folder, without a trailing separator, as Unity gives it.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(path))
                    {
                        path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "Assembly-CSharp");
                    }
                    dataPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar);
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            // Unity has no setter, while here it drops the cached folder and sets the environment
            // variable, so the next get resolves and creates the new folder.
            set { dataPath = null; Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", value); }
        }

        /// <summary>
        /// Settable by the host, unlike Unity, where platform and internetReachability are
        /// read-only.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string bundleIdentifier { get; set; } = "com.example.game";

        public static void OpenURL(string url)
        {
            // Only records and prints the address, unlike Unity, which opens it with the system's
            // handler.
            EngineHost.OpenedUrls.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }

        /// <summary>
        /// Only sets a flag for the host, unlike Unity, which shuts the player down.
        /// </summary>
        public static void Quit() { EngineHost.QuitRequested = true; }
    }

    /// <summary>Kept in one JSON file under persistentDataPath, written on every change.</summary>
    public class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (loadedFrom != file)
                {
                    loadedFrom = file;
                    values = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static string Get(string key, char type)
        {
            return Values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;
        }

        static void Set(string key, char type, string value)
        {
            Values[key] = type + ":" + value;
            // Unity writes prefs to disk on Save or on quit, while here every Set rewrites the
            // whole file.
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString()); }
        public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return Get(key, 's') ?? string.Empty; }
        public static void SetString(string key, string value) { Set(key, 's', value); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll()
        {
            Values.Clear();
            File.WriteAllText(loadedFrom, "{}");
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        /// <summary>A file of the build's Resources folder as a TextAsset, else what the host registered.</summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
                {
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
                }
            }
            return registered.TryGetValue(path, out Object asset) ? asset : null;
        }

        /// <summary>Done by the next frame, when a coroutine waiting on it resumes.</summary>
        public static ResourceRequest LoadAsync(string path)
        {
            return new ResourceRequest { asset = Load(path), isDone = true };
        }
    }

    public class Screen
    {
        /// <summary>
        /// Settable here, while Unity's Screen.width and height are read-only and give the window's
        /// real size.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A load is applied at the start of the next frame; sceneLoaded is where the host builds the scene.</summary>
    public class SceneManager
    {
        static string active = string.Empty;
        static readonly List<Load> pending = new List<Load>();

        class Load
        {
            internal string name;
            internal LoadSceneMode mode;
            internal AsyncOperation operation = new AsyncOperation();
            internal Action loaded;
        }

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName, mode, null); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadScene(sceneName, LoadSceneMode.Single, null); }

        /// <summary>loaded runs once the scene is built, for the network stand-in's scene change.</summary>
        internal static AsyncOperation LoadScene(string sceneName, LoadSceneMode mode, Action loaded)
        {
            Load load = new Load { name = sceneName, mode = mode, loaded = loaded };
            pending.Add(load);
            return load.operation;
        }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        internal static void ApplyLoads()
        {
            while (pending.Count > 0)
            {
                Load load = pending[0];
                pending.RemoveAt(0);
                if (load.mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in Engine.live.ToArray())
                    {
                        if (go.transform.parent == null && !go.persistent) Engine.DestroyNow(go);
                    }
                    Engine.live.RemoveAll(g => g.destroyed);
                    active = load.name;
                }
                if (sceneLoaded != null) sceneLoaded(new Scene { name = load.name }, load.mode);
                load.operation.isDone = true;
                if (load.loaded != null) load.loaded();
            }
        }

        internal static void Reset()
        {
            pending.Clear();
            active = string.Empty;
            sceneLoaded = null;
        }
    }
}
