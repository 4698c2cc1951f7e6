/*
 * Simulates a fresh device launch in this process. Each construction resets the engine and
 * restores the game assembly's static fields to their first-seen values. It then points the game
 * at an API server and a profile folder through environment variables and boots it. The API and
 * room servers start lazily, once per test process, and write to ServerLog, which tests search.
 * Wait advances only local game time, while Together and Until also step remote players and sleep
 * in real time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GameServer;
using UnityEngine;

/// <summary>
/// 一次"开机"：新的资料夹（一台设备）、清空的引擎与游戏静态数据，经启动程序载入 SignScene；
/// 命令与玩家键入的相同。服务器替身在同一进程里运行，所有测试共用。
/// </summary>
public class GameSession
{
    public const int ApiPort = 5181;
    public static readonly StringWriter ServerLog = new StringWriter();
    static ApiServer server;
    static RoomServer rooms;

    /// <summary>房间与匹配服务器（客户端的端口固定为 30001）</summary>
    public static RoomServer Rooms
    {
        get
        {
            if (rooms == null)
            {
                // The synchronized writer serializes log writes that may come from other threads
                // while tests read ServerLog.
                rooms = new RoomServer(30001, TextWriter.Synchronized(ServerLog));
                rooms.Start();
            }
            return rooms;
        }
    }
    static Dictionary<FieldInfo, object> statics;

    public static ApiServer Server
    {
        get
        {
            if (server == null)
            {
                server = new ApiServer(ApiPort, "1.0.0.004", null, TextWriter.Synchronized(ServerLog));
                server.Start();
            }
            return server;
        }
    }

    public readonly string Profile;

    public GameSession(string profile = null, bool withServer = true, string api = null)
    {
        // Touching Server starts the API server if needed before its Prefix is read below.
        if (withServer) _ = Server;
        Profile = profile ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        // The engine and statics are reset before the environment is set and Host.Boot runs, so
        // the boot starts from clean state.
        Engine.Reset();
        RestoreStatics();
        Environment.SetEnvironmentVariable("GAME_API", api ?? (withServer ? Server.Prefix : "http://127.0.0.1:9/commonapi/api/"));
        Environment.SetEnvironmentVariable("GAME_PROFILE", Profile);
        Host.Boot();
    }

    public string Run(string command) { return Host.Execute(command); }

    /// <summary>两台设备一起运行（真实时间里交换网络消息）</summary>
    public void Together(RemotePlayer other, float seconds, RemotePlayer third = null)
    {
        for (float t = 0; t < seconds; t += 0.25f)
        {
            Wait(0.25f);
            other?.Run("wait 0.25");
            third?.Run("wait 0.25");
            // Each 0.25-second game step also sleeps 40 ms of real time so network messages can
            // arrive; one second makes four rounds.
            System.Threading.Thread.Sleep(40);
        }
    }

    /// <summary>一起运行，直到条件成立（至多 seconds 秒的真实时间：网络与另一个进程按真实时间走）</summary>
    public void Until(System.Func<bool> done, RemotePlayer other = null, float seconds = 30, RemotePlayer third = null)
    {
        for (var clock = System.Diagnostics.Stopwatch.StartNew(); clock.Elapsed.TotalSeconds < seconds && !done();) Together(other, 0.25f, third);
        // On timeout, the failure message carries the last 600 characters of the server log.
        Xunit.Assert.True(done(), ServerLog.ToString().Substring(System.Math.Max(0, ServerLog.ToString().Length - 600)));
    }

    /// <summary>看完故事（四页）的新玩家</summary>
    public static GameSession AfterStory()
    {
        GameSession game = new GameSession().Home();
        for (int i = 0; i < 4; i++) game.Run("click StoryPanel.Click");
        return game;
    }

    /// <summary>看完故事、关掉签到的新玩家</summary>
    public static GameSession Player()
    {
        GameSession game = AfterStory();
        game.Run("click SignInPanel.ClosePanel");
        game.Wait(1.1f);
        return game;
    }

    /// <summary>游客登录，等到主页开始运行</summary>
    public GameSession Home()
    {
        Wait(1.1f);
        Run("click SignPanel.VisitorLogin");
        WaitFor("HomePageScene");
        Wait(1.1f);
        return this;
    }

    public string Show() { return Host.Execute("show"); }

    public string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    public void Wait(float seconds) { Host.Execute("wait " + seconds); }

    /// <summary>等到某个场景（至多 seconds 秒）</summary>
    public void WaitFor(string scene, float seconds = 15)
    {
        for (float t = 0; t < seconds && Scene != scene; t += 0.5f) Wait(0.5f);
        Xunit.Assert.Equal(scene, Scene);
    }

    public static string CodeFor(string phone)
    {
        MatchCollection m = Regex.Matches(ServerLog.ToString(), "verification code for " + phone + ": (\\d+)");
        // Takes the last match so a resend yields the newest code. Throws if no code was logged
        // for the number.
        return m[m.Count - 1].Groups[1].Value;
    }

    /// <summary>把游戏程序集的静态字段还原成第一次启动前的值（一个新进程的样子）</summary>
    static void RestoreStatics()
    {
        Assembly game = typeof(GlobalManager).Assembly;
        // On the first call, this runs each non-generic type's static constructor and skips any
        // type whose initializer throws. It then snapshots every static field that is neither
        // const nor readonly, because only those can be set back. Later calls only write the
        // snapshot back.
        if (statics == null)
        {
            statics = new Dictionary<FieldInfo, object>();
            foreach (Type t in game.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                try { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle); } catch (TypeInitializationException) { continue; }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly) statics[f] = Copy(f.GetValue(null));
                }
            }
        }
        // A copy is written each time so that changes made during a test never reach the snapshot.
        foreach (var pair in statics) pair.Key.SetValue(null, Copy(pair.Value));
    }

    static object Copy(object v)
    {
        //缓冲区（byte[]）不换：静态的流（NetPacket）可能包着它
        if (v is Array a && !(v is byte[])) return a.Clone();
        if (v is IList list && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), list);
        if (v is IDictionary d && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), d);
        return v;
    }
}

