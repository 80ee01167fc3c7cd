/// <summary>
/// Where a worn item goes: an item is equipped in the item slot its definition names.
/// </summary>
public enum EquipedItemSlotType
{
	EquipedItem_SLOT = 0,
}
