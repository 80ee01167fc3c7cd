/*
 * Shows the player kart's speed in a label. Start finds ingame_speedgun_text under the parent and
 * gives it the gradation1 font, and Update rewrites it every frame from the kart's real speed.
 */
using UnityEngine;

public class comp_speedgun : MonoBehaviour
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
			if(spriteTextArray [i].name == "ingame_speedgun_text") {
				st = (SpriteText)spriteTextArray [i];

				//font change...
				st = fontManager.changeFont(st, MENUScript.LANGUAGE, "gradation1");
				break;
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		//KmH
		double kmSpeed = KartManager.Instance.goPlayKart_.GetKartRealSpeed () * 0.6;

		// The {0:0} format rounds to a whole number; for example, a real speed of 100 gives 60.0
		// and shows as 60Km.
		st.Text = string.Format("{0:0}Km", kmSpeed);


	}
}
