/*
 * Fills in one room row of the multiplayer room list from userData.instance_.mRoomDataDict at the
 * row index. The row shows the track title and image, the room name, and a speed or item mode
 * icon. Start builds the row, then RefreshList sets the selection highlight and reloads the track
 * title and image from the current room data. As a result, a change of track in the room shows up
 * on the next refresh. touchArea scrolls the shared list to this row and refreshes it.
 */
using UnityEngine;

public class list_multi_menu_roomlist : MonoBehaviour
{
	private GameObject go;
	private IUIListObject newItem;
	private bool bIsInitialized = false;
	
	private Texture2D texture;
	private AutoSprite s, s_track;
	private AutoSprite selected;
	private SpriteText st;
	private SpriteText name;
	private string fontEffect;
	private string language;

	public static int MapChange = 0;
	
	public void Start ()
	{
		fontEffect = MENUScript.FONT_EFFECT;
		language = MENUScript.LANGUAGE;
		
		go = transform.parent.gameObject;
		newItem 			= (IUIListObject)go.GetComponent(typeof (IUIListObject));
		Component[] sArray			= newItem.gameObject.GetComponentsInChildren(typeof (AutoSprite), true);
		Component[] stArray 		= newItem.gameObject.GetComponentsInChildren(typeof (SpriteText), true);
		Component[] btnArray		= newItem.gameObject.GetComponentsInChildren(typeof(UIButton), true);
	
		for(int i = 0; i < stArray.Length; i++)
		{
			if(stArray[i].name == "mainModeTitle") 
			{
				st = (SpriteText)stArray[i];
				st = fontManager.changeFont(st, language, "shadow");
				st.Text = TextManager.Instance.getValue((int)AssetType.TRACK, userData.instance_.mRoomDataDict[newItem.Index].TrackNumber, "Name");
			}
			if(stArray[i].name == "id_text") 
			{
				name = (SpriteText)stArray[i];
				name = fontManager.changeFont(name, language, "normal");
				// Rooms with RoomNumber 0 get an "AI - " prefix before the room name.
				if(userData.instance_.mRoomDataDict[newItem.Index].RoomNumber == 0)
				{
					name.Text = "AI - " + userData.instance_.mRoomDataDict[newItem.Index].Name;
				}
				else
					name.Text = userData.instance_.mRoomDataDict[newItem.Index].Name;
			}
			
		}
	

		for(int i = 0; i < sArray.Length; i++)
		{
			if(sArray[i].name == "trackImg") 
			{
				s_track = (AutoSprite)sArray[i];
				string path_track = string.Format("image/track/{0}", 
					TrackAssetDefinitionManager.Instance.GetMainAsset(userData.instance_.mRoomDataDict[newItem.Index].TrackNumber));
				texture = (Texture2D)Resources.Load(path_track, typeof(Texture2D));
				
				// If no track image loads, the sprite keeps its existing texture.
				if (texture != null)
				{
					s_track.gameObject.renderer.material.SetTexture("_MainTex", texture);
				}
			}
			else if(sArray[i].name == "speed_item") 
			{
				s = (AutoSprite)sArray[i];
				string path;
				// GameMode 1 shows the speed mode icon; any other value shows the item mode icon.
				if(userData.instance_.mRoomDataDict[newItem.Index].GameMode == 1)
				{
					path = string.Format("image/multiplay/mode_speed");
				}
				else
				{
					path = string.Format("image/multiplay/mode_item");
				}
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				s.gameObject.renderer.material.SetTexture("_MainTex", texture);
			}
			else if(sArray[i].name == "selectImg") 
			{
				selected = (AutoSprite)sArray[i];
				string path = "image/common/alpha";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selected.gameObject.renderer.material.SetTexture("_MainTex", texture);
				
			}
				
		}
		for(int i = 0; i < btnArray.Length; i++)
		{
			if(btnArray[i].name == "touchArea")
			{
				UIButton btn = (UIButton)btnArray[i];
				btn.scriptWithMethodToInvoke = this;
				// Only the first touchArea button is wired, because the loop stops there.
				break;
			}
		}
		
		// RefreshList does nothing until this flag is set, and it relies on the selected, st and
		// s_track references found above.
		bIsInitialized = true;
		RefreshList();
	}
	
	
	private void RefreshList()
	{
		if(bIsInitialized)
		{
 			// Only the row at the menu's current list index gets slot_select_bg; the other rows
 			// get the transparent image.
 			if(newItem.Index == MENUScript.getListIndex())
			{
				string path =  "image/common/slot_select_bg";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selected.gameObject.renderer.material.SetTexture("_MainTex", texture);
				
			}
			else
			{
				string path = "image/common/alpha";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selected.gameObject.renderer.material.SetTexture("_MainTex", texture);
			}

			// The track title and image are looked up again from the room data by row index on
			// every refresh, so they follow the room's current TrackNumber.
			st.Text = TextManager.Instance.getValue((int)AssetType.TRACK, userData.instance_.mRoomDataDict[newItem.Index].TrackNumber, "Name");

			string path_track = string.Format("image/track/{0}", 
					TrackAssetDefinitionManager.Instance.GetMainAsset(userData.instance_.mRoomDataDict[newItem.Index].TrackNumber));
			texture = (Texture2D)Resources.Load(path_track, typeof(Texture2D));
			
			// A missing track image leaves the sprite as it was, as in Start.
			if (texture != null)
				s_track.gameObject.renderer.material.SetTexture("_MainTex", texture);
		}
	}
	
	
	void touchArea()
	{
		// Scrolls the shared list to this room's row, then refreshes its highlight and track
		// display.
		MENUScript.list.ScrollToItem(newItem.Index, 1.0f);
		
		RefreshList();
	}
}
