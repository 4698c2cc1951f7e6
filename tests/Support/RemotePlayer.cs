/*
 * Runs a second game as a child dotnet process with the shared API address and a fresh profile.
 * Each Run writes one command to stdin and collects stdout up to a marker line.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

/// <summary>
/// 第二位玩家：另一个进程里的启动程序（另一台设备），用键入的命令操作
/// </summary>
public class RemotePlayer : IDisposable
{
    /// <summary>
    /// After every command, a click on a nonexistent object is sent; its "no active __end__" reply
    /// marks where that command's output ends.
    /// </summary>
    const string End = "click __end__.x";
    readonly Process process;

    public RemotePlayer()
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = Encoding.UTF8,
        };
        info.Environment["GAME_API"] = GameSession.Server.Prefix;
        info.Environment["GAME_PROFILE"] = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        process = Process.Start(info);
        Run("wait 0.1");
    }

    /// <summary>运行一条命令，返回它和其间的日志输出</summary>
    public string Run(string command)
    {
        process.StandardInput.WriteLine(command);
        process.StandardInput.WriteLine(End);
        process.StandardInput.Flush();
        StringBuilder sb = new StringBuilder();
        string line;
        // The read also stops at end of stream if the process has exited.
        while ((line = process.StandardOutput.ReadLine()) != null && line != "no active __end__")
        {
            sb.AppendLine(line);
        }
        return sb.ToString();
    }

    public void Dispose()
    {
        process.StandardInput.WriteLine("quit");
        process.StandardInput.Flush();
        // Allows 10 seconds for quit to take effect before killing the process.
        if (!process.WaitForExit(10000)) process.Kill();
    }
}
