/*
 * Runs the start program from its first scene. One test uses the repository's content folder as it
 * is; the others edit a private copy from ContentCopy and hand it to HostRun or Player, so the
 * shared folder is left unchanged. RepoRoot finds that folder by walking up from the test
 * binaries, and CopyDir copies it tree and files.
 */
using System.IO;
using Xunit;

public class InitSceneTests
{
    [Fact]
    public void FetchesContentThenWaitsForTouchAndLoadsLicenceScene()
    {
        string output = HostRun.Run(HostRun.NewDataDir(), "wait 4; show; wait 0.5; show; tap; wait 1; show");
        Assert.Contains("GET /CheatDefinition.xml", output);
        Assert.Contains("GET /KartRiderRush.xml", output);
        Assert.Contains("GET /1.0/AssetList.xml", output);
        Assert.Contains("GET /1.0/TrackDefinition.xml", output);
        Assert.Contains("PushMe  SpriteText  \"Touch the screen to start\"", output);
        Assert.Contains("scene: track_eula", output);
    }

    [Fact]
    public void OutdatedClientEndsInVersionErrorBox()
    {
        string content = ContentCopy();
        string version = Path.Combine(content, "KartRiderRush.xml");
        // Raising both Min and Max to 2.0.0 puts the running client below the allowed range. The
        // asserts then expect no asset list request and a version message in place of the licence
        // scene.
        File.WriteAllText(version, File.ReadAllText(version).Replace("<Min>1.0.0</Min>", "<Min>2.0.0</Min>").Replace("<Max>1.0.0</Max>", "<Max>2.0.0</Max>"));
        string output = HostRun.Run(HostRun.NewDataDir(), "wait 3; tap; wait 1; show", content);
        Assert.DoesNotContain("GET /1.0/AssetList.xml", output);
        Assert.Contains("msgBox(Clone)/message  SpriteText  \"A new version of the game is out.", output);
        Assert.DoesNotContain("scene: track_eula", output);
    }

    /// <summary>A phone whose locale writes decimals with a comma reads the version file all the same.</summary>
    [Fact]
    public void CommaDecimalLocaleStillReadsTheVersionsAndStarts()
    {
        string output = HostRun.Run(HostRun.NewDataDir(), "wait 4; show; wait 0.5; show; tap; wait 1; show", culture: "fr_FR.UTF-8");
        Assert.Contains("PushMe  SpriteText  \"Touch the screen to start\"", output);
        Assert.Contains("scene: track_eula", output);
    }

    /// <summary>The version file comes back empty at first: it is asked for again until it has a body.</summary>
    [Fact]
    public void EmptyVersionFileIsAskedForAgain()
    {
        string content = ContentCopy();
        string version = Path.Combine(content, "KartRiderRush.xml");
        string body = File.ReadAllText(version);
        File.WriteAllText(version, "");
        using (Player p = new Player("device-0001", content: content))
        {
            p.Type("wait 3");
            // Until waits for two requests for the version file while it is still empty, which
            // shows the request is repeated. Only then is the body written back.
            Assert.True(p.Until("GET /KartRiderRush.xml", 2));
            File.WriteAllText(version, body);
            p.Type("wait 3; show; wait 0.5; show");
            Assert.True(p.Until("PushMe  SpriteText  \"Touch the screen to start\""));
        }
    }

    internal static string RepoRoot()
    {
        DirectoryInfo d = new DirectoryInfo(System.AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(d.FullName, "content"))) d = d.Parent;
        return d.FullName;
    }

    /// <summary>A copy of the content folder, for a test to change.</summary>
    internal static string ContentCopy()
    {
        string content = Path.Combine(HostRun.NewDataDir(), "content");
        CopyDir(Path.Combine(RepoRoot(), "content"), content);
        return content;
    }

    internal static void CopyDir(string from, string to)
    {
        // Subfolders are created before any file is copied, so every copy finds its target folder.
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(from, to));
        // The target root is created even when the source has no subfolders, a case the loop above
        // does not cover.
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            File.Copy(file, file.Replace(from, to), true);
    }
}
