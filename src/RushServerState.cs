/// <summary>
/// Rush connection states, each with wait, connecting and connected steps for the login, game and
/// relay servers. Server types are numbered 0 to 2, with -1 meaning none.
/// </summary>
public enum RushServerState
{
    NOT_AVAILABLE,
    AVAILABLE,
    CONNECTING,
    CONNECTED,
    LOGIN_WAIT,
    LOGIN_CONNECTING,
    LOGIN_CONNECTED,
    GAME_WAIT,
    GAME_CONNECTING,
    GAME_CONNECTED,
    RELAY_WAIT,
    RELAY_CONNECTING,
    RELAY_CONNECTED
}

public enum RushServerType
{
	TYPE_NONE = -1,			
	
	TYPE_LOGIN = 0,
	TYPE_GAME = 1,
	TYPE_RELAY = 2,

	TYPE_MAX
}
