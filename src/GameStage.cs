using UnityEngine;

/// <summary>
/// The race scene's stage: starts KartManager's race from its parameters, runs it each frame and
/// takes the pause buttons' GAMESTAGE_COMMAND (sent to MonoBehaviourSortOrder.GAME_STAGE): PAUSE
/// stops the race clock and the karts, RESUME lets them go on.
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
	}

	private void Update()
	{
		KartManager.Instance.UpdateRace(Time.deltaTime);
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
