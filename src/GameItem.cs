/// <summary>
/// In-race items numbered from 0; NONE is -1 and COUNT equals the item count.
/// </summary>
public enum GameItem
{
	NONE = -1,
	
	BOOSTER = 0,
	BANANA,
	UFO,
	WATER_FLY,
	WATER_BOMB,
	DEVIL,
	WATER_MISSILE,
	GUARD,
	SHIELD,
	ROCKET,
	SIREN,
	EMP,
	
	COUNT
}
