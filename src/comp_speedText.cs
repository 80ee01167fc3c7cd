/*
 * Fills two sibling labels once at start: the one named speedText gets a fixed 78 and the one
 * named unit gets mph. The shared st field only holds whichever label was set last.
 */
using UnityEngine;

public class comp_speedText : MonoBehaviour
{
	private GameObject go;
	private Component[] spriteTextArray;
	private SpriteText st;

	// Use this for initialization
	void Start ()
	{
		go = transform.parent.gameObject;
		spriteTextArray = go.GetComponentsInChildren (typeof(SpriteText), true);
	
		for(int i = 0; i < spriteTextArray.Length ; i++) {
			if(spriteTextArray [i].name == "speedText") {
				st = (SpriteText)spriteTextArray [i];
				st.Text = "78";
			} else if(spriteTextArray [i].name == "unit") {
				st = (SpriteText)spriteTextArray [i];
				st.Text = "mph";
			}
		}
	}
}
