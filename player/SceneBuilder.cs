/*
 * The host's part that Unity's scene files do (a stand-in, not Unity's code): builds a scene's
 * objects from its scripts. Every serialized field of a script gets a blank placeholder: UI
 * components on child objects named after the field, sprites and clips named as the data names
 * them, the scene's one instance of a game script (or a new child where the scene holds several),
 * prefab templates under an inactive holder. Scenes.cs says per scene what its scene file would.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class SceneBuilder
{
    /// <summary>"Type.field" → the value the scene file gives (sizes, numbers, named sprites)</summary>
    public readonly Dictionary<string, Func<Component, object>> values = new Dictionary<string, Func<Component, object>>();
    /// <summary>"Type.field" → number of elements of an array or list</summary>
    public readonly Dictionary<string, int> sizes = new Dictionary<string, int>();
    /// <summary>"Type.field" holding a prefab (a template under the inactive holder)</summary>
    public readonly HashSet<string> prefabs = new HashSet<string>();
    /// <summary>"Type.field" that gets its own new object even when the scene already holds one of that type</summary>
    public readonly HashSet<string> own = new HashSet<string>();
    /// <summary>Type names (or "Type.field") whose objects start active / inactive against the default (panels start hidden)</summary>
    public readonly HashSet<string> shown = new HashSet<string>(), hidden = new HashSet<string>();
    /// <summary>Type name → components its object carries besides it</summary>
    public readonly Dictionary<string, Type[]> companions = new Dictionary<string, Type[]>();
    /// <summary>Type name → tag of its object</summary>
    public readonly Dictionary<string, string> tags = new Dictionary<string, string>();

    readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();
    readonly List<GameObject> roots = new List<GameObject>();
    public readonly Transform prefabRoot;

    public SceneBuilder()
    {
        GameObject holder = NewObject("Prefabs", null);
        holder.SetActive(false);
        prefabRoot = holder.transform;
    }

    public static GameObject NewObject(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>场景根物体（建好后才激活）</summary>
    public GameObject Root(string name)
    {
        GameObject go = NewObject(name, null);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    /// <summary>激活所有根物体：Awake、OnEnable 依次执行</summary>
    public void Finish()
    {
        foreach (GameObject go in roots) go.SetActive(true);
    }

    /// <summary>场景中该类脚本（已有则用已有的）</summary>
    public T Add<T>(Transform parent, string name = null) where T : Component
    {
        return Get<T>() ?? (T)Create(typeof(T), parent, name ?? typeof(T).Name);
    }

    /// <summary>场景中各类脚本的那一个</summary>
    public IEnumerable<Component> Shared { get { return shared.Values; } }

    /// <summary>场景中已有的该类脚本（没有则为 null）</summary>
    public T Get<T>() where T : Component
    {
        return shared.TryGetValue(typeof(T), out Component c) ? (T)c : null;
    }

    public Component Create(Type type, Transform parent, string name, bool register = true, string key = "")
    {
        GameObject go = NewObject(name, parent);
        bool game = type.Assembly != typeof(UnityEngine.Object).Assembly;
        if (hidden.Contains(key) || (game && (type.Name.EndsWith("Panel") ? !shown.Contains(type.Name) && !shown.Contains(key) : hidden.Contains(type.Name)))) go.SetActive(false);
        if (tags.TryGetValue(type.Name, out string tag)) go.tag = tag;
        foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true)) go.AddComponent(r.m_Type0);
        if (companions.TryGetValue(type.Name, out Type[] more)) foreach (Type t in more) go.AddComponent(t);
        Component c = go.AddComponent(type);
        if (game)
        {
            if (register && !shared.ContainsKey(type)) shared[type] = c;
            Fill(c);
        }
        return c;
    }

    static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) yield return f;
            }
        }
    }

    void Fill(Component c)
    {
        foreach (FieldInfo f in SerializedFields(c.GetType()))
        {
            string key = f.DeclaringType.Name + "." + f.Name;
            object v = values.TryGetValue(key, out var make) ? make(c) : Make(c, f.FieldType, key, f.Name);
            if (v != null) f.SetValue(c, v);
        }
    }

    object Make(Component owner, Type ft, string key, string name)
    {
        if (ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
        {
            Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
            if (!typeof(UnityEngine.Object).IsAssignableFrom(et)) return null;
            int n = sizes.TryGetValue(key, out int size) ? size : 0;
            IList list = ft.IsArray ? Array.CreateInstance(et, n) : (IList)Activator.CreateInstance(ft);
            for (int i = 0; i < n; i++)
            {
                object e = Make(owner, et, key + "[]", name + i);
                if (ft.IsArray) list[i] = e; else list.Add(e);
            }
            return list;
        }
        bool prefab = prefabs.Contains(key);
        Transform parent = prefab ? prefabRoot : owner.transform;
        if (ft == typeof(GameObject))
        {
            GameObject go = NewObject(name, parent);
            if (hidden.Contains(key)) go.SetActive(false);
            return go;
        }
        if (ft == typeof(Transform) || ft == typeof(RectTransform)) return NewObject(name, parent).transform;
        if (ft == typeof(Sprite)) return new Sprite(name);
        if (ft == typeof(AudioClip)) return new AudioClip(name);
        if (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract) return null;
        if (!prefab && !own.Contains(key) && !key.EndsWith("[]") && shared.TryGetValue(ft, out Component existing)) return existing;
        return Create(ft, parent, name, !prefab, key);
    }

    /// <summary>按数据命名的空白图片数组</summary>
    public static Func<Component, object> Sprites(IEnumerable<string> names)
    {
        return c => names.Select(n => new Sprite(n)).ToArray();
    }
}
