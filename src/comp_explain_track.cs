using UnityEngine;

/// <summary>
/// Explain panel of the item and speed track lists: the chosen track's name and the mode's
/// explanation, and the start button ("btn"), which starts a single race on the chosen track
/// unless the track is locked.
/// </summary>
public class comp_explain_track : MonoBehaviour
{
	private SpriteText title;
	private SpriteText explain;
	private bool bIsInitialized = false;

	void Start()
	{
		GameObject go = transform.parent.gameObject;
		foreach (Component c in go.GetComponentsInChildren(typeof(SpriteText), true))
		{
			SpriteText st = (SpriteText)c;
			if (st.name == "mainModeTitle")
				title = fontManager.changeFont(st, MENUScript.LANGUAGE, "shadow");
			else if (st.name == "explainText")
				explain = fontManager.changeFont(st, MENUScript.LANGUAGE, MENUScript.FONT_EFFECT);
			else if (st.name == "explain_btn_text")
				fontManager.changeFont(st, MENUScript.LANGUAGE, "shadow").Text = MenuTextManager.Inst.GetText("MAIN_ALL_START");
		}
		foreach (Component c in go.GetComponentsInChildren(typeof(UIButton), true))
		{
			if (c.name == "btn")
				((UIButton)c).scriptWithMethodToInvoke = this;
		}
		bIsInitialized = true;
		RefreshList();
	}

	/// <summary>The speed menu races in speed mode, the item menu in item mode.</summary>
	static GameMode Mode
	{
		get { return MENUScript.currentMenuPos == (int)MENUScript.MENU_TYPE.SPEED ? GameMode.SPEED_MODE : GameMode.ITEM_MODE; }
	}

	void RefreshList()
	{
		if (!bIsInitialized)
			return;
		title.Text = TextManager.Instance.getValue((int)AssetType.TRACK, MENUScript.getListIndex(), "Name");
		// Rows 0 and 1 of the help's mode table explain the speed and the item race.
		explain.Text = TextManager.Instance.getValue(101, Mode == GameMode.SPEED_MODE ? 0 : 1, "Explain");
	}

	void click_btn()
	{
		int track = MENUScript.getListIndex();
		if (!Statistics.Instance.IsTrackOpened(track))
		{
			popupManager.Instance.ShowMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("COMMON_ERROR_TRACK"));
			return;
		}
		KartManager.Instance.parameter_.gameMode_ = Mode;
		KartManager.Instance.parameter_.gameType_ = GameType.SINGLE;
		if (Mode == GameMode.SPEED_MODE)
			KartOptions.Instance.SelectSpeedTrack = track;
		else
			KartOptions.Instance.SelectItemTrack = track;
		StageController.Instance.ChangeStage(StageType.GAME);
	}
}
