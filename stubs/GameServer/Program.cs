/*
 * Stand-in for the game's servers, not the real servers: reads the settings from the
 * environment, starts the HTTP account/rank API (ApiServer) and the TCP room/match server
 * (RoomServer), then runs until killed or until its stdin closes.
 *   GAME_SERVER_HTTP_PORT  HTTP port (default 5080)
 *   GAME_SERVER_TCP_PORT   TCP room/match port (default 30001, the port the client dials)
 *   GAME_SERVER_VERSION    GameVersion answered by Game/GameParameter (default 1.0.0.004)
 *   GAME_SERVER_DATA       JSON file keeping accounts, saves, names, invitations and ranks
 *                          (default: memory only)
 */
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main()
        {
            int httpPort = ReadInt("GAME_SERVER_HTTP_PORT", 5080);
            int tcpPort = ReadInt("GAME_SERVER_TCP_PORT", 30001);
            string version = Setting("GAME_SERVER_VERSION") ?? "1.0.0.004";
            string dataFile = Setting("GAME_SERVER_DATA");

            var api = new ApiServer(httpPort, version, dataFile, Console.Out);
            api.Start();
            Console.WriteLine($"HTTP API listening on {api.Prefix} (GameVersion {version}, data {dataFile ?? "in memory"})");

            var rooms = new RoomServer(tcpPort, Console.Out);
            rooms.Start();
            Console.WriteLine($"TCP room/match server listening on 127.0.0.1:{rooms.Port}");

            // Runs until killed; a stdin that is a pipe or terminal also stops it when closed.
            if (new FileInfo("/proc/self/fd/0").LinkTarget == "/dev/null")
                Thread.Sleep(Timeout.Infinite);
            Console.In.ReadToEnd();
            rooms.Stop();
            api.Stop();
        }

        static string Setting(string name)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? null : v;
        }

        static int ReadInt(string name, int fallback) => int.TryParse(Setting(name), out int v) ? v : fallback;
    }
}
