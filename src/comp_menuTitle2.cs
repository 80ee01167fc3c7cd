/*
 * Once at start, sets the parent's SpriteText named title to the current menu's name, looked up
 * from TextManager's main-menu table by MENUScript.currentMenuPos, so later menu changes are not
 * reflected.
 */
using UnityEngine;

public class comp_menuTitle2 : MonoBehaviour {

	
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
			if ( spriteTextArray[i].name == "title" )
			{
				st = (SpriteText)spriteTextArray[i];
				
				st = fontManager.changeFont(st, MENUScript.LANGUAGE, "main");
				
				st.Text = TextManager.Instance.getValue((int)TextType.MENU_MAIN, MENUScript.currentMenuPos, "Name");
				break;
			}
		}	
	}
	#endregion
}
