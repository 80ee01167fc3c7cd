/*
 * Seeds one user with known Lucci, rank points and wins, runs a single script through several
 * menus, and checks the five show blocks in script order.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The main menu after the guest sign-in: its rows and buttons move between the menus through MENUScript.</summary>
public class MainMenuTests
{
    /// <summary>
    /// The script dismisses both sign-in popups and stops with the main menu on screen.
    /// </summary>
    const string ToMenu = "wait 4; tap; wait 2; native NativeHelper UserAgreeResult true; wait 4; press okBtn; wait 1; press btn_close; wait 2; ";

    [Fact]
    public void RowsOpenTheirMenusAndBackWaitsForTheRunningRequest()
    {
        string dir = HostRun.NewDataDir();
        File.WriteAllText(Path.Combine(dir, "gameserver-users.json"), "{ \"NextChar\": 2, \"Users\": [ { \"Id\": \"device-0001\", "
            + "\"Name\": \"RUSH\", \"CharId\": 1, \"Lucci\": 1234, \"RushPoint\": 30000, \"Win\": 3, \"Lose\": 2 } ] }");
        // After the native friend list request, the script waits only 0.04 s before pressing back,
        // so the press lands while that request is under way. After the following one-second wait,
        // the next back press leaves the menu.
        string output = HostRun.Run(dir, ToMenu + "show; press main_speed/touchArea; show; press menuBack_Btn; "
            + "press main_multi/touchArea; wait 1; show; native MenuScene RequestFriendList Current; wait 0.04; press menuBack_Btn; show; "
            + "wait 1; press menuBack_Btn; press settingBtn; show");
        string[] shows = Regex.Matches(output, @"scene: [\s\S]*?popups: [^\n]*").Select(m => m.Value).ToArray();

        // The script has exactly five show commands. An added or missing show would shift every
        // index checked below.
        Assert.Equal(5, shows.Length);
        Assert.Contains("menu_main(Clone)/title_frame/title  SpriteText  \"Main Menu\"", shows[0]);
        Assert.Contains("mainmenu_myInfo_myLucci_text  SpriteText  \"1234\"", shows[0]);
        Assert.Contains("mainmenu_myInfo_myRp_text  SpriteText  \"30000\"", shows[0]);
        Assert.Contains("mainmenu_myInfo_win  SpriteText  \"3 wins\"", shows[0]);
        Assert.Contains("menu_frame(Clone)/title_frame/title  SpriteText  \"Speed Race\"", shows[1]);
        Assert.Contains("menu_frame(Clone)/lucci/myLucci_title  SpriteText  \"1234\"", shows[1]);
        Assert.Contains("[game] 14 ", output);
        Assert.Contains("title  SpriteText  \"Multiplayer\"", shows[2]);
        // The friend list request is under way: the back button does nothing in the multiplayer menu.
        Assert.Contains("title  SpriteText  \"Multiplayer\"", shows[3]);
        Assert.Contains("title  SpriteText  \"Settings\"", shows[4]);
    }
}
