using UnityEngine;

public class comp_cyletixBtn : MonoBehaviour
{
	private GameObject go;

	private Component[] toggleArray;
	private Component[] btnArray;
	
	private UIStateToggleBtn cyletixBtn;
	private UIStateToggleBtn friendBtn;
	private UIStateToggleBtn optionBtn;
	
	private UIButton infoBtn;
	private AutoSprite display_bg;

	private MenuScene menuScene;

	// Use this for initialization
	private void Init ()
	{
		menuScene = (MenuScene)FindObjectOfType(typeof(MenuScene));
		
		go = transform.parent.gameObject;
		
		//for AutoSpriteControlBase
		toggleArray = go.GetComponentsInChildren (typeof(UIStateToggleBtn), true);
		
		for (int i = 0; i < toggleArray.Length; i ++) {
			if (toggleArray [i].name == "comp_cyletixBtn") {
				cyletixBtn = (UIStateToggleBtn)toggleArray [i];
				cyletixBtn.scriptWithMethodToInvoke = this;
			} else if (toggleArray [i].name == "comp_friendBtn") {
				friendBtn = (UIStateToggleBtn)toggleArray [i];
				friendBtn.scriptWithMethodToInvoke = this;
			} else if (toggleArray [i].name == "comp_optionBtn") {
				optionBtn = (UIStateToggleBtn)toggleArray [i];
				optionBtn.scriptWithMethodToInvoke = this;
			}
		}
		
		//for UIButton
		btnArray = go.GetComponentsInChildren (typeof(UIButton), true);
		
		foreach(UIButton btn in btnArray) {
			if (btn.name == "comp_infoBtn") {
				infoBtn = btn;
				infoBtn.scriptWithMethodToInvoke = this;
			}
			else if (btn.name == "touch_point") {
				btn.scriptWithMethodToInvoke = this;
			}
		}
		
		//for display_bg
		Component[] display_bgArray = go.GetComponentsInChildren (typeof(AutoSprite), true);
		
		foreach(AutoSprite as_btn in display_bgArray) {
			if (as_btn.name == "display_bg") {
				display_bg = as_btn;
			}
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		Init ();
		
		// Network processing is switched off while this menu is active.
		KartManager.instance_.SetNetworkProc (false);
		
		// Scales the background by aspect ratio relative to 3:2, for example 1920x1080 gives 1.78
		// / 1.5 = 1.19 times wider.
		float fWidth = (float)Screen.width / (float)Screen.height;
		fWidth = fWidth / 1.5f;
		
		display_bg.transform.localScale = new Vector3(fWidth, 1f, 1f);
		
		int sound_flag = 1;
		// A missing key keeps the default of 1 above: the sound shows as on.
		sound_flag = PlayerPrefs.GetInt ("SOUND", sound_flag);
		
		if(sound_flag == 1) {
			optionBtn.SetToggleState("on");
		} else {
			optionBtn.SetToggleState("off");
		}
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
	
	/// <summary>
	/// With Cyletix ID in use the button shows the login state and a login or logout prompt whose
	/// answer goes to "MPBtnClicked"; otherwise the click is passed to the menu scene.
	/// </summary>
	private void clickCyletixBtn()
	{		
		if (iOSUtil.bUseCyletixID) {
			if(menuScene.nxmpLoginRegist != null) {
				// State 1 means logged in and 0 means logged out, so the button matches the
				// session before the prompt opens.
				cyletixBtn.SetState(menuScene.nxmpLoginRegist.CurrentIsLogin() ? 1 : 0);
			}
			if (iOSUtil.bUseCyletixID) {                
                if (menuScene.nxmpLoginRegist != null) {          
                    if (menuScene.nxmpLoginRegist.CurrentIsLogin() == true) {
						popupManager.Instance.ShowMessageBox((int)POPUP_TYPE.OK, string.Empty, SysTextManager.Inst.GetText("MAIN_CYLETIX_LOGOUT_POPUP"), "MPBtnClicked");
					}
					else {
						popupManager.Instance.ShowMessageBox((int)POPUP_TYPE.OK, string.Empty, SysTextManager.Inst.GetText("MAIN_CYLETIX_LOGIN_POPUP"), "MPBtnClicked");
					}
                }
			}
		}
		else {
			menuScene.SendMessage("CyletixButtonClicked");
		}
	}
	/// <summary>
	/// OK of the sign-in / sign-out prompt ("MPBtnClicked"): the menu scene signs in, or signs
	/// the signed-in user out and goes on as a guest.
	/// </summary>
	private void MPBtnClicked()
	{
		menuScene.SendMessage("CyletixButtonClicked");
	}

	private void clickFriendBtn()
	{
		// Friend clicks are only forwarded when a login handler exists.
		if(menuScene.nxmpLoginRegist != null) {
			menuScene.SendMessage("FriendButtonClicked");
		}
	}
	
	
	//Click InfoBtn
	private void clickInfoBtn()
    {
		GameObject mainmenu_myInfo = GameObject.Find("comp_mainmenu_myInfo(Clone)/_cbPos/comp_copyright");
		
		if(!mainmenu_myInfo.animation.isPlaying)
			mainmenu_myInfo.animation.Play();
    }
	
	/// <summary>
	/// Toggles sound: any stored value other than 1 counts as off and switches to on; the choice is
	/// saved immediately.
	/// </summary>
	private void clickOptionBtn()
	{
		int sound_flag = 1;
		sound_flag = PlayerPrefs.GetInt ("SOUND", sound_flag);
		
		if(sound_flag != 1) {  // on
			AudioListener.volume = 1;
			Debug.Log("Sound is on");
			
			PlayerPrefs.SetInt ("SOUND", 1);
			optionBtn.SetToggleState("on");
		} else {
			AudioListener.volume = 0;
			Debug.Log("Sound is off");
			
			PlayerPrefs.SetInt ("SOUND", 0);
			optionBtn.SetToggleState("off");
		}
		
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Static, so the lock is shared by every instance and survives scene reloads.
	/// </summary>
	private static bool bEnableDis			= true;
	/// <summary>
	/// The first release sends the network message and locks; a release while locked schedules an
	/// unlock 2 seconds later instead of sending.
	/// </summary>
	private void buttonDidRelease()
	{
		if(bEnableDis) {
			bEnableDis	= false;
			MonoBehaviourMessage2Param<int, int> msg	=
				(MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
			
			msg.Initialize(0, CMDMESSAGE.DISCONNECT);
			MonoBehaviourExCenter.Instance.SendMessage(0, (int)MonoBehaviourSortOrder.RUSH_CLIENT, msg);
		}
		else {
			Invoke("recoverNetwork", 2f);
		}
	}
	
	private void recoverNetwork()
	{
		bEnableDis	= true;
	}
}
