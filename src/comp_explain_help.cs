/*
 * Runs a four-tab help panel. Start finds the tab buttons and labels under the parent object,
 * points the buttons' callbacks at this component, localizes the labels and opens the first tab.
 * Each tab method empties the shared scroll list and refills it with prefabs loaded from a path
 * built from the target mode. It then fills the items' text from TextManager tables and their
 * images from Resources. The info tab sends its own buttons back here, where the Go and View
 * methods open web pages through Application.OpenURL. Several private fields are scratch state
 * that each method overwrites and reuses.
 */
using System;
using UnityEngine;

public class comp_explain_help : MonoBehaviour
{
	private Component[] spriteArray;
	private Component[] spriteTextArray;
	private Component[] spriteInSublistArray;
	private Component[] spriteTextInSublistArray;
	/// <summary>
	/// Holds the panel's tab buttons after Start, but view_info overwrites it with the buttons of
	/// its list item.
	/// </summary>
	private Component[] btnArray;

	private GameObject go;
	private AutoSprite s;
	private SpriteText st;
	private Texture2D texture;
	private IUIListObject sublistItem;

	public UIButton Btn1;
	public UIButton Btn2;
	public UIButton Btn3;
	public UIButton Btn4;
	public UIStateToggleBtn toggleBtn;
	public UIScrollList sublist;
	public GameObject list_prefeb_front;

	private string path;
	private string targetMode_;
	private string language;
	
	/// <summary>
	/// Opened as-is by GoCyletix, ViewLTEService and GoSendInquiry.
	/// </summary>
	private string URL_CYLETIX = "http://m.gamepublisher.example";
	private string URL_LTE = "http://www.tworld.co.kr/normal.do?serviceId=S_PROD2001&viewId=V_PROD2001&prod_id=NA00003699";
	private string URL_INQUIRY = "http://support.gamepublisher.example/mobile/reception?type=1&gamecode=1000021";
	
	/// <summary>
	/// GoMoreGames appends one digit to entry 0 or entry 1 to finish the query string.
	/// </summary>
	private string[] URL_MORE_GAMES = 
	{
		"http://smart.gamepublishermobile.example/MoreGames/Global.aspx?Country=1&Type=",
		"http://smart.gamepublishermobile.example/MoreGames/Global.aspx?Country=2&Type=",
		"http://smart.gamepublishermobile.example/MoreGames/Global.aspx?Country=2&Type=0",
		"http://smart.gamepublishermobile.example/MoreGames/Global.aspx?Country=1&Type=0"
	};

	/// <summary>
	/// GoKartRush chooses entry 0, 1 or 2 by store type.
	/// </summary>
	private string[] URL_RUSH_STORE = 
	{
		"http://www.tstore.co.kr/userpoc/game/viewProduct.omp?insProdId=0000258280",
		"http://market.olleh.com/appDetail?ptype=C&pid=51200007471012",
		"http://adp.uplus.co.kr:8002/web/appraisal/appraisal_main.dn?pid=Q02010108670&mid=&shop=&hpEziCon=nologin",
		"http://itunes.apple.com/kr/app/kartrider-rush/id422264960?mt=8",
		"http://itunes.apple.com/us/app/kartrider-rush/id422264960?mt=8"
	};
	
	
	/// <summary>
	/// Frees assets that nothing references any more, such as prefabs and textures the tab views
	/// loaded, once the panel is destroyed.
	/// </summary>
	void OnDestroy() 
	{
		Resources.UnloadUnusedAssets();
	}
	
