/// <summary>
/// Game types: single, mission, multi-single and multi.
/// </summary>
public enum GameType
{
	SINGLE			= 0,
	MISSION		= 1,
	MULTI_SINGLE	= 2,
	MULTI			= 3,
};
