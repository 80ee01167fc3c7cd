/// <summary>
/// Race modes: item, speed and mission; SIZE equals their count.
/// </summary>
public enum GameMode
{
	ITEM_MODE = 0,
	SPEED_MODE = 1,
	MISSION_MODE = 2,
		
	SIZE
}
