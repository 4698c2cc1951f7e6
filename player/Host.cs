/*
 * The start: the host's part of Unity and the phone (not Unity's code). Boot reads the settings
 * and points the game at this machine, hooks the scene builder to SceneManager.sceneLoaded and
 * loads SignScene. Execute runs one typed command:
 *   show | click Type[#n].Method [args] | type Type[#n].field text
 *   pointer down|up|click|begindrag|drag|enddrag <object> | wait seconds | quit
 * Every command but show is followed by one frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Commands find scripts by class name through reflection and invoke them. Most commands then
/// advance one frame so their effects have run before the next command arrives.
/// </summary>
public static class Host
{
    /// <summary>设定：HTTP 接口地址、游戏服务器地址、资料夹</summary>
    public static string Setting(string name, string fallback)
    {
        // An empty variable counts as unset, so the fallback applies.
        string v = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(v) ? fallback : v;
    }

    public static void Boot()
    {
        // HOST is a private static field of ApiManager, so it can only be reached through
        // reflection with NonPublic and Static flags.
        typeof(ApiManager).GetField("HOST", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, Setting("GAME_API", "http://127.0.0.1:5080/commonapi/api/"));
        GlobalManager.serverIP = Setting("GAME_SERVER_IP", "127.0.0.1");
        // The relative "profile" directory is resolved against the working directory at the moment
        // Boot runs.
        Application.persistentDataPath = Setting("GAME_PROFILE", System.IO.Path.GetFullPath("profile"));
        // Removing the handler first keeps it from being attached twice if Boot runs again.
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
        // Loading the scene raises sceneLoaded, and the handler then builds that scene's objects.
        SceneManager.LoadScene("SignScene");
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode) { Scenes.Build(scene.name); }

    public static string Execute(string line)
    {
        // Empty entries are removed, so repeated spaces never produce blank words.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string result;
        switch (words[0])
        {
            case "show": return Show();
            case "wait":
                // wait runs the engine for the given seconds and returns directly, so it skips the
                // extra frame that follows the other commands.
                Engine.Run(float.Parse(words[1]));
                return "";
            case "click": result = Click(words[1], words.Skip(2).ToArray()); break;
            // The remaining words are rejoined with single spaces, so runs of spaces inside the
            // typed text collapse to one.
            case "type": result = Type(words[1], string.Join(" ", words.Skip(2))); break;
            case "pointer": result = Pointer(words[1], string.Join(" ", words.Skip(2))); break;
            default: return "unknown command: " + words[0];
        }
        // The single step runs after click, type or pointer, so whatever the handler changed is
        // processed before the next command.
        Engine.Step();
        return result;
    }

    /// <summary>当前场景与所有可见文字（按物体路径）</summary>
    static string Show()
    {
        StringBuilder sb = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            // isActiveAndEnabled excludes disabled Text components, and texts that are empty are
            // skipped.
            if (t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text)) sb.Append(Path(t.transform)).Append(": ").Append(t.text).Append('\n');
        }
        return sb.ToString();
    }

    public static string Path(Transform t)
    {
        // The path is built from the root down, for example "UI/pages/CombatPanel".
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    /// <summary>按类名（可带 #序号）找到激活的脚本</summary>
    public static MonoBehaviour Find(string spec)
    {
        string[] parts = spec.Split('#');
        // "#n" is a zero-based index among the matches, so "PlayerController#1" picks the second
        // match.
        int index = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
            .Where(m => m.isActiveAndEnabled && IsType(m.GetType(), parts[0])).ElementAtOrDefault(index);
    }

    static bool IsType(System.Type t, string name)
    {
        // Base types are walked as well, so a base class name also matches its subclasses.
        for (; t != null; t = t.BaseType) if (t.Name == name) return true;
        return false;
    }

    /// <summary>按钮也能打开未激活的面板：没有激活的就找场景里未激活的那个</summary>
    static MonoBehaviour FindForButton(string spec)
    {
        // The fallback also searches inactive objects but skips anything whose root is named
        // "Prefabs", so templates are never clicked.
        return Find(spec) ?? Resources.FindObjectsOfTypeAll<MonoBehaviour>()
            .Where(m => IsType(m.GetType(), spec) && m.transform.root.name != "Prefabs").FirstOrDefault();
    }

    static string Click(string target, string[] args)
    {
        // Splitting at the last dot makes the text after it the method name and everything before
        // it the script spec.
        int dot = target.LastIndexOf('.');
        MonoBehaviour mb = FindForButton(target.Substring(0, dot));
        if (mb == null) return "no active " + target.Substring(0, dot);
        string name = target.Substring(dot + 1);
        MethodInfo m = mb.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
        if (m == null) return "no method " + target;
        // Each argument string is converted to the type of the parameter in the same position.
        object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        try
        {
            m.Invoke(mb, values);
        }
        catch (TargetInvocationException ex)
        {
            // An exception thrown inside the invoked method is logged and the command still
            // returns empty. Conversion errors above this point are not caught here.
            Debug.LogException(ex.InnerException);
        }
        return "";
    }

    static object Convert(string text, System.Type type)
    {
        // Enum arguments are given by member name or number.
        if (type.IsEnum) return Enum.Parse(type, text);
        return System.Convert.ChangeType(text, type);
    }

    static string Type(string target, string text)
    {
        int dot = target.LastIndexOf('.');
        MonoBehaviour mb = Find(target.Substring(0, dot));
        if (mb == null) return "no active " + target.Substring(0, dot);
        // GetField with no flags only sees public fields.
        FieldInfo f = mb.GetType().GetField(target.Substring(dot + 1));
        // A missing field, or a field that is not an InputField, gives the same message.
        if (!(f?.GetValue(mb) is InputField input)) return "no input field " + target;
        input.text = text;
        return "";
    }

    /// <summary>
    /// ExecuteHierarchy sends the event to the object and then up through its parents until one
    /// handles it. It returns the object that handled it, or null.
    /// </summary>
    static readonly Dictionary<string, Func<GameObject, PointerEventData, GameObject>> pointers = new Dictionary<string, Func<GameObject, PointerEventData, GameObject>>
    {
        ["down"] = (g, e) => ExecuteEvents.ExecuteHierarchy(g, e, ExecuteEvents.pointerDownHandler),
        ["up"] = (g, e) => ExecuteEvents.ExecuteHierarchy(g, e, ExecuteEvents.pointerUpHandler),
        ["click"] = (g, e) => ExecuteEvents.ExecuteHierarchy(g, e, ExecuteEvents.pointerClickHandler),
        ["begindrag"] = (g, e) => ExecuteEvents.ExecuteHierarchy(g, e, ExecuteEvents.beginDragHandler),
        ["drag"] = (g, e) => ExecuteEvents.ExecuteHierarchy(g, e, ExecuteEvents.dragHandler),
        ["enddrag"] = (g, e) => ExecuteEvents.ExecuteHierarchy(g, e, ExecuteEvents.endDragHandler),
    };

    /// <summary>触摸某个物体（名称或路径）</summary>
    static string Pointer(string kind, string target)
    {
        // GameObject.Find only finds active objects, and accepts either a name or a path.
        GameObject go = GameObject.Find(target);
        if (go == null) return "no active object " + target;
        if (!pointers.TryGetValue(kind, out var send)) return "unknown pointer " + kind;
        // The pointer position is set to the object's position, so handlers that read the mouse
        // position see the touched object.
        Input.mousePosition = go.transform.position;
        //格子、图标都不是可选中的控件，事件系统里没有选中的物体
        return send(go, new PointerEventData { pointerEnter = go }) == null ? "no handler on " + target : "";
    }
}
