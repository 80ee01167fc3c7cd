/*
 * Fills in one track row of the item-mode single play list: the track image, trophy image, lock or
 * unlock mark, track name and best item-mode time. Start resolves all of these from the row index
 * alone. It then sets bIsInitialized and calls RefreshList, which sets the selection highlight.
 * touchArea scrolls the shared list to the row and refreshes that highlight again.
 */
using UnityEngine;

public class list_item_menu_front : MonoBehaviour
{
	private GameObject go;
	private Component[] spriteArray;
	private Component[] spriteTextArray;
	private Component[] btnArray;
					
	private bool bIsInitialized = false;
	private UIButton Btn;
	private IUIListObject newItem;
	private AutoSprite s;
	private AutoSprite selected;
	private SpriteText st;
	private SpriteText best_number;
	
	private Texture2D texture;
	
	private string path;
	
	private int assetIdx;
	private string assetName;
	
	private int preIndex;
	
	void Start ()
	{
		go 					= transform.parent.gameObject;
		newItem 			= (IUIListObject)go.GetComponent(typeof (IUIListObject));
		spriteArray 		= go.gameObject.GetComponentsInChildren(typeof (AutoSprite), true);
		spriteTextArray 	= go.gameObject.GetComponentsInChildren(typeof (SpriteText), true);
		btnArray			= go.GetComponentsInChildren(typeof(UIButton), true);
		
		
		// The row index doubles as the track index for the asset name, lock, title and records.
		assetName = TrackAssetDefinitionManager.Instance.GetMainAsset(newItem.Index);
		
				
		for(int i = 0; i < spriteArray.Length; i++)
		{
			if(spriteArray[i].name == "trackImg") 
			{
				s = (AutoSprite)spriteArray[i];
				path = string.Format("image/track/{0}", assetName);
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				s.gameObject.renderer.material.SetTexture("_MainTex", texture);
			}
			else if(spriteArray[i].name == "selectImg") 
			{
				selected = (AutoSprite)spriteArray[i];
				path = "image/common/alpha";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selected.gameObject.renderer.material.SetTexture("_MainTex", texture);
				
			}
			else if (spriteArray[i].name == "tropyImg")
			{
				s = (AutoSprite)spriteArray[i];
				// The trophy image follows the item-mode win count for this track, capped at 3:
				// five wins load tropy3, while zero wins load tropy0.
				int tropyNum = KartOptions.Instance.GetWinCounter((byte)newItem.Index)[(int)GameMode.ITEM_MODE];
				
				if(tropyNum > 3)
					tropyNum = 3;
				path = string.Format("image/singleplay/tropy{0}", tropyNum);
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				s.gameObject.renderer.material.SetTexture("_MainTex", texture);
			}
			else if (spriteArray[i].name == "lockImg")
			{
				s = (AutoSprite)spriteArray[i];
				
				// Unlocked tracks (by track index, as in the mission list) show the star0 image in
				// place of the lock.
				if(Statistics.Instance.IsTrackOpened(newItem.Index))
				{
					
					path = string.Format("image/singleplay/star0");
				}
				else
				{
					
					path = string.Format("image/singleplay/lock");
				}
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				s.gameObject.renderer.material.SetTexture("_MainTex", texture);
					
			}
			
		}
		
		for(int i = 0; i < spriteTextArray.Length; i++)
		{
			if(spriteTextArray[i].name == "mainModeTitle") 
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, MENUScript.LANGUAGE, "shadow");
				// The title is looked up by row index as a track asset.
				st.Text = TextManager.Instance.getValue((int)AssetType.TRACK, newItem.Index, "Name");
			}
			else if(spriteTextArray[i].name == "recodeTitle") 
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, MENUScript.LANGUAGE, "normal");
				st.Text = MenuTextManager.Inst.GetText("MAIN_ITEMSPEED_RECORD");
			}
			else if(spriteTextArray[i].name == "best_number") 
			{
				best_number = (SpriteText)spriteTextArray[i];
				float bestTime = KartOptions.Instance.GetBestTime((byte)newItem.Index, (int)GameMode.ITEM_MODE);
				best_number = fontManager.changeFont(best_number, MENUScript.LANGUAGE, "normal");
				
				// A stored best time of 0 means no recorded run, so the no-record text is shown
				// instead of a time.
				if(bestTime == 0)
				{
					best_number.Text = MenuTextManager.Inst.GetText("MAIN_ITEMSPEED_NO_RECORD");
				}
				else
				{
					// The time is split into whole minutes, whole seconds, and hundredths taken
					// from the fractional part. For example, 75.5 seconds gives 1, 15 and 50,
					// shown as 1:15:50.
					int minutes = (int)bestTime / 60;
					int second = (int)bestTime % 60;
					int miliSecond = (int)((bestTime - (int)bestTime) * 100.0f);
					best_number.Text = string.Format("{0}:{1:00}:{2:00}", minutes, second, miliSecond);
				}
			}
			
		}
		
		// initilaize button
		for(int i = 0; i < btnArray.Length; i++)
		{
			// Only the first button named touchArea is wired, because the loop stops there.
			if(btnArray[i].name == "touchArea")
			{
				Btn = (UIButton)btnArray[i];
				Btn.scriptWithMethodToInvoke = this;
				break;
			}
		}
		
		
		// RefreshList does nothing until this flag is set, so the first highlight is applied here,
		// after selected has been found.
		bIsInitialized = true;
		RefreshList();
		
		
	}
	
	void UpdateList()
	{
	
	}
	
	void RefreshList()
	{
		
		
		if(bIsInitialized)
		{
 			// The row matching the menu's current list index shows slot_select_bg; every other row
 			// shows the transparent image.
 			if(newItem.Index == MENUScript.getListIndex())
			{
				path =  "image/common/slot_select_bg";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selected.gameObject.renderer.material.SetTexture("_MainTex", texture);
				
			}
			else
			{
				path = "image/common/alpha";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selected.gameObject.renderer.material.SetTexture("_MainTex", texture);
			}
			
			
		}
	}
	
	
	void touchArea()
	{
		
		// Scrolls the shared list to this row, then updates this row's highlight.
		MENUScript.list.ScrollToItem(newItem.Index, 1.0f);
		RefreshList();
	}
}
