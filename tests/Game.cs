// Runs the start (example/) as a player would: its own data folder, unpaced frames, typed commands
// on standard input. Offline unless a server address is given.
using System;
using System.Diagnostics;
using System.IO;

public sealed class GameRun
{
    public string Screen;   // what the player printed (screen commands)
    public string Log;      // Debug output

    public static string NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "catgame-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static GameRun Play(string dataFolder, string commands, string server = null, params string[] args)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GameStart.dll"));
        if (server == null) info.ArgumentList.Add("--offline");
        foreach (string a in args) info.ArgumentList.Add(a);
        info.Environment["UNITY_DATA_PATH"] = dataFolder;
        info.Environment["UNITY_UNPACED"] = "1";
        if (server != null) info.Environment["UNITY_SERVER"] = server;
        using Process p = Process.Start(info);
        var err = p.StandardError.ReadToEndAsync();
        var outp = p.StandardOutput.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
        p.StandardInput.Close();
        if (!p.WaitForExit(120000)) { p.Kill(true); throw new TimeoutException(err.Result); }
        return new GameRun { Screen = outp.Result, Log = err.Result };
    }
}
