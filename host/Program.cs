// The start program: starts the stand-in servers, loads the first scene and runs the frame loop,
// taking one typed command a line from standard input (see README).
using System;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        GameHost host = new GameHost(null);
        host.Start();
        Console.WriteLine("Game started. Commands: show, tap, press PATH, type PATH TEXT, native OBJECT METHOD [ARG], wait N, quit");
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) host.Enqueue(line);
            host.Enqueue("quit");
        });
        reader.IsBackground = true;
        reader.Start();
        host.RunUntilQuit();
        host.Stop();
        return 0;
    }
}
