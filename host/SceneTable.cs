// The scene table: what each engine scene would hold (root objects, their scripts, the inspector values they set).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
    // Scene names in build order (the build index is the position).
    public static readonly string[] Scenes =
    {
        "Preloader", "Intro", "MainMenu", "OfflineEventsLists", "Loading", "OnlineEventsLists", "OpponentSearch", "Ingame",
        "CompareScreen", "ScoreScene", "Voting", "Winner", "PopUp", "Profile", "MoreDesigns", "Settings", "Tutorial",
        "Rewards", "DailyReward", "PromotionPopUp", "AssetPurchase", "Store", "NoInternet", "AppRater",
        // The in-game test harnesses: no scene of the game loads them, `open` does.
        "ByteBufferTest", "EvreToWrapperTest"
    };

    static readonly List<GameObject> built = new List<GameObject>();

    // Array lengths that a scene gives, by "Script.field"; an array the table does not name is empty.
    static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>();

    public static void Build(string scene)
    {
        built.Clear();
        MethodInfo builder = typeof(SceneTable).GetMethod(scene, BindingFlags.Static | BindingFlags.NonPublic);
        builder?.Invoke(null, null);
        foreach (GameObject go in built.ToList())
            foreach (Component c in go.GetComponentsInChildren<Component>(true)) Fill(c);
    }

    // A root object of the scene being built, with its scripts.
    static GameObject Root(string name, params Type[] scripts)
    {
        var go = new GameObject(name, scripts);
        built.Add(go);
        return go;
    }

    static T Root<T>(string name = null) where T : Component
    {
        return Root(name ?? typeof(T).Name, typeof(T)).GetComponent<T>();
    }

    // A child object under parent, with its scripts.
    static GameObject Child(GameObject parent, string name, params Type[] scripts)
    {
        var go = new GameObject(name, scripts);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T Child<T>(Component parent, string name = null) where T : Component
    {
        return Child(parent.gameObject, name ?? typeof(T).Name, typeof(T)).GetComponent<T>();
    }

    // A prefab: a template outside every scene; Instantiate clones it into the scene.
    static GameObject Prefab(string name, params Type[] scripts)
    {
        var go = new GameObject(name, false);
        foreach (Type t in scripts) go.AddComponentSilently(t);
        built.Add(go);
        return go;
    }

    // Inactive child objects for the named fields (GameObject or component) of a script: what a scene keeps hidden
    // until the code shows it. "field:Name" names the object otherwise than the field (the name the code finds it by).
    static void Hidden(Component owner, params string[] fields)
    {
        foreach (string field in fields)
        {
            string[] parts = field.Split(':');
            FieldInfo f = owner.GetType().GetField(parts[0]);
            GameObject panel = f.FieldType == typeof(GameObject) ? Child(owner.gameObject, parts[parts.Length - 1])
                : Child(owner.gameObject, parts[parts.Length - 1], f.FieldType);
            panel.SetActive(false);
            f.SetValue(owner, f.FieldType == typeof(GameObject) ? panel : panel.GetComponent(f.FieldType));
        }
    }

    // A Text child that carries a MyGame.TextLocalize (the code sets its key).
    static Text Localized(Component owner, string name)
    {
        return Child(owner.gameObject, name, typeof(Text), typeof(MyGame.TextLocalize)).GetComponent<Text>();
    }

    static TextAsset Res(string path) { return (TextAsset)Resources.Load(path, typeof(TextAsset)); }

    static bool IsEngineType(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

    // Fields that a scene would have set and that are still null get fresh objects named after the field,
    // as serialized fields are never null in the engine (arrays and lists empty, strings "").
    static void Fill(Component c)
    {
        if (IsEngineType(c.GetType())) return;
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsNotSerialized || f.Name.Contains("k__BackingField")) continue;
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                object value = f.GetValue(c);
                if (value is Component component && component.gameObject == null) value = null;
                if (value != null) continue;
                arrayLengths.TryGetValue(t.Name + "." + f.Name, out int length);
                object fresh = Fresh(f.FieldType, f.Name, c.gameObject, length);
                if (fresh != null) f.SetValue(c, fresh);
            }
        }
    }

    static object Fresh(Type type, string name, GameObject owner, int length)
    {
        if (type == typeof(string)) return "";
        if (type.IsArray)
        {
            Type element = type.GetElementType();
            Array array = Array.CreateInstance(element, length);
            for (int i = 0; i < length; i++) array.SetValue(Fresh(element, name + "_" + i, owner, 0), i);
            return array;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
        if (!typeof(UnityEngine.Object).IsAssignableFrom(type))
            return type.IsClass && type.IsSerializable && type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null;
        if (!IsEngineType(type) || type.IsAbstract) return null;
        if (type == typeof(GameObject)) return Child(owner, name);
        if (typeof(Component).IsAssignableFrom(type)) return Child(owner, name, type).GetComponent(type);
        if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Texture)) return Resources.Load(name + ".png", type);
        if (type == typeof(TextAsset)) return new TextAsset("") { name = name };
        var asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
        asset.name = name;
        return asset;
    }
}
