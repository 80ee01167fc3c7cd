/*
 * Binds the button named settingBtn under the parent object to this script, so its click calls
 * settingBtn(), which moves MENUScript to the first settings menu position.
 */
using UnityEngine;

public class comp_settingBtn : MonoBehaviour
{
	/// <summary>
	/// Although this field is public, Start overwrites it with the found button whenever a child
	/// named settingBtn exists.
	/// </summary>
	public UIButton		Btn;
	public UIStateToggleBtn toggleBtn;
	private GameObject	go;
	private Component[]	btnArray;
	private bool bShowFlags	= false;

	// Use this for initialization
	void Start()
	{
		go			= transform.parent.gameObject;

		btnArray	= go.GetComponentsInChildren (typeof(UIButton), true);

		for(int i = 0; i < btnArray.Length; i ++) {
			if (btnArray [i].name == "settingBtn") {
				Btn = (UIButton)btnArray [i];
				Btn.scriptWithMethodToInvoke = this;
			} 
		}
	}
	
	// Use this for initialization
	private void settingBtn()
	{
		MENUScript.SetCurrentMenu ((int)MENUScript.MENU_POS.SETTING_1);
		Debug.Log("comp_settingBtn() > edit script/controller/settingBtn.cs");
	}
}
