// Runs the start (example/) as a player would: its own data folder, unpaced frames, typed commands
// on standard input. Offline unless a server address is given.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public sealed class GameRun
{
    public const string OwnServer = "own";   // as the README's start: it starts its own server stand-in

    public string Screen;   // what the player printed (screen commands)
    public string Log;      // Debug output

    // One text per `screen` command of the game scene.
    public string[] Screens => Screen.Split("GameRoot\n").Skip(1).ToArray();

    public static string NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "catgame-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static GameRun Play(string dataFolder, string commands, string server = null, params string[] args) =>
        Play(dataFolder, commands, server, c => c, false, args);

    // typed: what is typed for each command when its turn comes (a code read off the server's
    // console, say); paced: frames at the clock's pace, as on a phone.
    public static GameRun Play(string dataFolder, string commands, string server, Func<string, string> typed, bool paced = false, params string[] args)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
            WorkingDirectory = dataFolder // the start's own server keeps its state here (./serverdata)
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GameStart.dll"));
        if (server == null) info.ArgumentList.Add("--offline");
        foreach (string a in args) info.ArgumentList.Add(a);
        info.Environment["UNITY_DATA_PATH"] = dataFolder;
        if (paced) info.Environment.Remove("UNITY_UNPACED"); else info.Environment["UNITY_UNPACED"] = "1";
        if (server != null && server != OwnServer) info.Environment["UNITY_SERVER"] = server;
        using Process p = Process.Start(info);
        var err = p.StandardError.ReadToEndAsync();
        var outp = p.StandardOutput.ReadToEndAsync();
        foreach (string c in (commands + "; quit").Split("; "))
        {
            p.StandardInput.WriteLine(typed(c));
            p.StandardInput.Flush();
        }
        p.StandardInput.Close();
        if (!p.WaitForExit(120000)) { p.Kill(true); throw new TimeoutException(err.Result); }
        return new GameRun { Screen = outp.Result, Log = err.Result };
    }
}

// A host on a loopback port that answers each request by its method, path and body with a status
// and a text, one connection a request; the paths asked for are kept.
public sealed class LoopbackHost : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    public readonly List<string> Paths = new List<string>();
    public string Url => "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;

    public LoopbackHost(Func<string, string, string, (int, string)> answer)
    {
        listener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                    using (TcpClient c = listener.AcceptTcpClient())
                    {
                        NetworkStream s = c.GetStream();
                        var r = new StreamReader(s, Encoding.Latin1); // one char a byte, so Content-Length counts chars
                        string[] line = r.ReadLine().Split(' ');
                        int length = 0;
                        for (string h; !string.IsNullOrEmpty(h = r.ReadLine());)
                            if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15));
                        char[] body = new char[length];
                        r.ReadBlock(body, 0, length);
                        string path = line[1].Split('?')[0];
                        lock (Paths) Paths.Add(path);
                        var (status, text) = answer(line[0], path, Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(body)));
                        byte[] bytes = Encoding.UTF8.GetBytes(text);
                        s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " Status\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n"));
                        s.Write(bytes);
                    }
            }
            catch (Exception) { } // stopped
        }) { IsBackground = true }.Start();
    }

    public void Dispose() => listener.Stop();
}
