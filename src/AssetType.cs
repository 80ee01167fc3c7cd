/// <summary>
/// Asset categories; NONE is -1 and SIZE equals the count of real kinds.
/// </summary>
public enum AssetType
{
	NONE = -1,
	
	CHARACTER = 0,
	KART,
	TRACK,
	ITEM,
	MISSION,
	SHOP,
	PARTS,
	UPGRADE,
    MENU,
	SIZE,
}
