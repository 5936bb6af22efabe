// The start: plays the game on the engine stand-in (settings, first scene, frames, taps on handlers by name).
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
    static string writtenBaseUrl;

    // Applies the settings, registers the scene table and loads the first scene.
    public static void Start(string firstScene = "Preloader")
    {
        writtenBaseUrl ??= RALVENIXGameConstants.BASE_URL;
        RALVENIXGameConstants.BASE_URL = writtenBaseUrl;
        string server = Environment.GetEnvironmentVariable("GAME_SERVER");
        if (!string.IsNullOrEmpty(server))
        {
            // The game's servers are reached through the stand-in server (see README).
            RALVENIXGameConstants.BASE_URL = server.TrimEnd('/');
            WebRequest.DefaultWebProxy = new WebProxy(server);
        }
        SceneManager.BuildScenes = SceneTable.Scenes;
        SceneManager.SceneBuilder = SceneTable.Build;
        SceneManager.LoadScene(firstScene);
        Step();
    }

    static readonly string[] Queues = { ThreadedWWWManager.NAME_GENERAL, ThreadedWWWManager.NAME_ASSET_DOWNLOAD_ASSET_DOWNLOAD_HELPER, ThreadedWWWManager.NAME_CONTEST_DATA_DOWNLOADING_CONTENT, ThreadedWWWManager.NAME_IMG_DOWNLOADER_ONLINE_API_HELPER };

    // One frame; while web requests (the engine's and the game's queued ones) are in flight the frame waits for them,
    // so a download takes no game time.
    static void Step()
    {
        Runtime.Step();
        for (int i = 0; i < 5000 && (Volatile.Read(ref Runtime.pendingRequests) > 0 || Queues.Any(Sending)); i++) Thread.Sleep(2);
    }

    static bool Sending(string queue) => ThreadedWWWManager.instance != null && ThreadedWWWManager.instance.GetQueueWithName(queue).isSending;

    public static void Wait(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Ceiling(seconds / Runtime.FrameTime));
        for (int i = 0; i < frames && !Application.IsQuitting; i++) Step();
    }

    // A tap: calls the public handler `method` of the first live script of type `script`, then runs one frame.
    // `Script@KEY` picks the script on the object named KEY or showing the text KEY, else the KEY-th one (from 0);
    // a `method` that names an event field of the script (Button.onClick) raises it.
    public static object Press(string script, string method, params string[] args)
    {
        Component target = Find(script);
        if (target == null) throw new ArgumentException("no live script " + script);
        if (target.GetType().GetField(method)?.GetValue(target) is UnityEngine.Events.UnityEvent tap && args.Length == 0)
        {
            tap.Invoke();
            Step();
            return null;
        }
        MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length)
            ?? throw new ArgumentException("no public handler " + script + "." + method + " with " + args.Length + " argument(s)");
        object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        object result = m.Invoke(m.IsStatic ? null : target, values);
        if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
        Step();
        return result;
    }

    // Opens a scene of the scene table by name, as the only one loaded (the Preloader's lasting objects stay).
    public static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Step();
    }

    // A tap on the IMGUI button with this label (GUI.Button) during the next frame.
    public static void Tap(string label)
    {
        GUI.PressButton(label);
        Step();
    }

    public static Component Find(string script)
    {
        string[] parts = script.Split('@', 2);
        var all = GameObject.AllLive().SelectMany(g => g.components).Where(c => !c.destroyed && c.GetType().Name == parts[0]).ToList();
        if (parts.Length == 1) return all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault();
        var shown = all.Where(c => c.gameObject.activeInHierarchy).ToList();
        return shown.FirstOrDefault(c => c.gameObject.name == parts[1])
            ?? shown.FirstOrDefault(c => c.gameObject.GetComponentsInChildren<UnityEngine.UI.Text>().Any(t => t.text == parts[1]))
            ?? (int.TryParse(parts[1], out int n) && n >= 0 && n < shown.Count ? shown[n] : null);
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(string)) return arg;
        if (type == typeof(GameObject)) return GameObject.AllLive().FirstOrDefault(g => g.name == arg);
        if (typeof(Component).IsAssignableFrom(type)) return GameObject.AllLive().FirstOrDefault(g => g.name == arg)?.GetComponent(type);
        if (type.IsEnum) return Enum.Parse(type, arg);
        return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string Scenes()
    {
        return string.Join("\n", SceneManager.AllRoots().GroupBy(g => g.scene.name).Select(s =>
            s.Key + (s.Key == SceneManager.GetActiveScene().name ? " (active)" : "") + ": " +
            string.Join(", ", s.Select(g => g.name + "[" + string.Join(" ", g.components.OfType<MonoBehaviour>().Select(c => c.GetType().Name)) + "]"))));
    }
}
