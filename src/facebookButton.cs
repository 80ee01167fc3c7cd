/*
 * Binds the toggle button named facebookBtn under the parent object to this script, so a click
 * calls facebookBtn(), which forwards FacebookButtonClicked to the MenuScene found in the scene at
 * start.
 */
using UnityEngine;

public class facebookButton : MonoBehaviour
{
	private GameObject go;
	
	private Component[] toggleArray;
	private MenuScene menuScene;
	
	public UIStateToggleBtn toggleBtn;

	// Use this for initialization
	void Start ()
	{
		menuScene = (MenuScene)FindObjectOfType(typeof(MenuScene));
		
		go = transform.parent.gameObject;
		
		//for AutoSpriteControlBase
		toggleArray = go.GetComponentsInChildren (typeof(UIStateToggleBtn), true);
		
		for (int i = 0; i < toggleArray.Length; i ++) {
			if (toggleArray [i].name == "facebookBtn") {
				toggleBtn = (UIStateToggleBtn)toggleArray [i];
				toggleBtn.scriptWithMethodToInvoke = this;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void facebookBtn()
	{
		// Relies on Start having found a MenuScene; if none existed, menuScene is null here.
		menuScene.SendMessage("FacebookButtonClicked");
	}
}
