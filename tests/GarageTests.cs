/*
 * Drives the start program through HostRun with command scripts that end in the garage, then
 * splits what it printed into one block per show command and checks those blocks. Seed writes the
 * game server's user file into the data folder before a run. All three runs share one folder, so
 * what the first run saves in PlayerPrefs.txt is what the second and third runs start from. The
 * third run reseeds so that the rental was bought eight days ago, past its seven-day span.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The garage from the main menu, for a guest whose game-server record gives two drivers (Rolo,
/// Tess), two karts (Storm, and Flash rented for a week) and a cap besides the defaults.
/// </summary>
public class GarageTests
{
    /// <summary>
    /// Every script starts with this constant and the others are appended to it, so each constant
    /// must end with "; ". HostRun turns each "; " into a separate input line.
    /// </summary>
    const string ToGarage = "wait 4; tap; wait 2; native NativeHelper UserAgreeResult true; wait 4; press okBtn; wait 1; "
        + "press btn_close; wait 2; press main_garage/touchArea; wait 0.5; ";
    const string Karts = "press selectType1; wait 0.5; ";
    const string Items = "press selectType3; wait 0.5; ";
    const string Use = "press useBtn; ";
    /// <summary>
    /// This is the start of the line printed for the detail panel's use button. A test appends the
    /// expected quoted caption, and sometimes "  disabled", to match the whole line.
    /// </summary>
    const string Selected = "comp_explain_garage(Clone)/useBtn  UIButton  ";

    static string Pick(int row) { return "press garage_row" + row + "/touchArea; wait 0.5; "; }

    static string[] Shows(string output)
    {
        // The lazy match runs from each "scene: " to the rest of the next "popups: " line, so each
        // element is one show block. The indexes the test uses follow the order of show commands
        // in its script.
        return Regex.Matches(output, @"scene: [\s\S]*?popups: [^\n]*").Select(m => m.Value).ToArray();
    }

    /// <summary>The game server's record of the guest; the rental was bought that many days ago.</summary>
    static void Seed(string dir, int rentalDaysAgo)
    {
        // Every seeded item gets the same Bought time. With 0 days that time is now; with 8 days
        // it lies before the end of purchase 4's Remain of 7 * 24 * 3600 = 604800 seconds.
        string bought = DateTime.UtcNow.AddDays(-rentalDaysAgo).ToString("yyyy-MM-ddTHH:mm:ssZ");
        Func<int, int, int, int, int, int, string> item = (id, product, type, asset, use, remain) => string.Format(
            "{{\"PurchasedId\":{0},\"ProductId\":{1},\"Type\":{2},\"ItemId\":{3},\"UseType\":{4},\"Remain\":{5},\"Bought\":\"{6}\"}}",
            id, product, type, asset, use, remain, bought);
        File.WriteAllText(Path.Combine(dir, "gameserver-users.json"), "{\"NextPurchase\":6,\"NextChar\":2,\"Users\":[{\"Id\":\"device-0001\","
            + "\"Name\":\"Tester\",\"CharId\":1,\"Lucci\":5000,\"Items\":[" + string.Join(",", item(1, 1003, 0, 1, 0, 1), item(2, 1004, 0, 2, 0, 1),
            item(3, 1001, 1, 1, 0, 1), item(4, 1008, 1, 2, 2, 7 * 24 * 3600), item(5, 1005, 3, 1, 0, 1)) + "]}]}");
    }

    [Fact]
    public void ChoicesAreKeptOverRestartAndAnExpiredRentalFallsBackToTheDefaultKart()
    {
        string dir = HostRun.NewDataDir();
        Seed(dir, 0);
        string[] first = Shows(HostRun.Run(dir, ToGarage + Pick(2) + Use + Karts + Pick(2) + Use + Items + Use + "show; " + Use + "show; " + Use));
        Assert.Contains(Selected + "\"Take off\"", first[0]);
        Assert.Contains(Selected + "\"Wear\"", first[1]);
        // The saved purchases keep the driver, the kart and the item of one id apart.
        string saved = File.ReadAllLines(Path.Combine(dir, "PlayerPrefs.txt")).Single(l => l.StartsWith("GarageInfo\t"));
        Assert.Equal(5, Uri.UnescapeDataString(saved).Split(';', StringSplitOptions.RemoveEmptyEntries).Length);

        string[] second = Shows(HostRun.Run(dir, ToGarage + Pick(2) + "show; " + Karts + Pick(2) + "show; " + Items + "show"));
        Assert.Contains("explainName  SpriteText  \"Tess\"", second[0]);
        Assert.Contains(Selected + "\"In use\"  disabled", second[0]);
        Assert.Contains("explainName  SpriteText  \"Flash\"", second[1]);
        Assert.Contains(Selected + "\"In use\"  disabled", second[1]);
        Assert.Contains("garage_row2/timeText  SpriteText  \"D-7 days left\"", second[1]);
        Assert.Contains(Selected + "\"Take off\"", second[2]);

        // Reseeding rewrites only the server's file and leaves PlayerPrefs.txt in place. The third
        // run therefore keeps the kart chosen earlier, while the rental is now eight days old.
        Seed(dir, 8);
        string[] third = Shows(HostRun.Run(dir, ToGarage + Karts + "show; " + Pick(2) + Use + "show"));
        Assert.Contains("explainName  SpriteText  \"Practice\"", third[0]);
        Assert.Contains(Selected + "\"In use\"  disabled", third[0]);
        Assert.Contains("garage_row2/timeText  SpriteText  \"00:00:00\"", third[0]);
        Assert.Contains("\"This item cannot be worn right now.\"", third[1]);
    }
}
