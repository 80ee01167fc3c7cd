using UnityEngine;

/// <summary>
/// The player's two item slots in a race: item ids, -1 for an empty slot. The first is used
/// first; the slot-change ticket swaps them.
/// </summary>
public class GameInterface
{
	/// <summary>The slot-change ticket, an ITEM of the garage.</summary>
	public const int SLOT_CHANGE_ID = 12;

	readonly int[] slots_ = { -1, -1 };

	public int GetFirstItemSlot()
	{
		return slots_[0];
	}

	public int GetSecondItemSlot()
	{
		return slots_[1];
	}

	/// <summary>
	/// Swaps the two slots and spends one slot-change ticket.
	/// </summary>
	public void ChangeSlotItems()
	{
		int first = slots_[0];
		slots_[0] = slots_[1];
		slots_[1] = first;
		GarageManager.Instance.UseGarageItem(AssetType.ITEM, SLOT_CHANGE_ID);
	}

	/// <summary>
	/// Uses the first item: the second moves up. Returns the item used, -1 for none.
	/// </summary>
	public int UseItem()
	{
		int item = slots_[0];
		slots_[0] = slots_[1];
		slots_[1] = -1;
		return item;
	}
}
