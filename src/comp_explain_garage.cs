using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The garage's explain panel (prefab comp_explain_garage, this script on its "_script" child).
/// It fills the menu's list with one row (the menu's ListPrefabFront, rows named garage_row0, 1…)
/// per asset the garage holds for the tab (8 drivers, 9 karts, 10 items), in the order the rows
/// read them, names the selected one, and its button chooses that driver or kart, or puts the
/// item on or takes it off. KartOptions stores the choice and the kart viewer shows it.
/// </summary>
public class comp_explain_garage : MonoBehaviour
{
	private SpriteText nameText;
	private UIButton useBtn;
	private AssetType curAssetType = AssetType.CHARACTER;

	void Start()
	{
		GameObject go = transform.parent.gameObject;
		foreach (SpriteText st in go.GetComponentsInChildren(typeof(SpriteText), true))
		{
			if (st.name == "explainName")
				nameText = st;
		}
		foreach (UIButton btn in go.GetComponentsInChildren(typeof(UIButton), true))
		{
			if (btn.name == "useBtn")
			{
				useBtn = btn;
				useBtn.scriptWithMethodToInvoke = this;
			}
		}

		switch (MENUScript.currentMenuPos)
		{
		case (int)MENUScript.MENU_POS.KART_GARAGE_ITEM_SELECT_KART: curAssetType = AssetType.KART; break;
		case (int)MENUScript.MENU_POS.GARAGE_ITEM_SELECT_ITEM: curAssetType = AssetType.ITEM; break;
		default: curAssetType = AssetType.CHARACTER; break;
		}

		FillList();
		RefreshList();
	}

	void FillList()
	{
		MENUScript.FillRows(null, GarageManager.Instance.myItems[curAssetType].Count, "garage_row");
	}

	/// <summary>The asset of the selected row: the rows follow the garage's key order.</summary>
	RushItemInfo Selected()
	{
		int index = MENUScript.getListIndex();
		foreach (RushItemInfo info in GarageManager.Instance.myItems[curAssetType].Values)
		{
			if (index-- == 0)
				return info;
		}
		return null;
	}

	/// <summary>
	/// Whether the asset can still be used: a consumable with uses left, a subscription whose
	/// seconds left (counted from when the garage got it) have not run out.
	/// </summary>
	static bool HasLeft(RushItemInfo info)
	{
		switch (info.useType_)
		{
		case RushItemUseType.USE_CONSUMABLE: return info.remains_ > 0;
		case RushItemUseType.USE_SUBSCRIPTION: return info.remains_ > (DateTime.Now - info.purchasedTime_).TotalSeconds;
		default: return true;
		}
	}

	static bool IsWorn(int assetId)
	{
		KartOptions o = KartOptions.Instance;
		return o.ItemHand == assetId || o.ItemHead == assetId || o.ItemFace == assetId || o.ItemKart == assetId;
	}

	static bool InUse(RushItemInfo info)
	{
		switch (info.assetType_)
		{
		case AssetType.CHARACTER: return KartOptions.Instance.Character == info.assetId_;
		case AssetType.KART: return KartOptions.Instance.Kart == info.assetId_;
		default: return IsWorn(info.assetId_);
		}
	}

	/// <summary>Shows the selected asset's name and what the button does with it.</summary>
	void RefreshList()
	{
		RushItemInfo info = Selected();
		if (nameText != null)
			nameText.Text = info == null ? string.Empty : TextManager.Instance.getValue((int)curAssetType, info.assetId_.ToString(), "Name");
		if (useBtn == null)
			return;
		string key = "GARAGE_CHOOSE";
		if (info != null && curAssetType == AssetType.ITEM)
			key = IsWorn(info.assetId_) ? "GARAGE_TAKE_OFF" : "GARAGE_WEAR";
		else if (info != null && InUse(info))
			key = "GARAGE_IN_USE";
		useBtn.Text = MenuTextManager.Inst.GetText(key);
		useBtn.controlIsEnabled = info != null && (key != "GARAGE_IN_USE");
	}

	/// <summary>
	/// Chooses the selected driver or kart, or puts the selected item on or takes it off; an asset
	/// with nothing left cannot be put on. The choice is stored and shown on the kart viewer.
	/// </summary>
	void useBtnClicked()
	{
		RushItemInfo info = Selected();
		if (info == null)
			return;
		bool takeOff = curAssetType == AssetType.ITEM && IsWorn(info.assetId_);
		if (!takeOff && !HasLeft(info))
		{
			popupManager.Instance.ShowMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("COMMON_GARAGE_ITEM_ERROR"));
			return;
		}
		if (curAssetType == AssetType.CHARACTER)
			MENUScript.ChangeKartCharacter(0, info.assetId_);
		else if (curAssetType == AssetType.KART)
			MENUScript.ChangeKartCharacter(1, info.assetId_);
		else
			MENUScript.WearItem(EquipedItemSlotType.EquipedItem_SLOT, info.assetId_, !takeOff);

		KartOptions o = KartOptions.Instance;
		o.SaveRegistry();
		GUIKartViewer.Instance.ChangeKartCharacter((byte)o.Kart, (byte)o.Character, (byte)o.ItemHand, (byte)o.ItemHead, (byte)o.ItemFace, (byte)o.ItemKart);
		GUIKartViewer.Instance.Show();
		RefreshList();
	}
}
