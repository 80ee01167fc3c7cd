using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

/// <summary>
/// A start program kept running, for tests where two players meet: commands are typed one batch at
/// a time, and Until waits for a text in what it printed and in the game's log.
/// </summary>
public sealed class Player : IDisposable
{
    readonly Process p;
    readonly StringBuilder all = new StringBuilder();

    public readonly string DataDir = HostRun.NewDataDir();

    /// <summary>device: the phone's id; gameServer: the port of another player's game server (null: its own); content: another content folder.</summary>
    public Player(string device, string gameServer = null, Action<string> prepare = null, string content = null)
    {
        if (prepare != null) prepare(DataDir);
        ProcessStartInfo psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
        };
        psi.Environment["KART_DATA"] = DataDir;
        psi.Environment["KART_DEVICE"] = device;
        if (gameServer != null) psi.Environment["KART_GAMESERVER_PORT"] = gameServer;
        if (content != null) psi.Environment["KART_CONTENT"] = content;
        p = Process.Start(psi);
        p.OutputDataReceived += (s, e) => { if (e.Data != null) lock (all) all.AppendLine(e.Data); };
        p.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (all) all.AppendLine(e.Data); };
        p.BeginOutputReadLine();
        p.BeginErrorReadLine();
    }

    public string Output { get { lock (all) return all.ToString(); } }

    public Player Type(string commands)
    {
        p.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
        p.StandardInput.Flush();
        return this;
    }

    /// <summary>Waits until the output holds text (counted from the start of the run) times; false after 60 s.</summary>
    public bool Until(string text, int times = 1)
    {
        for (int i = 0; i < 600; i++)
        {
            string o = Output;
            int n = 0;
            for (int at = o.IndexOf(text); at >= 0; at = o.IndexOf(text, at + 1)) n++;
            if (n >= times) return true;
            Thread.Sleep(100);
        }
        return false;
    }

    public void Dispose()
    {
        try { p.StandardInput.Write("quit\n"); p.StandardInput.Close(); } catch (IOException) { }
        if (!p.WaitForExit(20000)) p.Kill();
    }
}
