/*
 * Runs the same three-way selector for the shop. Start binds selectType1 to selectType3 under the
 * parent to this script and checks the button that matches the current shop menu position. Each
 * pick redraws the kart viewer from the player's KartOptions loadout, then moves MENUScript to the
 * matching shop menu and tells every object tagged Shop that the menu changed.
 */
using UnityEngine;

public class comp_selectshop_kart_char_item : MonoBehaviour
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
		
		// When the current position is none of the three shop positions, no button is set here.
		if (MENUScript.currentMenuPos == (int)MENUScript.MENU_POS.KART_SHOP_ITEM_SELECT_CHARACTER) {
			characterBtn.Value = true;
		} else if (MENUScript.currentMenuPos == (int)MENUScript.MENU_POS.KART_SHOP_ITEM_SELECT_KART) {
			kartBtn.Value = true;
		} else if (MENUScript.currentMenuPos == (int)MENUScript.MENU_POS.SHOP_ITEM_SELECT_ITEM) {
			itemBtn.Value = true;
		}
	}
	
	// Use this for initialization
	private void selectType1()
	{
		// Reapplies the saved kart, character and four item slots, each cast to byte, so the
		// viewer shows the equipped loadout before the tab changes.
		GUIKartViewer.Instance.ChangeKartCharacter((byte)KartOptions.Instance.Kart, (byte)KartOptions.Instance.Character, (byte)KartOptions.Instance.ItemHand, (byte)KartOptions.Instance.ItemHead, (byte)KartOptions.Instance.ItemFace, (byte)KartOptions.Instance.ItemKart);
		MENUScript.SetCurrentMenu((int)MENUScript.MENU_POS.KART_SHOP_ITEM_SELECT_KART);

		// FindGameObjectsWithTag returns only active objects. Each one gets ShopMenuChanged with
		// true, and by default SendMessage logs an error for an object that has no such method.
		GameObject[] shops = GameObject.FindGameObjectsWithTag("Shop");
		
		foreach (GameObject shop in shops) {
			shop.SendMessage("ShopMenuChanged", true);
		}
	}
	
	// Use this for initialization
	private void selectType2()
	{
		GUIKartViewer.Instance.ChangeKartCharacter((byte)KartOptions.Instance.Kart, (byte)KartOptions.Instance.Character, (byte)KartOptions.Instance.ItemHand, (byte)KartOptions.Instance.ItemHead, (byte)KartOptions.Instance.ItemFace, (byte)KartOptions.Instance.ItemKart);
		MENUScript.SetCurrentMenu((int)MENUScript.MENU_POS.KART_SHOP_ITEM_SELECT_CHARACTER);

		GameObject[] shops = GameObject.FindGameObjectsWithTag("Shop");
		
		foreach (GameObject shop in shops) {
			shop.SendMessage("ShopMenuChanged", true);
		}
	}
	private void selectType3()
	{	
		GUIKartViewer.Instance.ChangeKartCharacter((byte)KartOptions.Instance.Kart, (byte)KartOptions.Instance.Character, (byte)KartOptions.Instance.ItemHand, (byte)KartOptions.Instance.ItemHead, (byte)KartOptions.Instance.ItemFace, (byte)KartOptions.Instance.ItemKart);
		MENUScript.SetCurrentMenu((int)MENUScript.MENU_POS.SHOP_ITEM_SELECT_ITEM);

		GameObject[] shops = GameObject.FindGameObjectsWithTag("Shop");
		
		foreach (GameObject shop in shops) {
			shop.SendMessage("ShopMenuChanged", true);
		}
	}
}
