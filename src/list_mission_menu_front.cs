/*
 * Fills in one mission row of the single play list: the track image, a star image from the mission
 * level, a lock or unlock mark, the track name and the mission name. Start takes the mission's
 * asset name from MissionAssetDefinitionManager at the row index. It resolves that name to a track
 * index and a mission index, which the images and titles then use. RefreshList sets the selection
 * highlight once Start has finished, and touchArea scrolls the shared list and refreshes the row.
 */
using UnityEngine;

public class list_mission_menu_front : MonoBehaviour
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
	
	private Texture2D texture;
	
	private string path;
	private string fontEffect;
	private string language;
	private string assetName;
	
	private int trackIdx;
	private int missionIdx;

	
	void Start ()
	{
		
		go 					= transform.parent.gameObject;
		newItem 			= (IUIListObject)go.GetComponent(typeof (IUIListObject));
		btnArray			= go.GetComponentsInChildren(typeof(UIButton), true);
		spriteArray 		= go.GetComponentsInChildren(typeof (AutoSprite), true);
		spriteTextArray 	= go.GetComponentsInChildren(typeof (SpriteText), true);
		
		// The font effect and language are copied once. The mission title uses the shared effect,
		// while the track title is fixed to shadow.
		fontEffect = MENUScript.FONT_EFFECT;
		language = MENUScript.LANGUAGE;
		
		int missionAssetCount = MissionAssetDefinitionManager.Instance.GetAssetCount();
	
		assetName = MissionAssetDefinitionManager.Instance.GetXmlData("Asset", newItem.Index);
		// With no asset name, trackIdx and missionIdx keep their default of 0, so the titles and
		// lock check below use index 0.
		if(assetName != null)
		{
			trackIdx = TrackAssetDefinitionManager.Instance.GetAssetIndex(assetName);
			// missionIdx is the position of the asset name in the mission definitions; it selects
			// the mission title and is the scroll target in touchArea.
			missionIdx = MissionAssetDefinitionManager.Instance.GetAssetIndex(assetName);
		}
		
		for(int i = 0; i < spriteArray.Length; i++)
		{	
			// Looked up again for every sprite; a null level skips all images and logs an error
			// per sprite, leaving selected unset (RefreshList then skips it).
			string starCount = MissionAssetDefinitionManager.Instance.GetXmlData("Level", newItem.Index);
			if(starCount != null)
			{	
				// initialize track Image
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
				// initialize star Image
				else if (spriteArray[i].name == "starImg")
				{
					s = (AutoSprite)spriteArray[i];
					// The star image name is the mission's Level string inserted as is.
					path = string.Format("image/singleplay/star{0}", starCount);
					texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
					s.gameObject.renderer.material.SetTexture("_MainTex", texture);
				}
				// initialize lock Image
				else if (spriteArray[i].name == "lockImg")
				{
					s = (AutoSprite)spriteArray[i];
					
					// The lock state follows the track index resolved from the asset name, not the
					// row index.
					if(Statistics.Instance.IsTrackOpened(trackIdx))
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
			else
			{
				Debug.Log("Error while accessing wrong Mission index " + newItem.Index);
			}
		}
		
		for(int i = 0; i < spriteTextArray.Length; i++)
		{
			if(spriteTextArray[i].name == "mainModeTitle") 
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, "shadow");
				// The track title uses trackIdx and the mission title uses missionIdx, both
				// derived from the same asset name.
				st.Text = TextManager.Instance.getValue((int)AssetType.TRACK, trackIdx, "Name");
			}
			else if(spriteTextArray[i].name == "missionTitle") 
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = TextManager.Instance.getValue((int)AssetType.MISSION, missionIdx, "Name");
			}
		}
		
		for(int i = 0; i < btnArray.Length; i++)
		{
			if(btnArray[i].name == "touchArea")
			{
				Btn = (UIButton)btnArray[i];
				Btn.scriptWithMethodToInvoke = this;
				break;
			}
		}
		
		// RefreshList does nothing until this flag is set, so the first highlight is applied here.
		bIsInitialized = true;
		RefreshList();
		
		
	}
	
	
	void RefreshList()
	{
		
		
		// A row without mission level data has no selection sprite.
		if(bIsInitialized && selected != null)
		{
 			// Only the row at the menu's current list index shows slot_select_bg; all other rows
 			// get the transparent image.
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
		MENUScript.list.ScrollToItem(missionIdx, 1.0f);
		RefreshList();
	}
}
