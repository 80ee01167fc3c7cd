/*
 * Runs the start program twice on one data folder. The first run opens and closes the settings
 * menu and switches sound off; the second checks that sound is still off after the restart and can
 * be switched back on. Here a show block ends at its music line.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The settings: the menu comp_settingBtn opens, and the sound toggle of comp_cyletixBtn kept in PlayerPrefs "SOUND".</summary>
public class SettingsTests
{
    static string[] Shows(string output)
    {
        // Carriage returns are removed first so that [^\n]* stops at the end of the line and
        // EndsWith on the music line works with either newline style.
        return Regex.Matches(output.Replace("\r", ""), @"scene: [\s\S]*?music: [^\n]*").Select(m => m.Value).ToArray();
    }

    [Fact]
    public void SettingsMenuOpensAndClosesAndSoundOffIsKeptAcrossRestart()
    {
        string dir = HostRun.NewDataDir();
        string[] first = Shows(HostRun.Run(dir, "wait 4; tap; wait 2; native NativeHelper UserAgreeResult true; wait 4; press okBtn; wait 1; "
            + "press btn_close; wait 2; press settingBtn; show; press menuBack_Btn; press comp_optionBtn; show"));
        Assert.Contains("title  SpriteText  \"Settings\"", first[0]);
        Assert.Contains("ScrollList_setting/setting_village/mainModeTitle  SpriteText  \"Village Loop\"", first[0]);
        Assert.Contains("ScrollList_setting/setting_glacier/mainModeTitle", first[0]);
        Assert.EndsWith("music: Sound/bgm_menu", first[0]);
        Assert.Contains("ScrollList_main", first[1]);
        Assert.DoesNotContain("ScrollList_setting", first[1]);
        Assert.Contains("comp_optionBtn  UIStateToggleBtn  \"\"  off", first[1]);
        Assert.EndsWith("music: none (listener muted)", first[1]);

        // This run has no login steps before its first show. The muted state is therefore expected
        // on the very first screen, before any menu.
        string[] second = Shows(HostRun.Run(dir, "wait 4; show; tap; wait 4; show; press comp_optionBtn; show"));
        Assert.EndsWith("music: none (listener muted)", second[0]);
        Assert.Contains("comp_optionBtn  UIStateToggleBtn  \"\"  off", second[1]);
        Assert.EndsWith("music: none (listener muted)", second[1]);
        Assert.Contains("comp_optionBtn  UIStateToggleBtn  \"\"  on", second[2]);
        Assert.EndsWith("music: Sound/bgm_menu", second[2]);
    }
}
