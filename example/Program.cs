// The start: does Unity's part of loading a scene, then hands over to the engine stand-in's player.
// Default: the game's start scene (one object carrying ServerMag, TimeMag and GameScripte). With the
// argument "share": the share demo scene (one object with SocialDemo). Unless UNITY_SERVER is set or
// "--offline" is given, the server stand-in (stubs/Server) is started on this machine first, the
// game is pointed at it, and it is stopped when the game ends.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        if (Array.IndexOf(args, "--offline") < 0 && Environment.GetEnvironmentVariable("UNITY_SERVER") == null)
            StartServer();
        if (Array.IndexOf(args, "share") >= 0)
        {
            new GameObject("SocialDemo").AddComponent<SocialDemo>();
        }
        else
        {
            GameObject scene = new GameObject("GameRoot");
            scene.AddComponent<ServerMag>();
            scene.AddComponent<TimeMag>();
            scene.AddComponent<GameScripte>();
        }
        Player.Run(Console.In, Console.Out);
    }

    static void StartServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Server.dll"));
        info.ArgumentList.Add("--port");
        info.ArgumentList.Add(port.ToString());
        if (Environment.GetEnvironmentVariable("SERVER_UPDATE_DIR") == null)
            info.Environment["SERVER_UPDATE_DIR"] = Path.Combine(AppContext.BaseDirectory, "update");
        Process server = Process.Start(info);
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { server.Kill(true); } catch { } };
        string line;
        while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("server listening")) Console.Error.WriteLine(line);
        new System.Threading.Thread(() => { for (string l; (l = server.StandardOutput.ReadLine()) != null;) Console.Error.WriteLine(l); }) { IsBackground = true }.Start();
        Environment.SetEnvironmentVariable("UNITY_SERVER", "http://127.0.0.1:" + port);
    }
}
