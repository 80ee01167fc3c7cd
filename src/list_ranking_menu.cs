/*
 * Fills one row block of the ranking list. Start reads the RankingData for the row's track and
 * mode from userData, turns the player's record and the five top records into time strings with
 * Record, and writes them to child SpriteTexts found by name. RefreshList simply runs Start again,
 * so every refresh rereads the data and restyles each text.
 */
using UnityEngine;

public class list_ranking_menu : MonoBehaviour {
	
	private Component[] spriteArray;
	private Component[] spriteTextArray;
	
	private IUIListObject newItem;
	
	GameObject go;
	
	private AutoSprite s;
	private SpriteText st;
	private Texture2D texture;
	
	private string path;
	private string fontEffect;
	private string language;
	
	/// <summary>
	/// Set in Start from userData's ranking of the row's track and mode (item i: track i / 2, mode i % 2).
	/// </summary>
	private string myRanking;
	private string myRecord;

	private string user1;
	private string user2;
	private string user3;
	private string user4;
	private string user5;
	
	private string record1;
	private string record2;
	private string record3;
	private string record4;
	private string record5;

	// Use this for initialization
	void Start () {
		Debug.Log("Start() > edit script/list/list_ranking_menu.cs");
		
		go = transform.parent.gameObject;
		newItem = (IUIListObject)go.GetComponent(typeof(IUIListObject));
		fontEffect = MENUScript.FONT_EFFECT;
		language = MENUScript.LANGUAGE;
		// The key is track times ten plus mode, so Index 5 gives 5 / 2 * 10 + 5 % 2 = 21, which is
		// track 2, mode 1. The lookup needs an entry for every shown Index.
		RankingData r = userData.Instance.mRankingDataDict[newItem.Index / 2 * 10 + newItem.Index % 2];
		myRanking = r.myRanking.ToString(); myRecord = Record(r.myRecord);
		// UserName and UserRecord must each hold at least five entries; indexes 0 to 4 fill ranks
		// 1 to 5.
		user1 = r.UserName[0]; user2 = r.UserName[1]; user3 = r.UserName[2]; user4 = r.UserName[3]; user5 = r.UserName[4];
		record1 = Record(r.UserRecord[0]); record2 = Record(r.UserRecord[1]); record3 = Record(r.UserRecord[2]); record4 = Record(r.UserRecord[3]); record5 = Record(r.UserRecord[4]);
		spriteTextArray = newItem.gameObject.GetComponentsInChildren (typeof(SpriteText), true);
		
		for(int i=0;i<spriteTextArray.Length;i++)
		{
			// Row 1 is the player's own, with the stored ranking and record, but its name comes
			// from KartOptions' DefaultUserName rather than from the ranking data.
			if(spriteTextArray[i].name == "_no1")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = myRanking;
			}
			else if(spriteTextArray[i].name == "_id1")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = KartOptions.Instance.DefaultUserName;
			}
			else if(spriteTextArray[i].name == "_time1")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = myRecord;
			}
			
			// Rows 2 to 6 show fixed ranks 1 to 5 with user1 to user5. Each row's three names form
			// their own chain, and because all the names differ, each component matches at most
			// one branch.
			if(spriteTextArray[i].name == "_no2")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = "1";
			}
			else if(spriteTextArray[i].name == "_id2")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = user1;
			}
			else if(spriteTextArray[i].name == "_time2")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = record1;
			}
			
			if(spriteTextArray[i].name == "_no3")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = "2";
			}
			else if(spriteTextArray[i].name == "_id3")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = user2;
			}
			else if(spriteTextArray[i].name == "_time3")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = record2;
			}
			
			if(spriteTextArray[i].name == "_no4")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = "3";
			}
			else if(spriteTextArray[i].name == "_id4")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = user3;
			}
			else if(spriteTextArray[i].name == "_time4")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = record3;
			}
			
			if(spriteTextArray[i].name == "_no5")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = "4";
			}
			else if(spriteTextArray[i].name == "_id5")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = user4;
			}
			else if(spriteTextArray[i].name == "_time5")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = record4;
			}
			
			if(spriteTextArray[i].name == "_no6")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = "5";
			}
			else if(spriteTextArray[i].name == "_id6")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = user5;
			}
			else if(spriteTextArray[i].name == "_time6")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, fontEffect);
				st.Text = record5;
			}
		}
	}

	/// <summary>A record in milliseconds as the menus show times, m:ss:hh.</summary>
	static string Record(int ms)
	{
		// Integer division throughout: 83456 ms gives 83456 / 60000 = 1 minute, 83 % 60 = 23
		// seconds and 456 / 10 = 45 hundredths, shown as 1:23:45. The last part truncates rather
		// than rounds.
		return string.Format("{0}:{1:00}:{2:00}", ms / 60000, ms / 1000 % 60, ms % 1000 / 10);
	}

	/// <summary>A ranking reply has come in (or the selection moved): the rows are set again.</summary>
	void RefreshList()
	{
		// Calling Start directly repeats the whole setup, including the dictionary lookup and the
		// font change on each matched text.
		Start();
	}
}
