/*
 * Runs the start program from the licence scene into sign-in and counts lines of the game's log,
 * which HostRun appends when withLog is set. The ID test registers an account before its first
 * run. It then runs twice on one folder, so the second run starts from whatever the first run
 * kept.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Sign-in in the menu scene, from the start program, up to the game-server login it sends.</summary>
public class SignInTests
{
    const string ToMenu = "wait 4; tap; wait 2; native NativeHelper UserAgreeResult true; wait 4; ";
    const string SentLogin = "[MenuScene.cs] Update : Login";

    /// <summary>
    /// Regex.Escape makes brackets and dots match literally; "[MenuScene.cs]" would otherwise be
    /// read as a character class.
    /// </summary>
    static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }

    /// <summary>What each `show` printed, in order.</summary>
    static string[] Shows(string output)
    {
        return Regex.Matches(output, @"scene: [\s\S]*?popups: [^\n]*").Select(m => m.Value).ToArray();
    }

    [Fact]
    public void IdSignInChecksFieldsAndPasswordIsKeptOnRestartAndSignsOutToGuest()
    {
        string dir = HostRun.NewDataDir();
        // Pointing AccountFile into the data folder puts the account that Join writes in the same
        // folder the runs use.
        NXMobilePlatform.AccountFile = Path.Combine(dir, "signin-accounts.txt");
        Assert.Null(NXMobilePlatform.Join("rider", "secret", "Rider One"));

        string first = HostRun.Run(dir, ToMenu + "press okBtn; wait 1; press btn_login; wait 1; "
            + "type textfield_id rider; type textfield_password wrong; press btn_login; wait 1; show; "
            + "press msgBox_nxmp(Clone)/okBtn; type textfield_password secret; press btn_login; wait 2; show", withLog: true);
        // Two presses of btn_login with both fields filled give two Login lines. Only one login
        // reaches the game server, because the wrong password stops before it.
        Assert.Equal(2, Count(first, "[NXMPLoginRegs.cs] Login\n"));
        Assert.Contains("msgBox_nxmp(Clone)/message  SpriteText  \"The ID or password is not correct.\"", Shows(first)[0]);
        Assert.Contains("[phone] UnitySendMessage(MenuScene, OnRegistPush, push-", first);
        Assert.Equal(1, Count(first, SentLogin));
        Assert.EndsWith("popups: none", Shows(first)[1]);

        string second = HostRun.Run(dir, "wait 4; tap; wait 4; show; press comp_cyletixBtn; show; press okBtn; wait 2; "
            + "press comp_cyletixBtn; show", withLog: true);
        string[] shows = Shows(second);
        Assert.Contains("OnValidateSuccess", second);
        // On restart with the same folder, the kept password validates and the game server login
        // is sent once, without the ID being typed again.
        Assert.Equal(1, Count(second, SentLogin));
        Assert.EndsWith("popups: none", shows[0]);
        Assert.Contains("\"Do you want to sign out?\"", shows[1]);
        Assert.Contains("MPLogout()__CyletixLogout()", second);
        Assert.Contains(" from device-0001", second);
        Assert.Contains("msgBox(Clone)/message  SpriteText  \"Sign in with your account", shows[2]);
    }

    [Fact]
    public void LoginWaitsForFirstRunNoticeThenGuestSignsInFromLoginPage()
    {
        string output = HostRun.Run(HostRun.NewDataDir(), ToMenu + "show; press okBtn; wait 1; show; press btn_close; wait 2; show", withLog: true);
        string[] shows = Shows(output);
        Assert.EndsWith("popups: msgBox(Clone)", shows[0]);
        Assert.Contains("ui_login_cyletix(Clone)/btn_close", shows[1]);
        Assert.Contains("Link Type : 07FF", output);
        Assert.Equal(1, Count(output, SentLogin));
        Assert.EndsWith("popups: none", shows[2]);
    }
}
