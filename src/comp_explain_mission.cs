/*
 * Mission list's explain panel. Start finds its texts and "btn" button by name under the parent
 * object, sets their fonts and labels, and then fills the texts for the selected row. RefreshList
 * shows the selected mission's name, condition and explanation, looked up through the row's Asset
 * entry in the mission definitions. click_btn reads the same row's Asset and Mode entries and
 * starts a mission race on that track if it is opened; otherwise it shows the track error popup.
 * Both methods read the row from MENUScript.getListIndex when they are called.
 */
using UnityEngine;

public class comp_explain_mission : MonoBehaviour
{
	private GameObject go;
	private Component[] spriteTextArray;
	private Component[] btnArray;
	private UIButton Btn;
	private AutoSprite s;
	private SpriteText st;
	private SpriteText btn_text;
	private SpriteText missionExplain;
	private SpriteText missionCondition;
	private SpriteText missionTitle;

	private bool bIsInitialized = false;

	private string path;
	private string assetName;
	
	void OnDestroy() 
	{
		// Frees assets left without references once this panel is destroyed.
		Resources.UnloadUnusedAssets();
	}

	void Start()
	{

		go = transform.parent.gameObject;		
		btnArray = go.GetComponentsInChildren(typeof(UIButton), true);	
		spriteTextArray = go.GetComponentsInChildren(typeof(SpriteText), true);	
		for(int i=0; i<spriteTextArray.Length; i++)
		{
			if(spriteTextArray[i].name == "explain_mission_btn_text")
			{
				btn_text = (SpriteText)spriteTextArray[i];
				btn_text = fontManager.changeFont(btn_text, MENUScript.LANGUAGE, "shadow");
			}
			
			if(spriteTextArray[i].name == "mainModeTitle")
			{
				missionTitle = (SpriteText)spriteTextArray[i];
				missionTitle = fontManager.changeFont(missionTitle, MENUScript.LANGUAGE, "shadow");
			}
			else if(spriteTextArray[i].name == "missionConditionTitle_text")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, MENUScript.LANGUAGE, "shadow");
				st.Text = MenuTextManager.Inst.GetText("MAIN_MISSION_CONDITION");
			}
			else if(spriteTextArray[i].name == "missionExplain")
			{
				missionExplain = (SpriteText)spriteTextArray[i];
				missionExplain = fontManager.changeFont(missionExplain, MENUScript.LANGUAGE, MENUScript.FONT_EFFECT);
			}
			else if(spriteTextArray[i].name == "missionCondition")
			{
				missionCondition = (SpriteText)spriteTextArray[i];
				missionCondition = fontManager.changeFont(missionCondition, MENUScript.LANGUAGE, MENUScript.FONT_EFFECT);
			}
		}
		
		for(int i=0; i<btnArray.Length; i++)
		{
			if(btnArray[i].name == "btn")
			{
				Btn = (UIButton)btnArray[i]; 
				// Presses of this button are sent to this script.
				Btn.scriptWithMethodToInvoke = this;
			}
		}

		btn_text.Text = MenuTextManager.Inst.GetText("MAIN_ALL_START");
		// The flag is set only after the texts have been found, so a RefreshList call before then
		// returns early instead of using null fields.
		bIsInitialized = true;
		RefreshList();
	}



	void click_btn()
	{
		RushProtectData.Instance.encSelList = MENUScript.getListIndex().ToString();
		
		string missionAssetName = MissionAssetDefinitionManager.Instance.GetXmlData("Asset", MENUScript.getListIndex());
		int nAssetId = MissionAssetDefinitionManager.Instance.GetAssetIdByAssetName(missionAssetName);
		// The row's Mode entry is numeric text that is cast to GameMode; int.Parse throws if it is
		// not a number.
		int nGameMode = int.Parse(MissionAssetDefinitionManager.Instance.GetXmlData("Mode", MENUScript.getListIndex()));

		// On a locked track only the error popup is shown, and the race settings and stage stay
		// unchanged.
		if(Statistics.Instance.IsTrackOpened(nAssetId))
		{
			KartManager.Instance.parameter_.gameMode_	= (GameMode)nGameMode;
			KartManager.Instance.parameter_.gameType_	= GameType.MISSION;
			KartOptions.Instance.SelectMissionTrack = nAssetId;
			StageController.Instance.ChangeStage(StageType.GAME);
		}
		else
		{
			popupManager.Instance.ShowMessageBox((int)POPUP_TYPE.OK, SysTextManager.Inst.GetText("COMMON_ERROR_TRACK"));
		}
	}
	
	void RefreshList()
	{
		if( bIsInitialized == false )
			return;
			
		assetName = MissionAssetDefinitionManager.Instance.GetXmlData("Asset", MENUScript.getListIndex());
		// The mission text table is keyed by the asset's index from the definitions. The row's
		// Asset name is therefore mapped to that index first, rather than using the row number.
		int nAssetIndex = MissionAssetDefinitionManager.Instance.GetAssetIndex(assetName);

		missionTitle.Text = TextManager.Instance.getValue((int)AssetType.MISSION, nAssetIndex, "Name");
		missionCondition.Text = TextManager.Instance.getValue((int)AssetType.MISSION, nAssetIndex, "Condition");
		missionExplain.Text	= TextManager.Instance.getValue((int)AssetType.MISSION, nAssetIndex, "Explain");
	}
}
