/*
 * Runs the game through scripted sessions and checks what it prints: the terms page it fetches,
 * which asset bundles it downloads, the download counter and the scene it changes to. HostRun.Run
 * plays a whole script over one data folder and returns the output. A Player runs a game the test
 * can keep typing into and wait on, so it can change the served content partway through a run. The
 * last test instead calls the client's NativeHelper and RushNetworkController directly in this
 * process, against a GameServer it starts.
 */
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class EulaSceneTests
{
    /// <summary>
    /// Waits four seconds, taps once and waits one second; the first run of each scripted test
    /// begins with it.
    /// </summary>
    const string Start = "wait 4; tap; wait 1; ";
    /// <summary>
    /// Thirty rounds of a 0.04-second wait and a screen dump cover about 1.2 seconds at short
    /// steps, so short-lived text such as the download counter is caught in the output.
    /// </summary>
    static readonly string EveryFrame = string.Concat(Enumerable.Repeat("wait 0.04; show; ", 30));

    /// <summary>
    /// The same layout Application.persistentDataPath gives, taken under the run's own data folder.
    /// </summary>
    static string Bundles(string dataDir) { return Path.Combine(dataDir, "persistent", "assetbundles"); }

    [Fact]
    public void AgreeDownloadsTheNewBundleThenChangesToMenu()
    {
        string data = HostRun.NewDataDir();
        Directory.CreateDirectory(Bundles(data));
        // Seeds kart_solo with the content's own copy, so that only track_village is left to
        // fetch; the test then expects the counter to read (1/1) and no request for kart_solo.
        File.Copy(Path.Combine(InitSceneTests.RepoRoot(), "content/assetbundles/3.5.7f6/android/kart_solo.assetbundle"), Path.Combine(Bundles(data), "kart_solo.assetbundle"));
        string output = HostRun.Run(data, Start + "show; press agree; " + EveryFrame + "wait 1; show");
        Assert.Contains("GET /config/eula/eula-1.0-ko.html", output);
        Assert.DoesNotContain("-> 404", output);
        Assert.Contains("WebViewObject/page  SpriteText  \"Terms of Service (1.0)", output);
        Assert.Contains("GET /assetbundles/3.5.7f6/android/track_village.assetbundle", output);
        Assert.DoesNotContain("kart_solo.assetbundle", output);
        Assert.Contains("_text  SpriteText  \"Downloading game data (1/1)\"", output);
        Assert.Contains("scene: track_menu", output);
    }

    [Fact]
    public void BundleNotMatchingItsMd5IsFetchedAgainAtEachStart()
    {
        string content = InitSceneTests.ContentCopy();
        // Appending bytes makes the served kart_solo differ from the bundle as listed, so the copy
        // the client writes never passes its check and is asked for again at the next start.
        File.AppendAllText(Path.Combine(content, "assetbundles/3.5.7f6/android/kart_solo.assetbundle"), "changed");
        string data = HostRun.NewDataDir();
        // Agrees through the phone's callback rather than by pressing the button, then waits for
        // the scene change.
        string first = HostRun.Run(data, Start + "native NativeHelper UserAgreeResult true; wait 2; show", content);
        Assert.Contains("GET /assetbundles/3.5.7f6/android/kart_solo.assetbundle", first);
        Assert.Contains("scene: track_menu", first);
        // Uses the same data folder: no terms request shows the agreement was kept, and (0/1) with
        // no track_village request shows that only kart_solo is fetched again.
        string second = HostRun.Run(data, "wait 4; tap; " + EveryFrame, content);
        Assert.DoesNotContain("GET /config/eula", second);
        Assert.Contains("GET /assetbundles/3.5.7f6/android/kart_solo.assetbundle", second);
        Assert.DoesNotContain("track_village.assetbundle", second);
        Assert.Contains("_text  SpriteText  \"Downloading game data (0/1)\"", second);
        Assert.Contains("scene: track_menu", second);
    }

    /// <summary>A bundle the server fails to send is not written: it is asked for again until it comes.</summary>
    [Fact]
    public void BundleTheServerFailsToSendIsFetchedAgainNotWritten()
    {
        string content = InitSceneTests.ContentCopy();
        string served = Path.Combine(content, "assetbundles/3.5.7f6/android/track_village.assetbundle");
        byte[] bundle = File.ReadAllBytes(served);
        File.Delete(served);
        // A running Player is needed here because the test must put the bundle back while the game
        // is still asking for it.
        using (Player p = new Player("device-0001", content: content))
        {
            p.Type(Start + "press agree; wait 2");
            Assert.True(p.Until("track_village.assetbundle -> 404", 2));
            Assert.False(File.Exists(Path.Combine(Bundles(p.DataDir), "track_village.assetbundle")));
            // Restores the served bytes; the next request then succeeds, and the file written must
            // equal them byte for byte.
            File.WriteAllBytes(served, bundle);
            p.Type("wait 2; show");
            Assert.True(p.Until("scene: track_menu"));
            Assert.Equal(bundle, File.ReadAllBytes(Path.Combine(Bundles(p.DataDir), "track_village.assetbundle")));
        }
    }

    /// <summary>The phone's answer on the terms page decides the login: the client sends
    /// EulaAgreed in its LoginPacket and the game server refuses a player who declined.</summary>
    [Fact]
    public void DeclinedTermsAreRefusedAtLoginAgreedAreLetIn()
    {
        // A fresh DataRoot gives this in-process run its own PlayerPrefs and server user file.
        Application.DataRoot = HostRun.NewDataDir();
        GameServer server = new GameServer(Path.Combine(Application.DataRoot, "users.json")) { Log = TextWriter.Null }.Start();
        iOSUtil.RushServerName = "127.0.0.1";
        iOSUtil.RushServerPort = server.Port;
        KartOptions.Instance.DefaultUserSN = "eula-player";
        NativeHelper phone = new GameObject("NativeHelper").AddComponent<NativeHelper>();
        foreach (bool agree in new[] { false, true })
        {
            // Declines first and then agrees on the same NativeHelper, so each login carries the
            // answer just given.
            phone.UserAgreeResult(agree ? "true" : "false");
            // Starts bIsLogin at the opposite of the expected result, so the loop below stops only
            // once the login answer changes it.
            iOSUtil.bIsLogin = !agree;
            RushNetworkController.Instance.Request(CMDMESSAGE.LOG_IN, 0);
            // Allows at most 150 frames with 20 ms sleeps each, about three seconds, for the login
            // reply.
            for (int i = 0; i < 150 && iOSUtil.bIsLogin != agree; i++) { Engine.Frame(); Thread.Sleep(20); }
            Assert.Equal(agree, iOSUtil.bIsLogin);
        }
    }
}
