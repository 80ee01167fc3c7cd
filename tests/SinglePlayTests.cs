/*
 * Tests single play in two ways. Some tests run the start program with command scripts, whose show
 * blocks Shows splits and whose quoted labels Text reads; others call the game's classes directly
 * after loading definition files from the repository's content folder. OneLapContent gives runs a
 * content copy in which three-lap tracks have one lap, so a race can end within the script's
 * waits. The mission-server test keeps one start program running and points a second one at the
 * first one's game server port.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

/// <summary>Single play from the main menu: the track and mission lists, their start button and the race to its end.</summary>
public class SinglePlayTests
{
    const string ToMainMenu = "wait 4; tap; wait 2; native NativeHelper UserAgreeResult true; wait 4; press okBtn; wait 1; press btn_close; wait 2; ";
    const string Locked = "msgBox(Clone)/message  SpriteText  \"This track is still locked.";

    static string[] Shows(string output)
    {
        return Regex.Matches(output, @"scene: [\s\S]*?popups: [^\n]*").Select(m => m.Value).ToArray();
    }

    static string Text(string show, string path)
    {
        // Group 1 is the quoted text after path. When no such line exists, the match fails and
        // Groups[1].Value is an empty string, so the assert fails on an empty value instead of
        // throwing.
        return Regex.Match(show, Regex.Escape(path) + "  SpriteText  \"([^\"]*)\"").Groups[1].Value;
    }

    [Fact]
    public void ItemSpeedAndMissionReachTheRaceAndLockedEntriesAreRefused()
    {
        // Each of the three scripts runs at the same time in its own folder. Only the first folder
        // gets a record, 83456 on track 2 in mode 0.
        string[] dirs = { HostRun.NewDataDir(), HostRun.NewDataDir(), HostRun.NewDataDir() };
        File.WriteAllText(Path.Combine(dirs[0], "gameserver-users.json"), "{ \"NextChar\": 2, \"Users\": [ { \"Id\": \"device-0001\", "
            + "\"Name\": \"RUSH\", \"CharId\": 1, \"Records\": [ { \"Track\": 2, \"Mode\": 0, \"Record\": 83456 } ] } ] }");
        string[] commands = {
            "press main_item/touchArea; wait 1; press list_item_menu_front_1/touchArea; press menu_item(Clone)/explain/btn; wait 1; show; "
                + "press okBtn; press list_item_menu_front_2/touchArea; press menu_item(Clone)/explain/btn; wait 2; show",
            "press main_speed/touchArea; wait 1; press menu_speed(Clone)/explain/btn; wait 2; show",
            "press main_mission/touchArea; wait 1; press list_mission_menu_front_1/touchArea; press menu_mission(Clone)/explain/btn; wait 1; show; "
                + "press okBtn; press list_mission_menu_front_0/touchArea; press menu_mission(Clone)/explain/btn; wait 2; show",
        };
        string[] runs = new string[3];
        Parallel.For(0, 3, i => runs[i] = HostRun.Run(dirs[i], ToMainMenu + commands[i], withLog: true));

        string[] item = Shows(runs[0]);
        Assert.Contains(Locked, item[0]);
        Assert.Equal("Desert Dunes", Text(item[0], "menu_item(Clone)/explain/mainModeTitle"));
        // The seeded 83456 prints as 1:23:45: 83.456 seconds is 1 minute, 23 seconds and 45
        // hundredths.
        Assert.Equal("1:23:45", Text(item[0], "list_item_menu_front_2/best_number"));
        Assert.Contains("scene: track_ccao", item[1]);
        Assert.Equal("1/2", Text(item[1], "minimap/lab"));
        Assert.Contains("### LOAD RESOURCE ###\ntrack_harbor", runs[0]);

        string speed = Shows(runs[1])[0];
        Assert.Contains("scene: track_ccao", speed);
        Assert.Equal("1/3", Text(speed, "minimap/lab"));
        Assert.Contains("[game] race on track 0, mode 1", runs[1]);

        string[] mission = Shows(runs[2]);
        Assert.Contains(Locked, mission[0]);
        Assert.Equal("Dune Duel", Text(mission[0], "menu_mission(Clone)/explain/mainModeTitle"));
        Assert.Contains("scene: track_ccao", mission[1]);
        Assert.Contains("### LOAD RESOURCE ###\ntrack_village", runs[2]);
        Assert.DoesNotContain("[game] race on track", runs[2]);
    }

    /// <summary>The counts of a finished race, in the game's own classes (no start program).</summary>
    [Fact]
    public void FinishedRacesKeepTheLowestTimeAndOnlyAFirstPlaceClearsTheChosenMission()
    {
        UnityEngine.Application.DataRoot = HostRun.NewDataDir();
        string defs = Path.Combine(InitSceneTests.RepoRoot(), "content", "1.0");
        TrackAssetDefinitionManager.Instance.Initialize(new UnityEngine.TextAsset(File.ReadAllText(Path.Combine(defs, "TrackDefinition.xml")), null));
        MissionAssetDefinitionManager.Instance.Initialize(new UnityEngine.TextAsset(File.ReadAllText(Path.Combine(defs, "MissionDefinition.xml")), null));
        KartOptions options = KartOptions.Instance;
        // KartOptions is one shared instance, so the cleared-mission count is reset to 0 before
        // the counts below are checked.
        options.TotalClearedMission = 0;
        RushProtectData.Instance.encSelList = "0";

        // Second place in 50 s leaves track 1 shut but still sets the best time. A later first
        // place in 60 s opens it, the best time stays 50 and one win is counted.
        Statistics.Instance.RaceFinished(0, GameMode.SPEED_MODE, GameType.MISSION, 2, 50f);
        Assert.False(Statistics.Instance.IsTrackOpened(1));
        Statistics.Instance.RaceFinished(0, GameMode.SPEED_MODE, GameType.MISSION, 1, 60f);
        Assert.True(Statistics.Instance.IsTrackOpened(1));
        Assert.Equal(50f, options.GetBestTime(0, (int)GameMode.SPEED_MODE));
        Assert.Equal(1, options.GetWinCounter(0)[(int)GameMode.SPEED_MODE]);
        // Winning the same mission again does not clear the next one.
        Statistics.Instance.RaceFinished(0, GameMode.SPEED_MODE, GameType.MISSION, 1, 40f);
        Assert.Equal(1, options.TotalClearedMission);
        Assert.Equal(40f, options.GetBestTime(0, (int)GameMode.SPEED_MODE));
    }

    /// <summary>The content with one lap a track, for short races.</summary>
    static string OneLapContent()
    {
        string content = InitSceneTests.ContentCopy();
        string tracks = Path.Combine(content, "1.0", "TrackDefinition.xml");
        // Replace changes every <Maxlap>3</Maxlap>, so every three-lap track gets one lap and
        // other lap counts stay as they are.
        File.WriteAllText(tracks, File.ReadAllText(tracks).Replace("<Maxlap>3</Maxlap>", "<Maxlap>1</Maxlap>"));
        return content;
    }

    /// <summary>
    /// Mission 0 raced without braking is won against the weakest computer karts; the cleared
    /// mission reaches the game server, so the next login keeps mission 1 open and its reward in the
    /// garage, while another player on that server still finds mission 1 locked.
    /// </summary>
    [Fact]
    public void WonMissionReachesTheServerAndSurvivesTheNextLogin()
    {
        string dir = HostRun.NewDataDir();
        // The 55 s wait gives the one-lap mission time to finish and its result time to reach the
        // server file in dir before the run quits.
        string race = HostRun.Run(dir, ToMainMenu + "press main_mission/touchArea; wait 1; press menu_mission(Clone)/explain/btn; wait 55", OneLapContent());
        Assert.Contains("[game] 18 from device-0001 -> 1 packet(s)", race);
        Assert.Contains("\"Cleared\": 1,", File.ReadAllText(Path.Combine(dir, "gameserver-users.json")));

        const string Mission1 = "press main_mission/touchArea; wait 1; press list_mission_menu_front_1/touchArea; press menu_mission(Clone)/explain/btn; wait 2; show";
        // The prepare callback copies the first run's folder into this player's folder before its
        // program starts. It therefore starts with that run's saved state and server file.
        using (Player a = new Player("device-0001", null, d => InitSceneTests.CopyDir(dir, d)))
        {
            a.Type(FriendTests.GuestInMenu);
            Assert.True(a.Until("[game] 2 from device-0001"));
            // The port is taken from the first player's server log line. The second player uses
            // that server, so both work on one user file.
            string port = Regex.Match(a.Output, @"\[game\] server on 127\.0\.0\.1:(\d+)").Groups[1].Value;
            using (Player b = new Player("phone-b", port))
            {
                b.Type(FriendTests.GuestInMenu + "; wait 2; " + Mission1);
                Assert.True(b.Until(Locked));
            }
            a.Type("wait 1; press main_garage/touchArea; wait 0.5; press selectType3; wait 0.5; show; press menuBack_Btn; wait 1; " + Mission1);
            Assert.True(a.Until("scene: track_ccao"));
            Assert.Contains("garage_row0/Title  SpriteText  \"Racing Cap\"", a.Output);
            Assert.DoesNotContain(Locked, a.Output);
        }
    }

    /// <summary>A computer kart's pace by its body's grade (KartDefinition.xml: body 0 grade 1, 1 grade 2, 2 grade 3).</summary>
    [Fact]
    public void ComputerKartsPaceFollowsTheGradeOfTheirBody()
    {
        string defs = Path.Combine(InitSceneTests.RepoRoot(), "content", "1.0");
        KartAssetDefinitionManager.Instance.Initialize(new UnityEngine.TextAsset(File.ReadAllText(Path.Combine(defs, "KartDefinition.xml")), null));
        System.Func<byte, float> pace = body =>
        {
            AIController ai = new UnityEngine.GameObject("ai").AddComponent<AIController>();
            ai.SetBody(body);
            return ai.GetCurrentDeltaTick();
        };
        // This is the share of a lap covered per second at top speed: dividing by 3.6 turns km/h
        // into m/s, and dividing by LAP_LENGTH gives laps.
        float top = GoPlayKart.MAX_SPEED / 3.6f / GoCourse.LAP_LENGTH;
        Assert.True(pace(0) < 0.9f * top, pace(0) + " for grade 1");
        Assert.True(pace(0) < pace(1) && pace(1) < pace(2), pace(1) + " for grade 2");
        Assert.InRange(pace(2), 0.98f * top, 1.02f * top);
    }

    /// <summary>The brake held for most of the race leaves the player behind the computer karts.</summary>
    [Fact]
    public void RaceHudBrakePauseAndEndWithTheNewBestTimeInTheList()
    {
        // The race starts, a show comes 7 s later, then the brake is held for 25 s. Next come a
        // pause, a show while paused and another a second later, a resume, and two shows 20 s
        // apart to reach the end.
        string output = HostRun.Run(HostRun.NewDataDir(), ToMainMenu + "press main_item/touchArea; wait 1; press menu_item(Clone)/explain/btn; "
            + "wait 7; show; hold gamePanelB/breakBtn 25; show; press gamePanelB/pauseBtn; show; wait 1; show; press resumeBtn; wait 1; show; "
            + "wait 20; show; wait 20; show", OneLapContent());
        string[] shows = Shows(output);
        // The speed label is a number followed by "Km". If the label is missing, Text returns an
        // empty string and int.Parse throws.
        System.Func<int, int> speed = i => int.Parse(Text(shows[i], "speedgun/ingame_speedgun_text").Replace("Km", ""));
        System.Func<int, string> clock = i => Text(shows[i], "minimap/curtime");

        // Blocks 2 and 3 are both taken while paused, so equal clocks show that the race clock
        // stops, and block 4 shows it runs again after resume.
        Assert.Equal(7, shows.Length);
        Assert.Contains("gamePanelB/pauseBtn", shows[0]);
        Assert.DoesNotContain("gamePanelA", shows[0]);
        Assert.True(speed(1) < speed(0), speed(1) + " after braking, " + speed(0) + " before");
        Assert.NotEqual(clock(0), clock(1));
        Assert.Contains("ui_pause(Clone)", shows[2]);
        Assert.Equal(clock(2), clock(3));
        Assert.NotEqual(clock(3), clock(4));
        Assert.Equal("6th", Text(shows[5], "minimap/no"));
        Assert.Contains("[game] 54 ", output);
        Assert.Contains("[game] 10 ", output);
        Assert.Contains("scene: track_menu", shows[6]);
        // The new best time in the list must lie between 1:00:00 and 1:09:99.
        Assert.Matches("^1:0\\d:\\d\\d$", Text(shows[6], "list_item_menu_front_0/best_number"));
    }

    /// <summary>The mission's rival is moved to the front of the computer drivers, not added twice.</summary>
    [Fact]
    public void MissionRivalDrivesOneKartOnly()
    {
        UnityEngine.Application.DataRoot = HostRun.NewDataDir();
        string defs = Path.Combine(InitSceneTests.RepoRoot(), "content", "1.0");
        System.Func<string, UnityEngine.TextAsset> xml = name => new UnityEngine.TextAsset(File.ReadAllText(Path.Combine(defs, name)), null);
        KartAssetDefinitionManager.Instance.Initialize(xml("KartDefinition.xml"));
        CharacterAssetDefinitionManager.Instance.Initialize(xml("CharacterDefinition.xml"));
        TrackAssetDefinitionManager.Instance.Initialize(xml("TrackDefinition.xml"));
        MissionAssetDefinitionManager.Instance.Initialize(xml("MissionDefinition.xml"));
        KartManager.Instance.parameter_.gameType_ = GameType.MISSION;
        KartOptions.Instance.SelectMissionTrack = 1;
        KartOptions.Instance.Character = 0;
        // The load runs ten times so that an arrangement that changes between loads is caught.
        // Each load must put character 1 first among the computer drivers and give them all
        // different characters.
        for (int run = 0; run < 10; run++)
        {
            singleManager.Instance.LoadResources();
            byte[] drivers = KartManager.Instance.parameter_.kart_.Take(KartManager.PLAYER_MAX_KART)
                .Where((k, i) => i != KartManager.PLAYER_KART_IDX).Select(k => k.character_).ToArray();
            Assert.Equal(1, drivers[0]);
            Assert.Equal(drivers.Length, drivers.Distinct().Count());
        }
    }

    /// <summary>The race reports give the player's id as its encoded bytes, trimmed, after their count.</summary>
    [Fact]
    public void RaceReportsCountTheIdInBytes()
    {
        // The id has a space at each end and an é, which takes two bytes in UTF-8. The trimmed
        // "rémi" is therefore 4 characters but 5 bytes, and the count read before the bytes must
        // be 5.
        RushPacket[] reports = {
            new RecordUpdatePacket(" r\u00e9mi ", 2, 1, 83456, 0),
            new AIGameEndPacket { UserID = new List<string> { " r\u00e9mi " }, Rank = new List<byte> { 1 }, Character = new List<short> { 0 },
                Kart = new List<short> { 0 }, Record = new List<int> { 83456 }, UserItemType = new List<short>(), UserItemIndex = new List<short>() },
        };
        foreach (RushPacket report in reports)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(report.ToBytes()));
            // Skips the header, plus 10 more bytes in the game-end packet, to reach the Int16 byte
            // count that comes before the id.
            r.ReadBytes(RushPacket.HEADER_SIZE + (report is AIGameEndPacket ? 10 : 0));
            Assert.Equal("r\u00e9mi", System.Text.Encoding.UTF8.GetString(r.ReadBytes(r.ReadInt16())));
            // After the id comes the next value each constructor was given: an Int16 of 2 in the
            // record packet, and the rank byte of 1 in the game-end packet.
            Assert.Equal(report is AIGameEndPacket ? 1 : 2, report is AIGameEndPacket ? r.ReadByte() : r.ReadInt16());
        }
    }

    /// <summary>The locks follow the track of each row when the track ids are not the rows' order (village has id 1, desert id 0).</summary>
    [Fact]
    public void LocksFollowTheTrackOfEachRowWhateverItsId()
    {
        string content = InitSceneTests.ContentCopy();
        string tracks = Path.Combine(content, "1.0", "TrackDefinition.xml");
        // Swaps the ids of the village and desert tracks. Both Replace strings need <Id> to come
        // right before <Asset>; otherwise the file is left as it was.
        File.WriteAllText(tracks, File.ReadAllText(tracks).Replace("<Id>0</Id><Asset>track_village", "<Id>1</Id><Asset>track_village")
            .Replace("<Id>1</Id><Asset>track_desert", "<Id>0</Id><Asset>track_desert"));
        string[] shows = Shows(HostRun.Run(HostRun.NewDataDir(), ToMainMenu + "press main_item/touchArea; wait 1; show; press menuBack_Btn; wait 0.5; "
            + "press main_mission/touchArea; wait 1; show", content));
        // Row 0 stays open and row 1 locked even though their ids are swapped, so each lock
        // follows the row's track and not the track's id.
        Assert.Contains("list_item_menu_front_0/lockImg  AutoSprite  star0", shows[0]);
        Assert.Contains("list_item_menu_front_1/lockImg  AutoSprite  lock", shows[0]);
        Assert.Contains("list_mission_menu_front_1/lockImg  AutoSprite  lock", shows[1]);
    }
}
