/*
 * Handles the back button on the multiplayer room screen. Start makes this component the invoke
 * target of the child button menuBack_Btn, and clickBtn sends a ROOM_LEAVE message. ButtonStop and
 * ButtonReset turn the button's collider off and on. The remaining handlers have empty bodies.
 */
using UnityEngine;

public class comp_multiRoomBackBtn : MonoBehaviour 
{
	public UIButton Btn;

	GameObject go;
	Component[] btnArray;
		
		
	#region UNITY_FUNC
	
	// Use this for initialization
	void Start () 
	{
		go = transform.parent.gameObject;
		btnArray = go.GetComponentsInChildren( typeof(UIButton), true );
		
		for ( int i = 0; i < btnArray.Length; i++ )
		{
			if ( btnArray[i].name == "menuBack_Btn")
			{
				Btn = (UIButton)btnArray[i];
				
				Btn.scriptWithMethodToInvoke = this;
			}		
		}
	}
	
	/// <summary>
	/// Leaving a room with number 0 clears cached users and sends ROOM_LEAVE to the server; any
	/// other room sends ROOM_LEAVE locally.
	/// </summary>
	void clickBtn()
	{
		//때리기 방이면
		if(userData.instance_.mWaitRoomData.RoomNumber == 0) {
			// Cached user entries are cleared before the leave message goes out.
			userData.instance_.mUserDataDict.Clear();
			
			//LBS연결을 끊어준다
			MonoBehaviourMessage2Param<int, int> rpMessage = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHSERVER_MESSAGE);
			rpMessage.Initialize(0, CMDMESSAGE.ROOM_LEAVE);
			MonoBehaviourExCenter.Instance.SendMessage(0, (int)MonoBehaviourMessageCategory.NETWORK1025, rpMessage);
		}
		else {
			// While a game is in progress, the collider is turned off and nothing is sent. The
			// button stays unresponsive until ButtonReset runs.
			if(userData.Instance.mWaitRoomData.bInGame) {
				Btn.collider.enabled = false;
				return;
			}
			
			//LBS연결을 끊어준다
			MonoBehaviourMessage2Param<int, int> rpMessage = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
			rpMessage.Initialize(0, CMDMESSAGE.ROOM_LEAVE);
			MonoBehaviourExCenter.Instance.SendMessage(0, (int)MonoBehaviourMessageCategory.LOCAL1024, rpMessage);
		}
	}
	
	void ButtonStop()
	{
		Btn.collider.enabled = false;
	}
	
	void ButtonReset()
	{
		Btn.collider.enabled = true;
	}
	
	#region RapoPlatformEvent
	
	void BecameHost()
	{
	}
	
	void GameUserChanged()
	{
	}
	
	void GameTrackChanged()
	{
	}
	
	void GameModeChanged()
	{
	}
	
	void RefreshList()
	{
	}
	
	void ReadyStatusChanged()
	{
	}

	#endregion
	#endregion
}
