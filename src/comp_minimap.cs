/*
 * Shows the in-race text next to the minimap: rank, lap, best time and current play time. Start
 * binds the four SpriteText children by name, sets placeholder text that Update overwrites, and
 * formats the best time once. Update refreshes rank, lap and play time every frame. It also sends
 * one game-start message through MonoBehaviourExCenter when play time first becomes positive.
 */
using UnityEngine;

public class comp_minimap : MonoBehaviour {

	
	GameObject go;
	Component[] spriteTextArray;
	
	string language;
	
	SpriteText st_no;
	SpriteText st_lab;
	SpriteText st_besttime;
	SpriteText st_curtime;
	
	int no = 1;
	/// <summary>
	/// Frames left before the enlarged rank text shrinks back.
	/// </summary>
	int nTimeFlag = 10;

	float bestRaceTime;

	
	//rush client playtime send flag
	bool m_bIsSendStart = false;
	
	#region UNITY_FUNC
	// Use this for initialization
	void Start () 
	{
		language = MENUScript.LANGUAGE;
		
		go = transform.parent.gameObject;
		spriteTextArray = go.GetComponentsInChildren( typeof(SpriteText), true );
		
		// Starting as true in races other than single ones means the play-start message
		// (GSingleStartPacket) is sent for single races only.
		m_bIsSendStart = KartManager.Instance.parameter_.gameType_ != GameType.SINGLE;

		for ( int i = 0; i < spriteTextArray.Length; i++ )
		{
			if ( spriteTextArray[i].name == "no" )
			{
				st_no = (SpriteText)spriteTextArray[i]; //순위
				st_no = fontManager.changeFont(st_no, language, "gradation2");
				st_no.Text = "2nd";
			}
			else if ( spriteTextArray[i].name == "besttime" )
			{
				st_besttime = (SpriteText)spriteTextArray[i];
				st_besttime = fontManager.changeFont(st_besttime, language, "normal");
				if(KartManager.Instance.parameter_.driveOption_ == DriveOption.TRACK_TEST || KartManager.Instance.parameter_.driveOption_ == DriveOption.RECORD_AI) {
					// Track test and AI recording runs use 0, so they show 0:00:00 instead of a
					// stored record.
					bestRaceTime = 0.0f;
				}
				else {
					bestRaceTime = KartOptions.Instance.GetBestTime((byte)MENUScript.getListIndex(), (int)KartManager.Instance.parameter_.gameMode_);
				}
				
				// Mission races show no best time; stored times of 9000 or more count as no
				// record.
				if(KartManager.Instance.parameter_.gameType_ == GameType.MISSION)
				{
					st_besttime.Text = string.Empty;
				}
				else if(bestRaceTime >= 9000)
				{
					st_besttime.Text =  MenuTextManager.Inst.GetText("MAIN_ITEMSPEED_NO_RECORD");
				}
				else
				{
					int nMin = (int)(bestRaceTime / 60);
					int nSec = (int)(bestRaceTime) % 60;
					int nMillisec = (int)((bestRaceTime - (int)bestRaceTime) * 100);
									
					// The third field is hundredths, truncated: 83.5 seconds gives 1, 23 and 50,
					// shown as 1:23:50.
					st_besttime.Text = string.Format("{0}:{1:00}:{2:00}", nMin, nSec, nMillisec);
				}
			}
			else if ( spriteTextArray[i].name == "curtime" )
			{
				st_curtime = (SpriteText)spriteTextArray[i];
				st_curtime = fontManager.changeFont(st_curtime, language, "gradation3");
				st_curtime.Text = "0:34:28";
			}
			else if ( spriteTextArray[i].name == "lab" )
			{
				st_lab = (SpriteText)spriteTextArray[i];
				st_lab = fontManager.changeFont(st_lab, language, "gradation3");
				st_lab.Text = "1/2";
			}
		}
	}
	
	void Update () 
	{
		//### 순위
		int myRank = 1 + KartManager.Instance.goCourse_.GetMyRank();
		// A rank change enlarges the text to 2.5 and restarts a 10-frame countdown, and after 11
		// frames without a change it returns to 1.5.
		if( no != myRank ) {
			no = myRank;
			st_no.SetCharacterSize(2.5f);
			nTimeFlag = 10;
		}
		else
		{
			nTimeFlag --;
			if( nTimeFlag < 0 )
				st_no.SetCharacterSize(1.5f);
		}
		
		// Ranks outside 1 to 6 leave the previous text in place.
		if     ( no == 1 ) st_no.Text = string.Format("{0}st", no);
		else if( no == 2 ) st_no.Text = string.Format("{0}nd", no);
		else if( no == 3 ) st_no.Text = string.Format("{0}rd", no);
		else if( no == 4 ) st_no.Text = string.Format("{0}th", no);
		else if( no == 5 ) st_no.Text = string.Format("{0}th", no);
		else if( no == 6 ) st_no.Text = string.Format("{0}th", no);
		
		//### LAP
		int myLap = KartManager.Instance.goCourse_.GetLap(KartManager.PLAYER_KART_IDX);
		int maxLap = KartManager.Instance.goCourse_.MaxLap;
		st_lab.Text = string.Format("{0}/{1}", myLap, maxLap);
		
		
		//### 플레이 타임
		float _fPlayTime = KartManager.Instance.GetPlayTime();
		
		// The flag stays true afterwards, so GAME_START is sent only on the first frame with play
		// time above zero.
		if( _fPlayTime > 0 
		 && m_bIsSendStart == false) {
			m_bIsSendStart = true;
			
            MonoBehaviourMessage2Param<int, int> rpMsg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
			rpMsg.Initialize(0, CMDMESSAGE.GAME_START);
            MonoBehaviourExCenter.Instance.SendMessage(0, (int)MonoBehaviourMessageCategory.LOCAL1024, rpMsg);
		}
		
		// Uses the same minutes, seconds and truncated hundredths format as the best time.
		int intMin = (int)_fPlayTime / 60;
		int intSec = (int)_fPlayTime % 60;
		int intMillisec = (int)((_fPlayTime - (int)_fPlayTime) * 100);
		
		st_curtime.Text = string.Format("{0}:{1:00}:{2:00}", intMin, intSec, intMillisec);
	}
	#endregion
}
