/*
 * Runs the full race touch panel, adding left and right steering to brake, drift and pause. Start
 * binds the named buttons under the parent to this script, attaches input delegates that write
 * into the shared InputController, and clears steering, brake and drift. Steering stores the time
 * of the press rather than a flag. Update pauses the game when more than a second of real time
 * passes between frames during play.
 */
using UnityEngine;

public class gamePanelControllerB : MonoBehaviourEx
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
		
		InputController.Instance.Left = 0;
		InputController.Instance.Right = 0;
	
		pausePrefab = MenuAssetDefinitionManager.Instance.GetXmlData("ListPrefabFront", MENUScript.getCtlMenuIndex());
	
		// Btn is reused for each match, so after the loop it holds whichever named button came
		// last in the child order.
		for (int i = 0; i < btnArray.Length; i ++) {
			if (btnArray [i].name == "turnLBtn") {
				Btn = (UIButton)btnArray [i];
				Btn.scriptWithMethodToInvoke = this;
								
				Btn.AddInputDelegate(turnLeftDelegate);
				
			} else if (btnArray [i].name == "turnRBtn") {
				Btn = (UIButton)btnArray [i];
				Btn.scriptWithMethodToInvoke = this;
								
				Btn.AddInputDelegate(turnRightDelegate);
				
			} else if (btnArray [i].name == "breakBtn") {
				Btn = (UIButton)btnArray [i];
				Btn.scriptWithMethodToInvoke = this;
				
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

	private void turnLeftDelegate(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
			// Left holds the Time.time of the press, for example 12.3, and 0 means not held.
			// Clearing it on a tap, release or move off ends the turn when the finger leaves the
			// button.
			InputController.Instance.Left = Time.time;
		} else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF) {
			InputController.Instance.Left = 0;
		}
	}

	private void turnRightDelegate(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
			// Works like the left turn: the press time goes into Right, and a release resets it to
			// 0.
			InputController.Instance.Right = Time.time;
		} else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF) {
			InputController.Instance.Right = 0;
		}
	}

	private void breakDelegate(ref POINTER_INFO ptr)
	{
		// In both branches brake and accelerate are set as opposites, so pressing brake stops
		// acceleration and letting go resumes it.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
			InputController.Instance.Accel	= false;
			InputController.Instance.Break	= true;
		} else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF) {
			InputController.Instance.Accel	= true;
			InputController.Instance.Break	= false;
		}
	}
	
	private void driftDelegate(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
			InputController.Instance.Drift	= true;
		} else if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF
		           || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF) {
			InputController.Instance.Drift	= false;
		}
	}
	
	private void turnLBtn()
	{
	}
	
	private void turnRBtn()
	{
	}
	
	private void breakBtn()
	{
	}
	
	private void driftBtn()
	{
	}

	
	/// <summary>
	/// Plays the pause prefab chosen in Start from ListPrefabFront by the current menu index. It
	/// then sends a PAUSE command to the GAME_STAGE receivers through the message center.
	/// </summary>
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
		
		// Unlike panel A, all three conditions sit in one test: a real-time gap over one second, a
		// started clock, and play time above zero.
		if(Mathf.Abs(nowTime - fElapsedTime) > 1.0f && fElapsedTime != 0 && KartManager.Instance.GetPlayTime() > 0.0f) {
			pauseBtn ();
		}
		fElapsedTime = nowTime;
	}
}
