/// <summary>
/// Item kinds: none, mission item or shop item.
/// </summary>
public enum RushItemType
{
    NONE = 0,
    MISSION_ITEM = 1,
    SHOP_ITEM = 2,
}
