/*
 * Fills one track slot of a settings list. Start takes the slot's XML asset name by list Index,
 * loads that track image onto the first child named trackImg and sets the track-name title, while
 * the record title and time show fixed text.
 */
using UnityEngine;

public class list_setting_menu_front : MonoBehaviour {
	
	private Component[] spriteArray;
	private Component[] spriteTextArray;

	private IUIListObject newItem;
	private GameObject go;
	
	private AutoSprite s;
	private SpriteText st;
	private Texture2D texture;
	
	private string path;
	private string assetName;
	private string fontEffect;
	private string language;
	
	// Use this for initialization
	void Start () {
		Debug.Log("Start() > edit script/list/list_item_menu_front.cs");
		
		go = transform.parent.gameObject;
		newItem = (IUIListObject)go.GetComponent(typeof(IUIListObject));
		
		fontEffect = MENUScript.FONT_EFFECT;
		language = MENUScript.LANGUAGE;
		
		// The same Index also keys the TextManager track name below.
		assetName = TrackAssetDefinitionManager.Instance.GetXmlData("Asset", newItem.Index);
		
		spriteArray = newItem.gameObject.GetComponentsInChildren(typeof(AutoSprite), true);
		
		spriteTextArray = newItem.gameObject.GetComponentsInChildren(typeof(SpriteText), true);
		
		for(int i = 0 ; i < spriteArray.Length ; i++)
		{
			if(spriteArray[i].name == "trackImg")
			{ 
				s = (AutoSprite)spriteArray[i];
				// The loop stops at the first trackImg, and the texture step below needs one to
				// have been found.
				break;
			}
		}
		path=string.Format("image/track/{0}",assetName);
		texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
		s.renderer.material.SetTexture("_MainTex", texture);
		
		for(int i=0;i<spriteTextArray.Length;i++)
		{
			if(spriteTextArray[i].name == "mainModeTitle")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = TextManager.Instance.getValue((int)AssetType.TRACK, newItem.Index, "Name");	
			}
			else if(spriteTextArray[i].name == "recodeTitle")
			{
				// These two texts keep their existing font, unlike mainModeTitle, which goes
				// through fontManager.
				st = (SpriteText)spriteTextArray[i];
				st.Text = "High Speed";
			}
			else if(spriteTextArray[i].name == "highRecode")
			{
				st = (SpriteText)spriteTextArray[i];
				st.Text = "01:11:12";
			}
		}
	}
	
	private void RefreshList()
	{
		
	}
}
