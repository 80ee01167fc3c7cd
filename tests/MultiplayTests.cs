using System.Text.RegularExpressions;
using Xunit;

/// <summary>Multiplayer rooms from the start program: the room list, a server room two players share, a computer room.</summary>
public class MultiplayTests
{
    const string RoomList = "press main_multi/touchArea; wait 2; show";
    const string InRoomList = "menu_multi(Clone)/buttons/joinBtn";
    const string InWaitingRoom = "menu_multi_waitingroom(Clone)/title_frame/title  SpriteText  \"Waiting Room\"";

    [Fact]
    public void OneMakesRoomOtherSeesEntersAndLeavesItThenItIsGone()
    {
        Player[] players = FriendTests.TwoPlayers();
        using (Player a = players[0])
        using (Player b = players[1])
        {
            a.Type("press main_multi/touchArea; wait 2; press createBtn; press track2/touchArea; press modeBtn; press makeBtn; wait 2; show");
            Assert.True(a.Until(InWaitingRoom));
            Assert.Contains("[game] 15 from phone-a", a.Output);

            b.Type(RoomList);
            Assert.True(b.Until(InRoomList));
            // The server's room comes first, on the host's track and mode, with its host's name;
            // computer rooms fill the other nine.
            Assert.Contains("room0/mainModeTitle  SpriteText  \"Harbor Run\"", b.Output);
            Assert.Contains("room0/speed_item  AutoSprite  mode_speed", b.Output);
            Assert.Contains("room0/id_text  SpriteText  \"RUSH\"", b.Output);
            Assert.Equal(9, Regex.Matches(b.Output, "id_text  SpriteText  \"AI - ").Count);

            b.Type("press room0/touchArea; press joinBtn; wait 2; show");
            Assert.True(b.Until(InWaitingRoom));
            Assert.True(a.Until("[game] 16 from phone-b"));
            Assert.Contains("buttons/startBtn  UIButton  \"Start\"  disabled", b.Output);
            Assert.Contains("ScrollListV/track2/selectImg  AutoSprite  slot_select_bg", b.Output);

            // Leaving a server room tells the server (17), and the list is asked for again.
            b.Type("press menuBack_Btn; wait 2; show");
            Assert.True(a.Until("[game] 17 from phone-b"));
            Assert.True(b.Until(InRoomList, 2));
            // The room is gone once its last player leaves: entering it is refused, and the list comes again.
            a.Type("press menuBack_Btn; wait 2");
            Assert.True(a.Until("[game] 17 from phone-a"));
            b.Type("press room0/touchArea; press joinBtn; wait 2; show");
            Assert.True(a.Until("[game] 16 from phone-b", 2));
            Assert.True(b.Until(InRoomList, 3));
            string last = b.Output.Substring(b.Output.LastIndexOf("scene: track_menu"));
            Assert.Equal(10, Regex.Matches(last, "id_text  SpriteText  \"AI - ").Count);
        }
    }

    [Fact]
    public void ComputerRoomStartsAloneAndIsLeftWithoutTheServer()
    {
        string output = HostRun.Run(HostRun.NewDataDir(), FriendTests.GuestInMenu + "; wait 3; " + RoomList
            + "; press room4/touchArea; press joinBtn; wait 1; show; press menuBack_Btn; wait 2; show; "
            + "press room1/touchArea; press joinBtn; press startBtn; wait 3; show", withLog: true);
        Assert.Contains("room4/id_text  SpriteText  \"AI - ", output);
        Assert.Contains(InWaitingRoom, output);
        Assert.DoesNotContain("[game] 17 ", output);
        Assert.Equal(2, Regex.Matches(output, @"\[game\] 14 ").Count);
        Assert.Equal(6, Regex.Matches(output, "kart_body_: = ").Count);
        Assert.Contains("gamePanelB/pauseBtn", output);
        Assert.DoesNotContain("gamePanelA", output);
    }
}
