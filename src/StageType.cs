/// <summary>
/// Stage kinds: main, game, WiFi game and two loading stages.
/// </summary>
public enum StageType
{
	NONE,
	
	MAIN,
	GAME,
	GAME_WIFI,
	
	LOADING_GAME,
	LOADING_DEFAULT
};
