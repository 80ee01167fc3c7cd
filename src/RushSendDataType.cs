/// <summary>
/// Send data kinds: in-game or not in-game.
/// </summary>
public enum RushSendDataType
{
	INGAME = 0,
	UNINGAME ,
};