	void Start()
	{
		language = MENUScript.LANGUAGE;
		targetMode_ = MENUScript.TARGET_MODE;
		
		// The true flag includes inactive children, so buttons and labels on hidden parts of the
		// parent's hierarchy are still found.
		go = transform.parent.gameObject;		
		btnArray = go.GetComponentsInChildren(typeof(UIButton), true);	
		spriteTextArray = go.GetComponentsInChildren(typeof(SpriteText), true);	
		for(int i=0; i<btnArray.Length; i++)
		{
			if(btnArray[i].name == "help_btn1")
			{
				Btn1 = (UIButton)btnArray[i];			
				// Makes this component the object the button invokes its callback on, which is
				// where help_btn1 to help_btn4 are defined.
				Btn1.scriptWithMethodToInvoke = this;
			}
			else if(btnArray[i].name == "help_btn2")
			{
				Btn2 = (UIButton)btnArray[i];			
				Btn2.scriptWithMethodToInvoke = this;
			}
			else if(btnArray[i].name == "help_btn3")
			{
				Btn3 = (UIButton)btnArray[i];			
				Btn3.scriptWithMethodToInvoke = this;
			}
			else if(btnArray[i].name == "help_btn4")
			{
				Btn4 = (UIButton)btnArray[i];			
				Btn4.scriptWithMethodToInvoke = this;
			}
		}

		for(int i=0; i<spriteTextArray.Length; i++)
		{
			if(spriteTextArray[i].name == "explain_help_btn1_text")
			{
				st = (SpriteText)spriteTextArray[i];
				// changeFont returns the SpriteText to use, so st is reassigned before its Text is
				// set.
				st = fontManager.changeFont(st, language, "shadow");
				st.Text = MenuTextManager.Inst.GetText("MAIN_GAMEMODE_TEXT");
			}
			else if(spriteTextArray[i].name == "explain_help_btn2_text")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, "shadow");
				st.Text = MenuTextManager.Inst.GetText("MAIN_HELP_CONTROL");
			}
			else if(spriteTextArray[i].name == "explain_help_btn3_text")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, "shadow");
				st.Text = MenuTextManager.Inst.GetText("MAIN_ITEM_TEXT");
			}
			else if(spriteTextArray[i].name == "explain_help_btn4_text")
			{
				st = (SpriteText)spriteTextArray[i];
				st = fontManager.changeFont(st, language, "shadow");
				st.Text = MenuTextManager.Inst.GetText("MAIN_HELP_INFO");
			}
		}

		// The game-mode tab is the one shown when the panel opens.
		view_gameMode();
	}
	
	void help_btn1()
	{
		view_gameMode();
	}

	void help_btn2()
	{
		view_controls();
	}
	
	void help_btn3()
	{
		view_item();
	}
	
	void help_btn4()
	{
		view_info();
	}
	
	void view_gameMode()
	{
		// Each view clears the list first so that switching tabs replaces the items instead of
		// appending to them.
		sublist.ClearList(true);
		
		for(int i=0; i<4; i++)
		{
			path = string.Format("Prefabs/{0}/list/{1}", targetMode_, "list_help_sub2");
			list_prefeb_front = (GameObject)Resources.Load(path);
			sublist.CreateItem (list_prefeb_front);
		}
		
		// The item index doubles as the row key into table 101, so item 2 shows (101, 2, "Name")
		// and (101, 2, "Explain").
		for(int i=0; i<sublist.Count; i++)
		{
			sublistItem = sublist.GetItem(i);
			spriteTextInSublistArray = sublistItem.gameObject.GetComponentsInChildren(typeof(SpriteText), true);

			for(int j=0; j<spriteTextInSublistArray.Length; j++)
			{
				if(spriteTextInSublistArray[j].name == "helpText")
				{
					st = (SpriteText)spriteTextInSublistArray[j];
					st = fontManager.changeFont(st, MENUScript.LANGUAGE, "shadow");
					st.Text = TextManager.Instance.getValue(101, i, "Name");
				}
				else if(spriteTextInSublistArray[j].name == "helpExplain")
				{
					st = (SpriteText)spriteTextInSublistArray[j];
					st = fontManager.changeFont(st, MENUScript.LANGUAGE, "normal");
					st.Text = TextManager.Instance.getValue(101, i, "Explain");
				}
			}
		}
	}
	
	/// <summary>
	/// Builds one control-text item followed by three sub3 items, for four items at indices 0 to 3.
	/// </summary>
	void view_controls()
	{
		sublist.ClearList(true);
		
		path = string.Format("Prefabs/{0}/list/{1}", targetMode_, "list_help_control_text");
		list_prefeb_front = (GameObject)Resources.Load(path);		
		sublist.CreateItem (list_prefeb_front);
		
		for(int i=0; i<3; i++)
		{
			path = string.Format("Prefabs/{0}/list/{1}", targetMode_, "list_help_sub3");
			list_prefeb_front = (GameObject)Resources.Load(path);
			sublist.CreateItem (list_prefeb_front);
		}

		// Covers all four items, including the first one, which comes from a different prefab.
		for(int i=0; i<4; i++)
		{
			sublistItem = sublist.GetItem(i);
			spriteInSublistArray = sublistItem.gameObject.GetComponentsInChildren(typeof(AutoSprite), true);
			for(int j=0; j<spriteInSublistArray.Length; j++)
			{
				if(spriteInSublistArray[j].name == "helpImg")
				{
					s = (AutoSprite)spriteInSublistArray[j];
					break;
				}
			}
			// If an item has no helpImg, s keeps whatever it held before.
			if(s != null)
			{
				// Item i gets image/help/ingameControl{i}, so index 3 loads
				// image/help/ingameControl3.
				path = string.Format("image/help/ingameControl{0}", i);
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				s.renderer.material.SetTexture("_MainTex", texture);
			}
		}
		
		for(int i=0; i<sublist.Count; i++)
		{
			sublistItem = sublist.GetItem(i);
			spriteTextInSublistArray = sublistItem.gameObject.GetComponentsInChildren(typeof(SpriteText), true);
	
			for(int j=0; j<spriteTextInSublistArray.Length; j++)
			{
				if(spriteTextInSublistArray[j].name == "helpText")
				{
					st = (SpriteText)spriteTextInSublistArray[j];
					st = fontManager.changeFont(st, MENUScript.LANGUAGE, "shadow");
					// Rows come from table 102, indexed by list position, with the control-text
					// item at row 0.
					st.Text = TextManager.Instance.getValue(102, i, "Name");
				}
				if(spriteTextInSublistArray[j].name == "explainText")
				{
					st = (SpriteText)spriteTextInSublistArray[j];
					st = fontManager.changeFont(st, MENUScript.LANGUAGE,"normal");
					st.Text = TextManager.Instance.getValue(102, i, "Explain");
				}	
			}
		}
	}
	
	void view_item()
	{
		sublist.ClearList(true);

		// Twelve identical items, one per row of table 100.
		for(int i=0; i<12; i++)
		{
			path = string.Format("Prefabs/{0}/list/{1}", targetMode_, "list_help_sub1");
			list_prefeb_front = (GameObject)Resources.Load(path);
			sublist.CreateItem (list_prefeb_front);
		}
		
		for(int i=0; i<12; i++)
		{
			sublistItem = sublist.GetItem(i);
			spriteInSublistArray = sublistItem.gameObject.GetComponentsInChildren(typeof(AutoSprite), true);
			spriteTextInSublistArray = sublistItem.gameObject.GetComponentsInChildren(typeof(SpriteText), true);
			
			for(int j=0; j<spriteInSublistArray.Length; j++)
			{
				if(spriteInSublistArray[j].name == "helpImg")
				{
					s = (AutoSprite)spriteInSublistArray[j];
					break;
				}
			}
			
			if(s != null)
			{
				// Item i shows image/item/icon{i}, so index 5 loads image/item/icon5.
				path = string.Format("image/item/icon{0}", i);
				texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				s.renderer.material.SetTexture("_MainTex", texture);
			} 
			
			
			for(int j=0; j<spriteTextInSublistArray.Length; j++)
			{
				if(spriteTextInSublistArray[j].name == "helpText")
				{
					st = (SpriteText)spriteTextInSublistArray[j];
					st = fontManager.changeFont(st, MENUScript.LANGUAGE, "shadow");
					st.Text = TextManager.Instance.getValue(100, i, "Name");
				}
				else if(spriteTextInSublistArray[j].name == "helpExplain")
				{
					st = (SpriteText)spriteTextInSublistArray[j];
					st = fontManager.changeFont(st, MENUScript.LANGUAGE, "normal");
					st.Text = TextManager.Instance.getValue(100, i, "Explain");
				}
			}			
		}

		// Runs after all twelve items are filled, so removing index 8 drops row 8's icon and text
		// and leaves 11 items.
		sublist.RemoveItem(8, true);
		
	}
	
	void view_info()
	{
		sublist.ClearList(true);

		path = string.Format("Prefabs/{0}/list/{1}", targetMode_, "list_help_sub4");
		list_prefeb_front = (GameObject)Resources.Load(path);
		sublist.CreateItem (list_prefeb_front);

		// The info view consists of this single item.
		sublistItem = sublist.GetItem(0);
		btnArray = sublistItem.gameObject.GetComponentsInChildren(typeof(UIButton), true);
		
		// Stops one short of the array length, so the last UIButton found in the item keeps its
		// own callback target.
		for(int i=0; i<btnArray.Length-1; i++)
		{
			UIButton btn = (UIButton)btnArray[i];
			btn.scriptWithMethodToInvoke = this;
		}

		Debug.Log("IS LTE?? " + iOSUtil.IsLteUse());
		// The object tagged LTE is hidden unless IsLteUse returns exactly 1. FindGameObjectWithTag
		// only finds active objects, so one that is already hidden is left as it is.
		if(iOSUtil.IsLteUse() != 1)
		{
			GameObject lteObj = GameObject.FindGameObjectWithTag("LTE");
			if(lteObj != null)
				lteObj.SetActiveRecursively(false);
		}
		
	}
	
	void ViewLTEService()
	{
		Application.OpenURL(URL_LTE);
	}
	
	
	void GoMoreGames()
	{
		
		// With "ko", store type 1 opens entry 0 plus "1", and types 10, 11 and 12 open entry 1
		// plus "2", "3" and "4". Any other store type opens nothing. With any other language,
		// entry 0 plus "1" always opens.
		if(KartOptions.Instance.DefaultLanguage == "ko")
		{
			switch( iOSUtil.STORE_TYPE )
			{
				case 1:
				{
					Application.OpenURL(URL_MORE_GAMES[0] + "1");					
					break;
				}
				case 10:
				{
					Application.OpenURL(URL_MORE_GAMES[1] + "2");
					break;
				}
				case 11:
				{
					Application.OpenURL(URL_MORE_GAMES[1] + "3");
					break;
				}
				case 12:
				{
					Application.OpenURL(URL_MORE_GAMES[1] + "4");
					break;
				}
			}
		}
		else
		{
			Application.OpenURL(URL_MORE_GAMES[0] + "1");
		}
	}

	void GoKartRush()
	{
		// Store types 10, 11 and 12 map to entries 0, 1 and 2; any other value opens no page.
		switch( iOSUtil.STORE_TYPE )
		{
			case 10:
			{
				Application.OpenURL(URL_RUSH_STORE[0]);
				break;
			}
			case 11:
			{
				Application.OpenURL(URL_RUSH_STORE[1]);
				break;
			}
			case 12:
			{
				Application.OpenURL(URL_RUSH_STORE[2]);
				break;
			}
		}
	}
	
	void GoCyletix()
	{
		Application.OpenURL(URL_CYLETIX);
	}
	
	void GoSendInquiry()
	{
		Application.OpenURL(URL_INQUIRY);
	}
}
