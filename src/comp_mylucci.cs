/*
 * Shows the player's Lucci and RushPoint totals from KartOptions in two sibling SpriteText labels.
 * Start finds them by name under the parent object and swaps their font, and Update rewrites both
 * texts every frame so they follow the current values.
 */
using UnityEngine;

public class comp_mylucci : MonoBehaviour
{
	private GameObject go;
	private Component[] spriteTextArray;

	private SpriteText st_lucci;
	private SpriteText st_rp;

	// Use this for initialization
	void Start ()
	{
		go = transform.parent.gameObject;
		spriteTextArray = go.GetComponentsInChildren (typeof(SpriteText), true);
	
		for(int i = 0; i < spriteTextArray.Length ; i++) {
			if(spriteTextArray [i].name == "myLucci_title") {
				st_lucci = (SpriteText)spriteTextArray [i];
				// changeFont returns the label to use, so its result replaces the one just found.
				st_lucci = fontManager.changeFont (st_lucci, MENUScript.LANGUAGE, "normal");
				st_lucci.Text = KartOptions.Instance.Lucci.ToString();
			} else if(spriteTextArray [i].name == "mainmenu_myInfo_myRp_text") {
				st_rp = (SpriteText)spriteTextArray [i];
				st_rp = fontManager.changeFont (st_rp, MENUScript.LANGUAGE, "normal");
				st_rp.Text = KartOptions.Instance.RushPoint.ToString();
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		st_lucci.Text = KartOptions.Instance.Lucci.ToString();
		st_rp.Text = KartOptions.Instance.RushPoint.ToString();
	}

}
