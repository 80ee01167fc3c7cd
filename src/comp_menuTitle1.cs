/*
 * Once at start, sets the font of the parent's SpriteText named comp_menuTitle1_text for the
 * current language and writes the default user name into it; only the first match is used.
 */
using UnityEngine;

public class comp_menuTitle1 : MonoBehaviour {

	
	GameObject go;
	Component[] spriteTextArray;
	
	SpriteText st;
	
	#region UNITY_FUNC
	// Use this for initialization
	void Start () 
	{
		go = transform.parent.gameObject;
		spriteTextArray = go.GetComponentsInChildren( typeof(SpriteText), true );
		
		for ( int i = 0; i < spriteTextArray.Length; i++ )
		{
			if ( spriteTextArray[i].name == "comp_menuTitle1_text" )
			{
				st = (SpriteText)spriteTextArray[i];
				
				st = fontManager.setFont(st, MENUScript.LANGUAGE, "normal");
				
				st.Text = KartOptions.Instance.DefaultUserName;
				
				break;
			}
		}
		
	}
	#endregion
}
