using System.IO;
using Xunit;

/// <summary>The game-server login after sign-in, through the real client against the stand-in server.</summary>
public class GameServerLoginTests
{
    const string ToMenu = "wait 4; tap; wait 2; native NativeHelper UserAgreeResult true; wait 4; press okBtn; wait 1; press btn_close; wait 3; show";

    [Fact]
    public void FirstLoginMakesTheRecordAndTheGameConnectionFollows()
    {
        string dir = HostRun.NewDataDir();
        string output = HostRun.Run(dir, ToMenu);
        Assert.Contains("[game] 1 -> 2 packet(s)", output);
        Assert.Contains("[game] 2 from device-0001", output);
        Assert.Contains("\"Id\": \"device-0001\"", File.ReadAllText(Path.Combine(dir, "gameserver-users.json")));
        Assert.Contains("mainmenu_myInfo_myLucci_text  SpriteText  \"0\"", output);
    }
}
