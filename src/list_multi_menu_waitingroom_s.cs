/*
 * Sets up one track slot of the room's horizontal track list. Start wires the scroll lists, fills
 * the slot's title, images, mode icon and lock from the slot's list Index, and registers the touch
 * button. Host changes then switch the vertical list and this button on or off together. Once
 * Start has set bIsInitialized, GameTrackChanged and GameModeChanged repaint the highlight and the
 * mode icon from userData's waiting-room data, and touchArea scrolls the shared menu list to this
 * slot only for a player who can pick.
 */
using UnityEngine;

public class list_multi_menu_waitingroom_s : MonoBehaviour
{
	private GameObject go;
	private IUIListObject newItem;
	
	private bool bIsInitialized = false;
	
	private Texture2D texture;
	private AutoSprite s;
	private AutoSprite selected;
	private AutoSprite Mode;
	private SpriteText st;
	private UIButton Btn;
	
	private Object[] objArray;
	private UIScrollList list;
	private UIScrollList listV;

	public void Start()
	{
		// Menu position 7 takes input away from both lists, while any other position keeps the
		// vertical list touchable. Matching is by object name, so a missing list leaves its field
		// null for BecameHost, ButtonStop and ButtonReset.
		if( MENUScript.currentMenuPos == 7) //waitingroom
		{
			objArray = FindObjectsOfType(typeof(UIScrollList));
			for(int i = 0; i < objArray.Length; i++)
			{
				if(objArray[i].name == "ScrollListH")
				{
					list = (UIScrollList)objArray[i];
					list.collider.enabled=false;
				}
				
				if(objArray[i].name == "ScrollListV")
				{
					listV= (UIScrollList)objArray[i];
					listV.collider.enabled=false;
				}
			}
		}
		else
		{
			objArray = FindObjectsOfType(typeof(UIScrollList));
			for(int i = 0; i < objArray.Length; i++)
			{
				if(objArray[i].name == "ScrollListH")
				{
					list = (UIScrollList)objArray[i];
					list.collider.enabled=false;
				}
				if(objArray[i].name == "ScrollListV")
				{
					listV= (UIScrollList)objArray[i];
					listV.collider.enabled=true;
				}
			}
		}
		
		go = transform.parent.gameObject;
		
		newItem = (IUIListObject)go.GetComponent(typeof(IUIListObject));
		
		// The XML "Asset" name drives both the texture path and the track index used for the
		// title text and the lock check.
		string a_szAssetName = TrackAssetDefinitionManager.Instance.GetXmlData("Asset", newItem.Index);
		// The text and lock steps below use this track index, not the list Index.
		int trackIdx = TrackAssetDefinitionManager.Instance.GetAssetIndex(a_szAssetName);
		
		// Children are fetched including inactive ones (the true argument), so hidden sprites are
		// set up too.
		Component[] spriteArray = newItem.gameObject.GetComponentsInChildren(typeof(AutoSprite), true);
		Component[] spriteTextArray = newItem.gameObject.GetComponentsInChildren(typeof(SpriteText), true);
		Component[] btnArray = newItem.gameObject.GetComponentsInChildren(typeof(UIButton), true);
		
		for(int i =0;i<spriteTextArray.Length;i++)
		{
			if(spriteTextArray[i].name == "mainModeTitle")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, MENUScript.LANGUAGE, "shadow");
				st.Text = TextManager.Instance.getValue((int)AssetType.TRACK, trackIdx, "Name");	
			}
		}
		
		for(int i =0;i<spriteArray.Length;i++)
		{
			if( spriteArray[i].name == "trackImg" ) 
			{
				s = (AutoSprite)spriteArray[i];
				string path=string.Format("image/track/{0}", a_szAssetName);
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				s.renderer.material.SetTexture("_MainTex", texture);
			}
			else if( spriteArray[i].name == "speed_item" ) 
			{
				Mode = (AutoSprite)spriteArray[i];
				// Game mode 1 shows the speed icon and every other value shows the item icon, the
				// same rule GameModeChanged applies later.
				if(userData.instance_.mWaitRoomData.GameMode == 1)
				{
					texture = (Texture2D)Resources.Load("image/multiplay/mode_speed",typeof(Texture2D));
				}
				else
				{
					texture = (Texture2D)Resources.Load("image/multiplay/mode_item",typeof(Texture2D));
				}
				Mode.renderer.material.SetTexture("_MainTex", texture);
			}
			else if( spriteArray[i].name == "selectImg" ) 
			{
				selected = (AutoSprite)spriteArray[i];
				string path="image/common/alpha";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selected.renderer.material.SetTexture("_MainTex", texture);
			}
			else if( spriteArray[i].name == "lockImg" ) 
			{
				s = (AutoSprite)spriteArray[i];
				string path;
				if( Statistics.Instance.IsTrackOpened(trackIdx) )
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
		
		for(int i =0;i<btnArray.Length;i++)
		{
			if(btnArray[i].name == "touchArea")
			{
				Btn = (UIButton)btnArray[i];
				// Makes this component the target script of the touchArea button. The loop stops
				// at the first button with that name, and the code after the loop needs one to
				// exist.
				Btn.scriptWithMethodToInvoke = this;
				break;
			}
		}
		
		// This is set before the tail call so that GameTrackChanged's guard lets the first
		// highlight through.
		bIsInitialized = true;
		
		// The branches differ only in whether the button takes touches; both paint the current
		// selection.
		if(CanPickTrack())
		{
			Btn.collider.enabled = true;
			GameTrackChanged();
		}
		else
		{
			Btn.collider.enabled = false;
			GameTrackChanged();
		}
	}
	
	public void ReadyStatusChanged()
	{
	}

	/// <summary>
	/// Only the vertical list and this slot's button follow host status; the horizontal list stays
	/// as Start left it.
	/// </summary>
	public void BecameHost(bool bHost)
	{
		Debug.Log("BecameHost");
		if (bHost)
		{
			listV.collider.enabled=true;
			Btn.collider.enabled = true;
		}
		else
		{
			listV.collider.enabled=false;
			Btn.collider.enabled = false;
		}
	}
	
	public void ButtonStop()
	{
		listV.collider.enabled=false;
		Btn.collider.enabled = false;
	}
	
	public void ButtonReset()
	{
		listV.collider.enabled=true;
		Btn.collider.enabled = true;
	}
	
	public void GameTrackChanged()
	{
		// Repaints only while WarningCount is at most 3. The slot whose Index equals the room's
		// TrackNumber gets the selection background and every other slot gets the alpha image, so
		// TrackNumber 2 highlights only the slot with Index 2.
		if(bIsInitialized && KartManager.Instance.WarningCount <=3)
		{
			if( newItem.Index ==userData.Instance.mWaitRoomData.TrackNumber)
			{
				string path="image/common/slot_select_bg";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selected.renderer.material.SetTexture("_MainTex", texture);
			}
			else
			{
				string path="image/common/alpha";
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				selected.renderer.material.SetTexture("_MainTex", texture);
			}
		}
	}
	
	public void GameModeChanged()
	{
		// This guard admits a WarningCount of at most 2, one less than GameTrackChanged's guard.
		if(bIsInitialized && KartManager.Instance.WarningCount < 3)
		{
			if(userData.instance_.mWaitRoomData.GameMode ==1 )
			{
				texture = (Texture2D)Resources.Load("image/multiplay/mode_speed",typeof(Texture2D));
				Mode.renderer.material.SetTexture("_MainTex", texture);
			}
			else
			{
				texture = (Texture2D)Resources.Load("image/multiplay/mode_item",typeof(Texture2D));
				Mode.renderer.material.SetTexture("_MainTex", texture);
			}
		}
	}
	
	private void RefreshList()
	{
	}
	
	/// <summary>
	/// The host picks the track; on the make-room screen (menu position 6) the player making the
	/// room is its host-to-be.
	/// </summary>
	private bool CanPickTrack()
	{
		return RushNetworkManager.Inst.RushServer.Mode == RushSessionMode.HOST || MENUScript.currentMenuPos == 6;
	}
	
	private void touchArea()
	{		
		// A player who is neither host nor on the make-room screen can press, but nothing scrolls.
		if(CanPickTrack())
		{
			MENUScript.list.ScrollToItem(newItem.Index, 1.0f);
		}
	}
	
	private void GameUserChanged()
	{		
	}
	
}
