/*
 * Starts host.dll under dotnet as a child process, passing the data folder and any optional
 * settings as environment variables. It feeds a whole command script on standard input and returns
 * what the program printed. NewDataDir gives each run its own empty folder under the temp path.
 */
using System;
using System.Diagnostics;
using System.IO;

/// <summary>Runs the start program as a player does: typed commands in, what it prints out.</summary>
public static class HostRun
{
    public static string NewDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "kart-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>What the start program printed; with withLog, the game's log (standard error) after it; culture: the phone's locale.</summary>
    public static string Run(string dataDir, string commands, string contentDir = null, bool withLog = false, int gameServerPort = 0, string culture = null)
    {
        ProcessStartInfo psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        psi.Environment["KART_DATA"] = dataDir;
        if (contentDir != null) psi.Environment["KART_CONTENT"] = contentDir;
        if (gameServerPort != 0) psi.Environment["KART_GAMESERVER_PORT"] = gameServerPort.ToString();
        if (culture != null) psi.Environment["LC_ALL"] = culture;
        using (Process p = Process.Start(psi))
        {
            System.Text.StringBuilder log = new System.Text.StringBuilder();
            // Standard error is read asynchronously even when withLog is false. This keeps a full
            // error pipe from stalling the child while standard output is read to its end.
            p.ErrorDataReceived += (s, e) => { if (withLog && e.Data != null) lock (log) log.AppendLine(e.Data); };
            p.BeginErrorReadLine();
            // Each "; " becomes a newline, so "wait 4; tap" is two lines. A closing quit is always
            // added, and closing the input marks the end of the script.
            p.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            if (!p.WaitForExit(120000)) p.Kill();
            p.WaitForExit();
            lock (log) return output + log;
        }
    }
}
