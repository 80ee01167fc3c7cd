/*
 * Drives one entry of the main menu list and, for store entries, steps through the purchase query
 * state before a menu opens. Start fills the entry image and texts from MENUScript.MAINMENU_ at
 * the row index and routes the touch button here. When a game session is up, touchArea records the
 * chosen menu id. Store ids start RSShopMgr's purchase query. Update then polls
 * RSShopMgr.Inst.mPurchaseProcess every frame, and once it reaches DoneOther the chosen menu
 * opens.
 */
using UnityEngine;
using StoreModule;

public class list_main_menu : MonoBehaviour
{
	private IUIListObject newItem;
	private string language;
	/// <summary>
	/// Stays -1 until a touch, so Update does nothing for rows that were never touched.
	/// </summary>
	private int menuID = -1;
	private CHECK_RECEIPT check_type;

	void Start ()
	{
		GameObject g = transform.parent.gameObject;
		newItem = (IUIListObject)g.GetComponent(typeof (IUIListObject));
		Component[] btnArray 		= g.GetComponentsInChildren(typeof(UIButton), true);
		
		Component[] sArray 			= newItem.gameObject.GetComponentsInChildren(typeof (AutoSprite), true);
		Component[] stArray 		= newItem.gameObject.GetComponentsInChildren(typeof (SpriteText), true);
		language = MENUScript.LANGUAGE;
		
		for(int i = 0; i < sArray.Length; i++)
		{
			if(sArray[i].name == "mainImg") 
			{
				AutoSprite s = (AutoSprite)sArray[i];
				string path = string.Format("image/common/main_menu_img_{0}", MENUScript.MAINMENU_[newItem.Index].name);
				Texture2D texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
				s.gameObject.renderer.material.SetTexture("_MainTex", texture);
			}
		}
		
		
		
		for(int i = 0; i < stArray.Length; i++)
		{
			if(stArray[i].name == "mainModeText")
			{
				SpriteText st = (SpriteText)stArray[i];
			
				
				st = fontManager.changeFont(st,language,"main");
				st.Text = TextManager.Instance.getValue((int)TextType.MENU_MAIN, MENUScript.MAINMENU_[newItem.Index].id, "Name");
			}
			if(stArray[i].name == "mainExplainText")
			{
				SpriteText st = (SpriteText)stArray[i];
			
				
				st = fontManager.changeFont(st,language,"normal");
				st.Text = TextManager.Instance.getValue((int)TextType.MENU_MAIN, MENUScript.MAINMENU_[newItem.Index].id, "Explain");
			}
				
		}
			
		for(int i = 0; i < btnArray.Length; i++)
		{
			if(btnArray[i].name == "touchArea")
			{
				UIButton btn = (UIButton)btnArray[i];
				// Unlike the other list rows, this loop has no break, so every button named
				// touchArea in the row calls back here.
				btn.scriptWithMethodToInvoke = this;
				
			}
		}
	}
	// cash menu 제어
	void Update()
	{
		switch(menuID)
		{
		case (int)MENUScript.MENU_TYPE.CASH:
		case (int)MENUScript.MENU_TYPE.CASH_CHARACTER:
		case (int)MENUScript.MENU_TYPE.CASH_KART:
		case (int)MENUScript.MENU_TYPE.CASH_ITEM:
		case (int)MENUScript.MENU_TYPE.CASH_TIRE:
		case (int)MENUScript.MENU_TYPE.CASH_FLAME:
			UpdateStore();
			break;
		}
	}
	
	// store menu이동 할떈 확인 필요
	void UpdateStore()
	{
		
		switch(RSShopMgr.Inst.mPurchaseProcess)
		{
		// While the state stays ResQuery, each frame calls WorkRetryReceipt again.
		case RSShopMgr.PurchaseProcess.ResQuery: // restore
			RSShopMgr.Inst.WorkRetryReceipt();
			break;

		case RSShopMgr.PurchaseProcess.DoneQuery:

			// The state moves to ReqOther first, so this branch runs once per completed query.
			RSShopMgr.Inst.mPurchaseProcess = RSShopMgr.PurchaseProcess.ReqOther;
			if(!KartManager.Instance.bIsHackUser)
			{
				#region CPI 전환 광고 획득 로직
				// Sets KartOptions.CheckHeartTime to 180, then sends a CHECK_CASH command from the
				// menu scene to the rush client through the message center.
				KartOptions.Instance.CheckHeartTime = 180;	// CPI 전환 광고 획득 시간 설정
				MonoBehaviourMessage2Param<int, int> message = MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE) as MonoBehaviourMessage2Param<int, int>;
				message.Initialize(0,(int)RSPKTCASH.cmdValue.CHECK_CASH);	// C->S
				MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourSortOrder.MENU_SCENE, (int)MonoBehaviourSortOrder.RUSH_CLIENT, message);
				#endregion
			}
			else
			{
				// When bIsHackUser is set, no cash check is sent. The process resets to None and
				// the menu scene goes back to normal update without opening a menu here.
				RSShopMgr.Inst.mPurchaseProcess = RSShopMgr.PurchaseProcess.None;
				MenuScene.currentStatus = MenuScene.MENUSCENE_STATUS.MENU_NORMAL_UPDATE;
			}
			
			break;

		case RSShopMgr.PurchaseProcess.DoneOther:
			// The process is reset before the menu opens, so the next frame's Update does not open
			// it again.
			RSShopMgr.Inst.mPurchaseProcess = RSShopMgr.PurchaseProcess.None;
			MENUScript.SetCurrentMenu(menuID);

			break;

		default: 
			break;

		}
	}
	
	void touchArea()
	{
		// Proceeds only with a live game connection and a game session. Otherwise it shows a
		// network error box whose callback is named TryReconnect and resets the stored login and
		// game session data.
		if(RushServer.Inst.IsGameConn() && RushServerInfo.serverInfo.IsGetSession(RushServerType.TYPE_GAME))
		{
			MENUScript.list.ScrollToItem(newItem.Index, 1.0f);
			// The menu id is read at MENUScript.getListIndex() after the scroll request, not at
			// this row's own Index.
			menuID = MENUScript.MAINMENU_[MENUScript.getListIndex()].id;	
			switch(menuID)
			{
				case (int)MENUScript.MENU_TYPE.MULTIPLAY:
					if(!KartManager.Instance.GetNetworkProc())
					{
						MENUScript.Instance.InvokeRoomList();
					}
				
					break;
				case (int)MENUScript.MENU_TYPE.CASH:
				case (int)MENUScript.MENU_TYPE.CASH_CHARACTER:
				case (int)MENUScript.MENU_TYPE.CASH_KART:
				case (int)MENUScript.MENU_TYPE.CASH_ITEM:
				case (int)MENUScript.MENU_TYPE.CASH_TIRE:
				case (int)MENUScript.MENU_TYPE.CASH_FLAME:
					// Store menus are not opened here; they open later from Update, once the query
					// has moved through its states.
					RSShopMgr.Inst.PurchaseReqQuery(); 
					break;
				default:					
					MENUScript.SetCurrentMenu(menuID);					
					break;
			}
		}
		else
		{
			popupManager.Instance.ShowMessageBox((int)GlobalEnums.PopupLabelType.POPUPLABEL_MESSAGE,
				"", SysTextManager.Inst.GetText("COMMON_ERROR_NETWORK"), "TryReconnect");
			RushServerInfo.serverInfo.ResetLogin();
			RushServerInfo.serverInfo.ResetGame();
		}
	}

	void RefreshList()
	{
	
	}
}
