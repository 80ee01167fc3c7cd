/*
 * Runs a brake, drift and pause touch panel for a race. Start wires the named buttons under the
 * parent to this script and attaches input delegates that write brake, accelerate and drift flags
 * into the shared InputController. It also resets steering and those flags. Update compares real
 * time between frames and, after a gap longer than a second during play, pauses the game as the
 * pause button would.
 */
using UnityEngine;

public class gamePanelControllerA : MonoBehaviour
{
	private InputManager inputManager = new InputManager();

	private GameObject	go;
	private Component[] btnArray;
	public UIButton		Btn;

	private string pausePrefab;
	private float fElapsedTime = 0.0f;

	// Use this for initialization
	void Start()

	{
		go = transform.parent.gameObject;
		
		btnArray	= go.GetComponentsInChildren (typeof(UIButton), true);
	
		pausePrefab = MenuAssetDefinitionManager.Instance.GetXmlData("ListPrefabFront", MENUScript.getCtlMenuIndex());
	
		for (int i = 0; i < btnArray.Length; i ++) {
			if (btnArray [i].name == "breakBtn") {
				Btn = (UIButton)btnArray [i];
				Btn.scriptWithMethodToInvoke = this;
				
				// The flags come from this delegate's pointer events; the breakBtn method called
				// on click does nothing.
				Btn.AddInputDelegate(breakDelegate);
				
			} else if (btnArray [i].name == "driftBtn") {
				Btn = (UIButton)btnArray [i];
				Btn.scriptWithMethodToInvoke = this;
				Btn.AddInputDelegate(driftDelegate);
			} else if (btnArray [i].name == "pauseBtn") {
				Btn = (UIButton)btnArray [i];
				Btn.scriptWithMethodToInvoke = this;
			}
		}

		InputController.Instance.Left = 0;
		InputController.Instance.Right = 0;
		InputController.Instance.Break = false;
		InputController.Instance.Drift= false;
		fElapsedTime = Time.realtimeSinceStartup;
	}

	private void breakDelegate(ref POINTER_INFO ptr)
	{
		// A press switches from accelerating to braking. A tap, release, move off or release off
		// restores acceleration, so the brake does not stay on after the finger leaves the button.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
			Debug.Log("PRESS() > breakDelegate");
			InputController.Instance.Accel	= false;
			InputController.Instance.Break	= true;
		} else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF) {
			Debug.Log("TAP() > breakDelegate");
			InputController.Instance.Accel	= true;
			InputController.Instance.Break	= false;
		}
	}
	
	private void driftDelegate(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
			Debug.Log("PRESS() > driftDelegate");

			InputController.Instance.Drift	= true;
		} else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF) {
			Debug.Log("TAP() > driftDelegate");

			InputController.Instance.Drift	= false;
		}
	}

	private void breakBtn()
	{
	}
	
	private void driftBtn()
	{
	}

	
	private void pauseBtn()
	{
		MENUScript.playPrefab (pausePrefab);

		MonoBehaviourExCenter.Instance.SendMessage(0, (int)MonoBehaviourSortOrder.GAME_STAGE, 
		                                           ((MonoBehaviourMessage1Param<GameStageCommand>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.GAMESTAGE_COMMAND)).Initialize(GameStageCommand.PAUSE));
	}
	


	// Update is called once per frame
	void Update ()
	{
		float nowTime;

		inputManager.GetKeyPushTime (InputType.LEFT);
		nowTime = Time.realtimeSinceStartup;
		
		// For example, real times of 10.0 and then 12.5 give a gap of 2.5, so the game pauses if
		// play time is above zero. An fElapsedTime of 0 skips the check.
		if(Mathf.Abs(nowTime - fElapsedTime) > 1.0f && fElapsedTime != 0) {
			Debug.Log ("gamePanelControllerB::WillEnterBackground");
			if(KartManager.Instance.GetPlayTime() > 0.0f)
				pauseBtn ();
		}
		fElapsedTime = nowTime;
	}
}
