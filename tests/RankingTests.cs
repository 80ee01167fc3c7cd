/*
 * Builds a game-server file of three users, each with one record on track 0 in mode 0. It runs the
 * start program to the ranking menu once per user, in parallel, each run in its own folder. Row
 * builds the expected text of one list row: its rank, name and time lines.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

/// <summary>The ranking menu: list_ranking_menu's rows show what the game server's TRACK_RANKING replies put in userData.</summary>
public class RankingTests
{
    const string ToRanking = "wait 4; tap; wait 2; native NativeHelper UserAgreeResult true; wait 4; press okBtn; wait 1; "
        + "press btn_close; wait 2; press main_ranking/touchArea; wait 2; show";

    /// <summary>Three players with records on the village track in item mode; player `me` plays, on this phone.</summary>
    static string Play(int me)
    {
        string dir = HostRun.NewDataDir();
        GameServer.Data data = new GameServer.Data();
        foreach (var (i, name, record) in new[] { (0, "Ann", 61230), (1, "Bob", 59010), (2, "Cid", 75000) })
        {
            // Only the user at index me gets this phone's device id, so each of the three runs is
            // signed in as a different user.
            GameServer.User u = new GameServer.User { Id = i == me ? "device-0001" : "sn-" + i, Name = name };
            u.Records.Add(new GameServer.Rec { Track = 0, Mode = 0, Record = record });
            data.Users.Add(u);
        }
        // IncludeFields makes the serializer write public fields as well as properties.
        File.WriteAllText(Path.Combine(dir, "gameserver-users.json"), JsonSerializer.Serialize(data, new JsonSerializerOptions { IncludeFields = true }));
        return HostRun.Run(dir, ToRanking);
    }

    static string Row(string item, int row, string no, string id, string time)
    {
        string p = "menu_ranking(Clone)/ScrollList_ranking/" + item + "/";
        // Rows print as lines indented by two spaces, so the three expected lines are joined with
        // "\n  ". Carriage returns are stripped from the output before matching.
        return p + "_no" + row + "  SpriteText  \"" + no + "\"\n  " + p + "_id" + row + "  SpriteText  \"" + id + "\"\n  "
            + p + "_time" + row + "  SpriteText  \"" + time + "\"";
    }

    [Fact]
    public void EachPlayerSeesTheSameTopListAndItsOwnRank()
    {
        string[] outputs = Task.WhenAll(new[] { 0, 1, 2 }.Select(me => Task.Run(() => Play(me)))).Result;
        for (int i = 0; i < 3; i++)
        {
            string o = outputs[i].Replace("\r", "");
            // Row 1 is the viewer's own entry. Sorted ascending, 59010 ranks 1, 61230 ranks 2 and
            // 75000 ranks 3. A record prints as minutes:seconds:hundredths, so 61230 becomes
            // 1:01:23.
            Assert.Contains(Row("rank_village_item", 1, new[] { "2", "1", "3" }[i], new[] { "Ann", "Bob", "Cid" }[i], new[] { "1:01:23", "0:59:01", "1:15:00" }[i]), o);
            Assert.Contains(Row("rank_village_item", 2, "1", "Bob", "0:59:01"), o);
            Assert.Contains(Row("rank_village_item", 3, "2", "Ann", "1:01:23"), o);
            Assert.Contains(Row("rank_village_item", 4, "3", "Cid", "1:15:00"), o);
            Assert.Contains(Row("rank_village_item", 5, "4", "------", "0:00:00"), o);
            Assert.Contains(Row("rank_desert_speed", 1, "0", new[] { "Ann", "Bob", "Cid" }[i], "0:00:00"), o);
            Assert.Contains(Row("rank_desert_speed", 2, "1", "------", "0:00:00"), o);
        }
    }
}
