using UnityEngine;

/// <summary>
/// The buttons of the multiplayer menus, found by name under this object's parent. Room list (5):
/// createBtn opens the room making menu, joinBtn enters the selected room (a computer room through
/// userData.AIRoom, a server room through the client's ROOM_CHECK_IN). Room making (6): modeBtn
/// switches item and speed, makeBtn asks the server for a room on the selected track
/// (ROOM_CREATE). Waiting room (7): startBtn starts the race of a computer room
/// (userData.LoadResources). A room the server gave (ticket set) opens the waiting room.
/// </summary>
public class comp_multiRoomBtn : MonoBehaviour
{
	const int MENU_MAKE_ROOM = (int)MENUScript.MENU_TYPE.MULTIPLAY + 1;
	const int MENU_WAITINGROOM = (int)MENUScript.MENU_TYPE.MULTIPLAY + 2;

	UIButton modeButton;

	void Start()
	{
		foreach (UIButton btn in transform.parent.gameObject.GetComponentsInChildren<UIButton>(true))
		{
			if (btn.name != "createBtn" && btn.name != "joinBtn" && btn.name != "modeBtn" && btn.name != "makeBtn" && btn.name != "startBtn")
				continue;
			btn.scriptWithMethodToInvoke = this;
			btn.methodToInvoke = btn.name;
			if (btn.name == "modeBtn")
				modeButton = btn;
			// Only a computer room's race starts here; a server room's is the relay's.
			if (btn.name == "startBtn")
				btn.controlIsEnabled = userData.Instance.mWaitRoomData.RoomNumber == 0;
		}
		if (MENUScript.currentMenuPos == MENU_MAKE_ROOM)
		{
			userData.Instance.mWaitRoomData.GameMode = 0;
			ShowMode();
		}
	}

	void createBtn()
	{
		MENUScript.SetCurrentMenu(MENU_MAKE_ROOM);
	}

	void joinBtn()
	{
		if (KartManager.Instance.GetNetworkProc())
			return;
		userData data = userData.Instance;
		int index = MENUScript.getListIndex();
		MultiRoomData room;
		if (!data.mRoomDataDict.TryGetValue(index, out room))
			return;
		data.selectedMultiRoomIndex = index;
		data.mWaitRoomData.RoomTicket = 0;
		if (room.RoomNumber == 0)
		{
			data.AIRoom();
			MENUScript.SetCurrentMenu(MENU_WAITINGROOM);
			return;
		}
		data.mWaitRoomData.RoomNumber = room.RoomNumber;
		data.mWaitRoomData.TrackNumber = room.TrackNumber;
		data.mWaitRoomData.GameMode = room.GameMode;
		data.mUserDataDict.Clear();
		Send(CMDMESSAGE.ROOM_CHECK_IN);
	}

	void modeBtn()
	{
		MultiRoomData room = userData.Instance.mWaitRoomData;
		room.GameMode = room.GameMode == 0 ? 1 : 0;
		ShowMode();
		foreach (GameObject go in FindObjectsOfType<GameObject>())
		{
			if (go.transform.parent == null)
				go.BroadcastMessage("GameModeChanged", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>The mode's name from the help page's modes (row 0 speed, row 1 item).</summary>
	void ShowMode()
	{
		if (modeButton != null)
			modeButton.Text = TextManager.Instance.getValue(101, userData.Instance.mWaitRoomData.GameMode == 1 ? 0 : 1, "Name");
	}

	void makeBtn()
	{
		if (KartManager.Instance.GetNetworkProc())
			return;
		MultiRoomData room = userData.Instance.mWaitRoomData;
		room.TrackNumber = MENUScript.getListIndex();
		room.RoomNumber = 0;
		room.RoomTicket = 0;
		userData.Instance.mUserDataDict.Clear();
		Send(CMDMESSAGE.ROOM_CREATE);
	}

	void startBtn()
	{
		if (userData.Instance.mWaitRoomData.RoomNumber == 0 && userData.Instance.mUserDataDict.Count > 0)
			userData.Instance.LoadResources();
	}

	/// <summary>Sends a room request and waits for its reply, as MENUScript.InvokeRoomList does.</summary>
	void Send(int cmd)
	{
		KartManager.Instance.SetNetworkProc(true);
		MonoBehaviourMessage2Param<int, int> sMsg = (MonoBehaviourMessage2Param<int, int>)MonoBehaviourMessageFactory.Instance.GetMessage(MonoBehaviourMessageType.RUSHCLIENT_MESSAGE);
		sMsg.Initialize(0, cmd);
		MonoBehaviourExCenter.Instance.SendMessage((int)MonoBehaviourSortOrder.MENU_SCENE, (int)MonoBehaviourSortOrder.RUSH_CLIENT, sMsg);
		InvokeRepeating("WaitRoom", 0.1f, 0.1f);
	}

	/// <summary>With the reply in: the room's ticket opens the waiting room; a refusal shows the list again.</summary>
	void WaitRoom()
	{
		if (KartManager.Instance.GetNetworkProc())
			return;
		CancelInvoke("WaitRoom");
		if (userData.Instance.mWaitRoomData.RoomTicket != 0)
			MENUScript.SetCurrentMenu(MENU_WAITINGROOM);
		else if (MENUScript.Instance != null)
			MENUScript.Instance.InvokeRoomList();
	}
}
