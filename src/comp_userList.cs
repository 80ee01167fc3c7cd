/*
 * Fills six sibling labels named p1 to p6 with the fixed names testuser1 to testuser6 once at
 * start. st only holds the label set last, and labels with other names are left as they are.
 */
using UnityEngine;

public class comp_userList : MonoBehaviour
{
	private GameObject go;
	private Component[] spriteTextArray;
	private SpriteText st;

	// Use this for initialization
	void Start ()
	{
		go = transform.parent.gameObject;
		spriteTextArray = go.GetComponentsInChildren (typeof(SpriteText), true);
	
		// Passing true to GetComponentsInChildren also includes inactive children, so hidden slots
		// get their text too.
		for(int i = 0; i < spriteTextArray.Length ; i++) {
			if(spriteTextArray [i].name == "p1") {
				st = (SpriteText)spriteTextArray [i];
				st.Text = "testuser1";
			} else if(spriteTextArray [i].name == "p2") {
				st = (SpriteText)spriteTextArray [i];
				st.Text = "testuser2";
			} else if(spriteTextArray [i].name == "p3") {
				st = (SpriteText)spriteTextArray [i];
				st.Text = "testuser3";
			} else if(spriteTextArray [i].name == "p4") {
				st = (SpriteText)spriteTextArray [i];
				st.Text = "testuser4";
			} else if(spriteTextArray [i].name == "p5") {
				st = (SpriteText)spriteTextArray [i];
				st.Text = "testuser5";
			} else if(spriteTextArray [i].name == "p6") {
				st = (SpriteText)spriteTextArray [i];
				st.Text = "testuser6";
			}
		}
	}
}
