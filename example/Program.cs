// The start: does Unity's part of loading a scene, then hands over to the engine stand-in's player.
// Default: the game's start scene (one object carrying ServerMag, TimeMag and GameScripte). With the
// argument "share": the share demo scene (one object with SocialDemo). Unless UNITY_SERVER is set or
// "--offline" is given, the server stand-in (stubs/Server) is started on this machine first, the
// game is pointed at it, and it is stopped when the game ends.
using System;
using System.Diagnostics;
using System.IO;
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

    static IDisposable onTerm; // a kill of the game (SIGTERM skips ProcessExit) stops the server too

    static void StartServer()
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Server.dll"));
        info.ArgumentList.Add("--port");
        info.ArgumentList.Add("0"); // a free port: the server names it in its first line
        if (Environment.GetEnvironmentVariable("SERVER_UPDATE_DIR") == null)
            info.Environment["SERVER_UPDATE_DIR"] = Path.Combine(AppContext.BaseDirectory, "update");
        Process server = Process.Start(info);
        Action stop = () => { try { server.Kill(true); } catch { } };
        AppDomain.CurrentDomain.ProcessExit += (s, e) => stop();
        onTerm = System.Runtime.InteropServices.PosixSignalRegistration.Create(System.Runtime.InteropServices.PosixSignal.SIGTERM, c => stop());
        string line;
        while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("server listening")) Console.Error.WriteLine(line);
        new System.Threading.Thread(() => { for (string l; (l = server.StandardOutput.ReadLine()) != null;) Console.Error.WriteLine(l); }) { IsBackground = true }.Start();
        if (line == null) throw new Exception("the server stand-in did not start");
        Environment.SetEnvironmentVariable("UNITY_SERVER", line.Substring(line.IndexOf("http")));
    }
}
