/*
 * Sets up one track slot of the speed-mode list. Start gets the slot's main asset by list Index
 * and fills the track image, trophy, lock, name, record title and best time from that Index. It
 * then targets the touch button and paints the selection highlight through RefreshList. Touching a
 * slot scrolls the shared menu list to it and repaints this slot only.
 */
using UnityEngine;

public class list_speed_menu_front : MonoBehaviour {
	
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
	private string assetName;
	private string language;

	// Use this for initialization
	void Start () {
		go = transform.parent.gameObject;
		newItem = (IUIListObject)go.GetComponent(typeof(IUIListObject));
		
		btnArray = go.GetComponentsInChildren (typeof(UIButton), true);
		spriteArray = go.GetComponentsInChildren(typeof(AutoSprite), true);
		spriteTextArray = go.GetComponentsInChildren(typeof(SpriteText), true);

		language = MENUScript.LANGUAGE;
		assetName = TrackAssetDefinitionManager.Instance.GetMainAsset(newItem.Index);

		for(int i=0;i<spriteArray.Length;i++)
		{
			if(spriteArray[i].name == "trackImg") 
			{ 
				s = (AutoSprite)spriteArray[i];
				path=string.Format("image/track/{0}",assetName);
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				s.renderer.material.SetTexture("_MainTex", texture);
			}
			else if( spriteArray[i].name == "selectImg" ) 
			{
				selected = (AutoSprite)spriteArray[i];
				path="image/common/alpha";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selected.renderer.material.SetTexture("_MainTex", texture);
			}
			else if( spriteArray[i].name == "tropyImg" ) 
			{
				// The field s is reused for trackImg, tropyImg and lockImg, so it ends on
				// whichever matched last.
				s = (AutoSprite)spriteArray[i];
				int rank = KartOptions.Instance.GetWinCounter((byte)newItem.Index)[(int)GameMode.SPEED_MODE];
				// Win counts above 3 show tropy3, so a count of 5 loads image/singleplay/tropy3,
				// while counts 0 to 3 map to their own image.
				if(rank>3) rank = 3;

				path=string.Format("image/singleplay/tropy{0}", rank);
				
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				s.renderer.material.SetTexture("_MainTex", texture);
			}
			else if( spriteArray[i].name == "lockImg" ) 
			{
				s = (AutoSprite)spriteArray[i];
				// Lock state is keyed by the track index, as in the mission list.
				if( Statistics.Instance.IsTrackOpened(newItem.Index))
				{
					path = string.Format("image/singleplay/star0");
				}
				else
				{
					path = string.Format("image/singleplay/lock");
				}
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				s.renderer.material.SetTexture("_MainTex", texture);
			}
		}
			
		for(int i=0;i<spriteTextArray.Length;i++)
		{
			if(spriteTextArray[i].name == "mainModeTitle")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, "shadow");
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
				float TimeRecord = KartOptions.Instance.GetBestTime((byte)newItem.Index, (int)GameMode.SPEED_MODE);
				best_number = fontManager.changeFont(best_number, MENUScript.LANGUAGE, "normal");
				// A best time of exactly zero means no run is stored, so the no-record text shows
				// instead.
				if(TimeRecord == 0)
				{
					best_number.Text = MenuTextManager.Inst.GetText("MAIN_ITEMSPEED_NO_RECORD");
				}
				else
				{
					// TimeRecord is in seconds: 83.456 gives 83 / 60 = 1 minute, 83 % 60 = 23
					// seconds and 0.456 * 100 truncated to 45 hundredths, shown as 1:23:45. Float
					// error can make the last part one lower.
					int nMinute = (int)TimeRecord / 60;
					int nSecond = (int)TimeRecord % 60;
					int nPointX = (int)((TimeRecord - (int)TimeRecord) * 100);
					best_number.Text = string.Format("{0}:{1:00}:{2:00}", nMinute, nSecond, nPointX);
				}
			}
		}
		
		for(int i =0;i<btnArray.Length;i++)
		{
			// There is no break here, so with several touchArea buttons each gets this component
			// and Btn keeps the last one.
			if(btnArray[i].name == "touchArea")
			{
				Btn = (UIButton)btnArray[i];
				Btn.scriptWithMethodToInvoke = this;
			}
		}
		
		bIsInitialized = true;
		
		// This runs after bIsInitialized is set, so the first highlight is painted here.
		RefreshList();
	}
	
	private void UpdateList()
	{

	}
	
	private void RefreshList()
	{
		if (bIsInitialized)
		{
			// The slot matching MENUScript.getListIndex gets the selection background, and all
			// others get the alpha image.
			if (newItem.Index==MENUScript.getListIndex())
			{
				path="image/common/slot_select_bg";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selected.renderer.material.SetTexture("_MainTex", texture);
			}
			else
			{
				path="image/common/alpha";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selected.renderer.material.SetTexture("_MainTex", texture);
			}
		}
	}
	
	private void touchArea()
	{
		MENUScript.list.ScrollToItem(newItem.Index, 1.0f);
		
		RefreshList();
	}
}
