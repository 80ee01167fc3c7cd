/// <summary>
/// Layer masks, each a single bit from 8 to 16 or 22 to 23, so several can be OR-ed together into
/// one Unity layer mask.
/// </summary>
public enum LayerConst
{
	TRACK			= (1 <<  8),
	GUI				= (1 <<  9),
	CHARACTER		= (1 << 10),
	MINIMAP			= (1 << 11),
	RESPAWN			= (1 << 12),
	PLAYER			= (1 << 13),
	AI				= (1 << 14),
    AI_RESPAWN		= (1 << 15),
    AI_SECTION      = (1 << 16),
	BOOSTER_ENHANCER = (1 << 22),
    WALL            = (1 << 23),
}
