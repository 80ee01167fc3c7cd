/*
 * Fills in one garage list row for an owned character, kart or gear item and keeps its usage label
 * current. Start finds the row's child sprites, texts and touch button by name, then
 * GarageMenuChanged sets the asset type and image folder from the current menu position. Start
 * then picks the owned item whose position in GarageManager's dictionary matches the row index,
 * and shows its image and name. ShowSubItem writes the usage or remaining-time label, and
 * FixedUpdate reruns it about once a second. RefreshList swaps the selection highlight and asks
 * the garage explain panel to refresh too.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

public class list_garage_menu_front : MonoBehaviour
{
	private Component[] spriteArray;
	private Component[] spriteTextArray;
	private Component[] btnArray;
	
	private bool bIsInitialized = false;
	private GameObject go;
	
	private Texture2D texture;
	private UIButton Btn;
	private IUIListObject newItem;
	
	private AutoSprite itemSprite;
	private AutoSprite selectSprite;
	private SpriteText titleText;
	private SpriteText timeText;
	private AutoSprite giftIcon;
	
	
	private string language;
	private string typeName;
	private string path;
	
	private AssetType curAssetType;
	private RushItemInfo m_Item;
	
	float fElapseTime  = 0;
	int   resRemainTime;
	void Start ()
	{
		language = MENUScript.LANGUAGE;
		// The list row object is the parent, and the child lookups below search its whole subtree,
		// inactive children included.
		go = transform.parent.gameObject;
		newItem = (IUIListObject)go.GetComponent(typeof (IUIListObject));
		spriteArray 		= go.GetComponentsInChildren(typeof (AutoSprite), true);
		spriteTextArray 		= go.GetComponentsInChildren(typeof (SpriteText), true);
		btnArray			= go.GetComponentsInChildren(typeof(UIButton), true);
		
		for(int i = 0; i < spriteArray.Length; i++)
		{
			if (spriteArray[i].name == "itemImg")
			{
				itemSprite = (AutoSprite)spriteArray[i];
			}
			else if(spriteArray[i].name == "gift_icon")
			{
				giftIcon = (AutoSprite)spriteArray[i];
				giftIcon.gameObject.SetActiveRecursively(false);
			}
			else if (spriteArray[i].name == "selectImg")
				selectSprite = (AutoSprite)spriteArray[i];
		}
		
		for(int i = 0; i < btnArray.Length; i++)
		{
			if(btnArray[i].name == "touchArea")
			{
				Btn = (UIButton)btnArray[i];
				// Routes this button's touch to the touchArea method of this script.
				Btn.scriptWithMethodToInvoke = this;
				break;
			}
			else if(btnArray[i].name == "under_bar")
				((UIButton)btnArray[i]).Text = "";
		}
		
		for(int i = 0; i < spriteTextArray.Length; i++)
		{
			if(spriteTextArray[i].name == "Title") 
			{
				titleText = (SpriteText)spriteTextArray[i];
				titleText = fontManager.changeFont(titleText, language, "shadow");
			}
			else if(spriteTextArray[i].name == "timeText")
			{
				timeText = (SpriteText)spriteTextArray[i];
				timeText = fontManager.changeFont(timeText, language, "shadow");
			}
		}
		
		// The flag must be set before GarageMenuChanged, whose body is skipped otherwise. That
		// call must also come before the dictionary lookup, because it sets curAssetType and
		// typeName.
		bIsInitialized = true;
		GarageMenuChanged();
		
		Dictionary<int, RushItemInfo> dictItems = GarageManager.Instance.myItems[curAssetType];
		int cntr = 0;
		
		// The row index counts keys in the dictionary's enumeration order, not key values: a row
		// with Index 2 takes the third key enumerated.
		foreach (int i in dictItems.Keys)
		{
			if (cntr == newItem.Index)
			{
				m_Item = GarageManager.Instance.myItems[curAssetType][i];	
				
				// image load & show
				path = string.Format("image/{0}/{1}", typeName, m_Item.asset_);
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				// A missing item image falls back to the shared error image.
				if(texture == null)
				{
					texture = (Texture2D)Resources.Load("image/gearitem/image_error", typeof(Texture2D));
				}
				itemSprite.gameObject.renderer.material.SetTexture("_MainTex", texture);
				
				// text show
				titleText.Text = TextManager.Instance.getValue((int)curAssetType, m_Item.assetId_.ToString(), "Name");
				
				break;
			}
			
			cntr++;
		}

		ShowSubItem(m_Item.useType_, m_Item.purchasedId_);
	}
	
	void ShowSubItem(RushItemUseType type, int purchasedId)
	{
		if (m_Item != null)
		{
			switch(type)
			{
			case RushItemUseType.USE_PERMANENT:
				timeText.Text = MenuTextManager.Inst.GetText("MAIN_FOREVER_USE_ITEM_LIST");
				break;
			case RushItemUseType.USE_CONSUMABLE:
				timeText.Text = m_Item.remains_ + MenuTextManager.Inst.GetText("MAIN_NUMBER_TEXT");
				break;
			case RushItemUseType.USE_SUBSCRIPTION:
				if(0 == purchasedId) 
				{
					timeText.Text = MenuTextManager.Inst.GetText("MAIN_STORE_LTE");
				}
				else
				{
					// Remaining seconds are remains_ minus the seconds since purchase, floored at
					// 0. Example: remains_ of 86400 with one hour elapsed gives 82800, so t.Days
					// is 0 and the label reads 23:00:00.
					TimeSpan gap = DateTime.Now - m_Item.purchasedTime_;
					resRemainTime = m_Item.remains_ - Convert.ToInt32(gap.TotalSeconds);
					if(0 > resRemainTime) resRemainTime = 0;
					TimeSpan t = TimeSpan.FromSeconds(Convert.ToDouble(resRemainTime));

					
					// Any part day rounds up; under a day shows hh:mm:ss.
					if(0 < t.Days)
					{
						timeText.Text = "D-" + Math.Ceiling(t.TotalDays) + MenuTextManager.Inst.GetText("MAIN_DAY_TEXT");
					}
					else
					{
						timeText.Text = string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
					}
					
					// At 23 hours or less remaining, the explain panel is told to refresh on every
					// call, which is about once a second from FixedUpdate.
					if(t.TotalHours <= 23)
						GameObject.Find("comp_explain_garage(Clone)/_script").SendMessage("RefreshList");	
				}
				break;
			}
		}
	}
	
	void FixedUpdate()
	{
		// The check runs before this step's time is added, and resetting to 0 drops any overshoot,
		// so label updates come at least one second apart.
		if(fElapseTime >= 1)
		{
			ShowSubItem(m_Item.useType_, m_Item.purchasedId_);
			fElapseTime = 0;
		}
		fElapseTime += Time.deltaTime;
	}
	
	void GarageMenuChanged()
	{
		if(bIsInitialized)
		{
			// A menu position outside these three cases leaves typeName and curAssetType
			// unchanged.
			switch (MENUScript.currentMenuPos)
			{
			case (int)MENUScript.MENU_POS.KART_GARAGE_ITEM_SELECT_CHARACTER:
				typeName = "character";
				curAssetType = AssetType.CHARACTER;
				break;
			case (int)MENUScript.MENU_POS.KART_GARAGE_ITEM_SELECT_KART:
				typeName = "kart";
				curAssetType = AssetType.KART;
				break;
			case (int)MENUScript.MENU_POS.GARAGE_ITEM_SELECT_ITEM:
				typeName = "gearitem";
				curAssetType = AssetType.ITEM;
				break;
			}
			RefreshList();
		}
	}
	
	void RefreshList()
	{
		if(bIsInitialized)
		{	
			// Only the row whose index equals the menu's current list index gets the selected
			// background; every other row gets the transparent image.
			if(newItem.Index == MENUScript.getListIndex())
			{
				texture = (Texture2D)Resources.Load("image/common/slot_select_bg", typeof(Texture2D));
				selectSprite.gameObject.renderer.material.SetTexture("_MainTex", texture);
			}
			else
			{
				texture = (Texture2D)Resources.Load("image/common/alpha", typeof(Texture2D));
				selectSprite.gameObject.renderer.material.SetTexture("_MainTex", texture);
			}

			
			GameObject.Find("comp_explain_garage(Clone)/_script").SendMessage("RefreshList");
		}
	}
	
	
	void touchArea()
	{
		// Scrolls the shared list to this row, then refreshes only this row's highlight.
		MENUScript.list.ScrollToItem(newItem.Index, 1.0f);
		RefreshList();
	}
}
