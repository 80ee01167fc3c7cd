using System.Text.RegularExpressions;
using Xunit;

/// <summary>The phone's friend list asking the game for friend work through MenuScene, two players on one server.</summary>
public class FriendTests
{
    internal const string GuestInMenu = "wait 4; tap; wait 2; native NativeHelper UserAgreeResult true; wait 4; press okBtn; wait 1; press btn_close";

    /// <summary>A first player with the game server, and a second one (another phone) on it, both signed in as guests.</summary>
    internal static Player[] TwoPlayers()
    {
        Player a = new Player("phone-a").Type(GuestInMenu);
        Assert.True(a.Until("[game] 2 from phone-a"));
        string port = Regex.Match(a.Output, @"\[game\] server on 127\.0\.0\.1:(\d+)").Groups[1].Value;
        Player b = new Player("phone-b", port).Type(GuestInMenu);
        Assert.True(a.Until("[game] 2 from phone-b"));
        // A second for each to read the server's answer before the test's own commands.
        a.Type("wait 1");
        b.Type("wait 1");
        return new[] { a, b };
    }

    [Fact]
    public void AddListDeleteGoBackToPhonesFriendListWhileItIsOpen()
    {
        Player[] players = TwoPlayers();
        using (Player a = players[0])
        using (Player b = players[1])
        {
            b.Type("press comp_friendBtn; native MenuScene RequestFriendProcess Add_RUSH");
            Assert.True(b.Until("NXMPFriendResult(Add, 0, {\"FriendID\":"));
            string id = Regex.Match(b.Output, "NXMPFriendResult\\(Add, 0, \\{\"FriendID\":\"(\\d+)\"").Groups[1].Value;

            b.Type("native MenuScene RequestFriendList Current");
            Assert.True(b.Until("NXMPFriendResult(List, 0, [{\"FriendID\":\"" + id + "\",\"IsBlock\":\"0\",\"NickName\":\"RUSH\",\"IsOnline\":\"1\""));
            b.Type("native MenuScene RequestFriendProcess Delete_" + id + "; native MenuScene RequestFriendList Current");
            Assert.True(b.Until("NXMPFriendResult(Delete, 0, \"" + id + "\")"));
            Assert.True(b.Until("NXMPFriendResult(List, 0, [])"));

            // No '_': the code's own failure, and nothing goes to the server.
            b.Type("native MenuScene RequestFriendProcess Delete; native MenuScene RequestFriendProcess Block_" + id + "; wait 1");
            Assert.True(b.Until("ArgumentOutOfRangeException"));
            b.Type("native NativeHelper InformerNXMPFriendListClose; native MenuScene RequestFriendList Current");
            Assert.True(b.Until("(the friend list is closed)"));
            Assert.Single(Regex.Matches(a.Output, @"\[game\] 21 from phone-b"));

            b.Type("native NativeHelper OnKeyDown back");
            Assert.True(b.Until("[phone] ShowExitPopup()"));
        }
    }
}
