/*
 * Fills text labels under the parent object once at start.
 */
using UnityEngine;

public class comp_busterProgress : MonoBehaviour {

	private GameObject go;
	private Component[] spriteTextArray;
	private SpriteText st;

	// Use this for initialization
	void Start () {
		go = transform.parent.gameObject;
		// Passing true also finds SpriteText components on inactive children.
		spriteTextArray = go.GetComponentsInChildren (typeof(SpriteText), true);
		
		// Each child is matched by its name, and a matching label receives fixed text; children
		// with other names are left unchanged.
		for (int i = 0; i < spriteTextArray.Length; i++) 
		{
			if (spriteTextArray[i].name == "percent") 
			{
				// st is reassigned on every match, so afterwards it holds the last label written.
				st = (SpriteText)spriteTextArray[i];
				st.Text = "82%";
			}
			else if (spriteTextArray[i].name == "curtime")
			{
				st = (SpriteText)spriteTextArray[i];
				st.Text = "0:34:28";
			}
			else if (spriteTextArray[i].name == "lab")
			{
				st = (SpriteText)spriteTextArray[i];
				st.Text = "1/2";
			}
			else if (spriteTextArray[i].name == "score")
			{
				st = (SpriteText)spriteTextArray[i];
				st.Text = "2st";
			}
		}
	}
}
