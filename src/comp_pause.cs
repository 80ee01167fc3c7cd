using UnityEngine;

/// <summary>
/// The race's pause panel (the prefab that the race controls' pause button shows): its resume
/// button ("resumeBtn") takes the panel off and sends RESUME to the race's stage.
/// </summary>
public class comp_pause : MonoBehaviour
{
	void Start()
	{
		foreach (Component c in transform.parent.gameObject.GetComponentsInChildren(typeof(UIButton), true))
		{
			if (c.name == "resumeBtn")
				((UIButton)c).scriptWithMethodToInvoke = this;
		}
	}

	void resumeBtn()
	{
		MENUScript.removePrefab(MenuAssetDefinitionManager.Instance.GetXmlData("ListPrefabFront", MENUScript.getCtlMenuIndex()));
		MonoBehaviourExCenter.Instance.SendMessage(0, (int)MonoBehaviourSortOrder.GAME_STAGE,
			((MonoBehaviourMessage1Param<GameStageCommand>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.GAMESTAGE_COMMAND)).Initialize(GameStageCommand.RESUME));
	}
}
