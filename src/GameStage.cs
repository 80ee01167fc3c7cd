using UnityEngine;

/// <summary>
/// The race scene's stage: starts KartManager's race from its parameters, runs it each frame and
/// takes the pause buttons' GAMESTAGE_COMMAND (sent to MonoBehaviourSortOrder.GAME_STAGE): PAUSE
/// stops the race clock and the karts, RESUME lets them go on. After the player's goal it goes
/// back to the menus. Of the two control panels only the chosen one (A or B) shows.
/// </summary>
public class GameStage : MonoBehaviourStage
{
	protected override void Start()
	{
		base.Start();
		RegistMonoBehaviour((int)MonoBehaviourSortOrder.GAME_STAGE);
		StageController.Instance.SetBgm(StageType.GAME);
		StageController.Instance.BeginStage();
		KartManager.Instance.BeginRace(transform);
		// Only the control panel of the chosen layout (InputController.Type) shows.
		GameObject.Find("gamePanelA").SetActive(InputController.Instance.Type == InputControllerType.A);
		GameObject.Find("gamePanelB").SetActive(InputController.Instance.Type == InputControllerType.B);
	}

	/// <summary>Seconds from the player's goal to the change back to the menus.</summary>
	private const float END_WAIT = 3f;
	private bool goalIn_;

	/// <summary>
	/// Runs the race; when the player's kart is GOAL_IN the end is reported once and the stage
	/// changes back to the menus END_WAIT seconds later.
	/// </summary>
	private void Update()
	{
		KartManager manager = KartManager.Instance;
		manager.UpdateRace(Time.deltaTime);
		if (!goalIn_ && manager.goCourse_ != null
			&& manager.goCourse_.GetKartState(KartManager.PLAYER_KART_IDX) == KartState.GOAL_IN)
		{
			goalIn_ = true;
			manager.ReportGoal();
			Invoke("BackToMenu", END_WAIT);
		}
	}

	private void BackToMenu()
	{
		StageController.Instance.ChangeStage(StageType.MAIN);
	}

	public override void ReceiveMessage(int senderId, MonoBehaviourMessage msg)
	{
		base.ReceiveMessage(senderId, msg);

		if (msg.type_ == MonoBehaviourMessageType.GAMESTAGE_COMMAND)
		{
			GameStageCommand command = ((MonoBehaviourMessage1Param<GameStageCommand>)msg).param1_;
			if (command == GameStageCommand.PAUSE)
				KartManager.Instance.Pause();
			else if (command == GameStageCommand.RESUME)
				KartManager.Instance.Resume();
		}
		else if (msg.type_ == MonoBehaviourMessageType.CHANGE_SCENE)
		{
			ReadyToChangeScene();
		}
	}

	private void OnDestroy()
	{
		KartManager.Instance.EndRace();
	}
}
