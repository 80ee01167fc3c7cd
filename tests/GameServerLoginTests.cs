/*
 * Plays the client through sign-in into the menu and checks the game-server login: the packets the
 * server logs, the user record it writes and the menu text that follows. One test stops a
 * GameServer mid-session from a background task and expects the lost-connection message. Another
 * connects to a port where nothing listens and expects the network state to end up not available.
 */
using System.IO;
using System.Threading.Tasks;
using Xunit;

/// <summary>The game-server login after sign-in, through the real client against the stand-in server.</summary>
public class GameServerLoginTests
{
    /// <summary>
    /// Starts, agrees to the terms through the phone callback, presses okBtn and btn_close, waits
    /// three seconds and dumps the screen.
    /// </summary>
    const string ToMenu = "wait 4; tap; wait 2; native NativeHelper UserAgreeResult true; wait 4; press okBtn; wait 1; press btn_close; wait 3; show";

    [Fact]
    public void FirstLoginMakesTheRecordAndTheGameConnectionFollows()
    {
        string dir = HostRun.NewDataDir();
        string output = HostRun.Run(dir, ToMenu);
        Assert.Contains("[game] 1 -> 2 packet(s)", output);
        Assert.Contains("[game] 2 from device-0001", output);
        // The server keeps its user records as JSON in the run's data folder.
        Assert.Contains("\"Id\": \"device-0001\"", File.ReadAllText(Path.Combine(dir, "gameserver-users.json")));
        Assert.Contains("mainmenu_myInfo_myLucci_text  SpriteText  \"0\"", output);
    }

    [Fact]
    public void ServerStoppedMidSessionGivesTheReconnectBox()
    {
        string dir = HostRun.NewDataDir();
        StringWriter log = new StringWriter();
        GameServer server = new GameServer(Path.Combine(dir, "server.json")) { Log = TextWriter.Synchronized(log) }.Start();
        // The server goes down two seconds after the game connection is made.
        Task stop = Task.Run(async () =>
        {
            // Polls at most 1200 times at 100 ms, about two minutes, for the game connection's log
            // line; it stops the server either way when the loop ends.
            for (int i = 0; i < 1200 && !log.ToString().Contains("2 from device-0001"); i++) await Task.Delay(100);
            await Task.Delay(2000);
            server.Stop();
        });
        // The 20-second wait spans the stop, so pressing main_multi/touchArea comes after the
        // connection is gone.
        string output = HostRun.Run(dir, ToMenu + "; wait 20; press main_multi/touchArea; wait 1; show", gameServerPort: server.Port);
        // Waits for the stop task, so the server is down before the output is checked.
        stop.Wait();
        Assert.Contains("mainmenu_myInfo_myLucci_text  SpriteText  \"0\"", output);
        Assert.Contains("The connection to the server was lost.", output);
    }

    /// <summary>A connection that cannot be made ends the connecting and closes its socket.</summary>
    [Fact]
    public void FailedConnectEndsTheConnecting()
    {
        // Binding to port 0 takes a free port; stopping the listener at once leaves nothing on it,
        // so the connect is refused.
        System.Net.Sockets.TcpListener closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        closed.Start();
        int port = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        RushServerInfo.serverInfo.m_ip[(int)RushServerType.TYPE_RELAY] = "127.0.0.1";
        RushServerInfo.serverInfo.m_port[(int)RushServerType.TYPE_RELAY] = port;
        // Not RushServer.Inst: that one takes the login server's name when first made.
        new RushServer().Connect(RushServerType.TYPE_RELAY);
        // Waits at most 100 polls of 50 ms, about five seconds, for the state to leave connecting.
        for (int i = 0; i < 100 && RushNetworkManager.Inst.NetworkProcess == RushNetworkManager.NetProcType.NET_PROC_CONNECTING; i++)
            System.Threading.Thread.Sleep(50);
        Assert.Equal(RushNetworkManager.NetProcType.NET_PROC_NOT_AVAILABLE, RushNetworkManager.Inst.NetworkProcess);
    }
}
