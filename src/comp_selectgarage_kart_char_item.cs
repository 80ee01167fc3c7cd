/*
 * Drives the garage's kart, character and item selector. Start binds the radio buttons named
 * selectType1 to selectType3 under the parent to this script, so their clicks call the methods of
 * the same names. It then checks the button that matches MENUScript's current menu position. A
 * pick switches the current menu, except the item type, which is refused with a popup when the
 * player owns no items.
 */
using UnityEngine;

public class comp_selectgarage_kart_char_item : MonoBehaviour
{
	private GameObject go;

	private Component[] radioArray;
	private UIRadioBtn characterBtn;
	private UIRadioBtn kartBtn;
	private UIRadioBtn itemBtn;

	// Use this for initialization
	void Start ()
	{
		go = transform.parent.gameObject;
		//for AutoSpriteControlBase
		radioArray = go.GetComponentsInChildren (typeof(UIRadioBtn), true);
		
		// The three tests are separate ifs, but the names differ, so at most one matches per
		// component; a later child with the same name replaces the earlier field.
		for (int i = 0; i < radioArray.Length; i ++) {
			if (radioArray [i].name == "selectType1") {
				kartBtn = (UIRadioBtn)radioArray [i];
				kartBtn.scriptWithMethodToInvoke = this;
			}
			if (radioArray [i].name == "selectType2") {
				characterBtn = (UIRadioBtn)radioArray [i];
				characterBtn.scriptWithMethodToInvoke = this;
			}
			if (radioArray [i].name == "selectType3") {
				itemBtn = (UIRadioBtn)radioArray [i];
				itemBtn.scriptWithMethodToInvoke = this;
			}
		}

		if (MENUScript.currentMenuPos == (int)MENUScript.MENU_POS.KART_GARAGE_ITEM_SELECT_CHARACTER) {
			characterBtn.Value = true;
		} else if (MENUScript.currentMenuPos == (int)MENUScript.MENU_POS.KART_GARAGE_ITEM_SELECT_KART) {
			kartBtn.Value = true;
		} else if (MENUScript.currentMenuPos == (int)MENUScript.MENU_POS.GARAGE_ITEM_SELECT_ITEM) {
			itemBtn.Value = true;
		}
	}
	
	// Use this for initialization
	private void selectType1()
	{
		MENUScript.SetCurrentMenu((int)MENUScript.MENU_POS.KART_GARAGE_ITEM_SELECT_KART);
	}
	
	// Use this for initialization
	private void selectType2()
	{
		MENUScript.SetCurrentMenu((int)MENUScript.MENU_POS.KART_GARAGE_ITEM_SELECT_CHARACTER);
	}
	private void selectType3()
	{
		// With no owned items the menu position stays as it was, and the switch below sets the
		// button of that position back on in the radio group.
		if (GarageManager.Instance.myItems[AssetType.ITEM].Count > 0) {
			MENUScript.SetCurrentMenu((int)MENUScript.MENU_POS.GARAGE_ITEM_SELECT_ITEM);
		} else {
			popupManager.Instance.ShowMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("COMMON_GARAGE_ITEM_ERROR"));

			switch (MENUScript.currentMenuPos) {
			case (int)MENUScript.MENU_POS.KART_GARAGE_ITEM_SELECT_CHARACTER:
				characterBtn.Value = true;
				break;
			case (int)MENUScript.MENU_POS.KART_GARAGE_ITEM_SELECT_KART:
				kartBtn.Value = true;
				break;
			case (int)MENUScript.MENU_POS.GARAGE_ITEM_SELECT_ITEM:
				itemBtn.Value = true;
				break;
			}
		}
	}
}
