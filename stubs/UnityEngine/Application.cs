// Stand-in for the Unity engine: Application, Time, Debug, PlayerPrefs (kept in a file), Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage
    {
        Chinese = 6, English = 10, French = 14, German = 15, Indonesian = 20, Italian = 21, Japanese = 22,
        Portuguese = 28, Russian = 30, Spanish = 34, Turkish = 37, ChineseSimplified = 40
    }

    public static class Application
    {
        // The folder that holds PlayerPrefs and persistentDataPath: env GAME_DATA_DIR, else ./userdata.
        static string dataRoot;

        public static string DataRoot
        {
            get { return dataRoot ?? (dataRoot = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "userdata")); }
            set { dataRoot = Path.GetFullPath(value); PlayerPrefs.Reload(); }
        }

        static string Folder(string name)
        {
            string path = Path.Combine(DataRoot, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string persistentDataPath { get { return Folder("files"); } }

        public static string temporaryCachePath { get { return Folder("cache"); } }

        // The game's own data folder: the program's folder, where src/AssetPacks is copied.
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static string version { get; set; } = "2.8";

        public static int targetFrameRate { get; set; }

        /// <summary>
        /// Unity reports the device's network state and it cannot be set; here it is a settable
        /// value that starts as local network.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Unity reports the device language and it cannot be set; here it is settable and starts
        /// as English.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static readonly List<string> OpenedUrls = new List<string>();

        public static bool IsQuitting { get; internal set; }

        /// <summary>
        /// Unlike Unity, which opens the URL in a browser or app, this only logs it and records it
        /// in OpenedUrls.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
            OpenedUrls.Add(url);
        }

        /// <summary>
        /// Unlike Unity, which ends the player, this calls Runtime.Broadcast with
        /// OnApplicationQuit, saves PlayerPrefs and sets IsQuitting; nothing here exits the
        /// process.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Runtime.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            IsQuitting = true;
        }

        [Obsolete("Use SceneManager.UnloadScene")]
        public static bool UnloadLevel(string scene) { return SceneManagement.SceneManager.UnloadScene(scene); }
    }

    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }

        public static void LogException(Exception e) { Console.WriteLine("EXCEPTION: " + e); }
    }

    // Prefs are read from DataRoot/prefs.json and written back at the end of a frame where they changed, and on Save.
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static bool dirty;

        static string FilePath { get { return Path.Combine(Application.DataRoot, "prefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        internal static void Reload() { values = null; dirty = false; }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            dirty = true;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static void SetFloat(string key, float value) { Set(key, value); }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { dirty |= Values.Remove(key); }

        public static void DeleteAll() { Values.Clear(); dirty = true; }

        public static void Save()
        {
            Directory.CreateDirectory(Application.DataRoot);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
            dirty = false;
        }

        internal static void SaveIfChanged() { if (dirty) Save(); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }

        internal TextAsset(byte[] data) { this.data = data; }

        public string text { get { return Encoding.UTF8.GetString(data); } }

        public byte[] bytes { get { return data; } }

        public override string ToString() { return text; }
    }

    // Resources.Load reads src/Resources (copied beside the program): "a/b" is the file a/b.<ext>, "x.png" is x.png.bytes.
    public static class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".json", ".xml", ".bytes" };

        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        static string FindFile(string path)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string file = Path.GetFileName(path);
            return Directory.EnumerateFiles(dir).FirstOrDefault(f => Path.GetFileName(f) == file + Path.GetExtension(f) && TextExtensions.Contains(Path.GetExtension(f)));
        }

        static bool IsImage(string path, Type type)
        {
            string ext = Path.GetExtension(path).ToLowerInvariant();
            return typeof(Sprite).IsAssignableFrom(type) || typeof(Texture).IsAssignableFrom(type) || ext == ".png" || ext == ".jpg";
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = FindFile(path);
            // Unity returns null for any missing asset; here only a missing non-image request
            // does.
            if (file == null && !IsImage(path, systemTypeInstance)) return null;
            // Missing art is a blank placeholder image.
            byte[] data = file != null ? File.ReadAllBytes(file) : ImageCodec.BlankPng;
            if (typeof(Sprite).IsAssignableFrom(systemTypeInstance) || typeof(Texture).IsAssignableFrom(systemTypeInstance))
            {
                var texture = new Texture2D(2, 2);
                texture.LoadImage(data);
                texture.name = Path.GetFileName(path);
                if (!typeof(Sprite).IsAssignableFrom(systemTypeInstance)) return texture;
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                sprite.name = texture.name;
                return sprite;
            }
            // Any other requested type, such as an AudioClip, gets a TextAsset, so Load<AudioClip>
            // yields null through the as cast; Unity loads the typed asset.
            return new TextAsset(data) { name = Path.GetFileName(path) };
        }

        /// <summary>
        /// Unloads nothing and hands back an operation that is already done, where Unity frees
        /// unused assets over time.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
