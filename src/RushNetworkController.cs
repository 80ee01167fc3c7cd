using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using StoreModule;

/// <summary>
/// The game-server client. It takes the RUSHCLIENT_MESSAGEs sent to MonoBehaviourSortOrder.RUSH_CLIENT
/// (param2_ the command, param1_ its argument), turns each command into its packet and sends it
/// to the login, game or relay server, connecting (and logging in) first when needed. As
/// RushServer's packet handler it reads each reply into the packet that was sent and hands the
/// data on to KartOptions, GarageManager, userData, the store module and the screens (by
/// "RefreshMyInfo" / "RefreshList" to every object). Polls RushServer every frame and keeps the
/// game session alive with heartbeats.
/// </summary>
public class RushNetworkController : MonoBehaviourEx, RushPacketHandler
{
	/// <summary>
	/// One command: its server, the packet sent for an argument (null: nothing to send) and what
	/// its reply does (null: no reply).
	/// </summary>
	private class Command
	{
		public RushServerType server;
		public Func<int, RushPacket> request;
		public Action<RushPacket, int> reply;

		public Command(RushServerType server, Func<int, RushPacket> request, Action<RushPacket, int> reply)
		{
			this.server = server;
			this.request = request;
			this.reply = reply;
		}
	}

	private class Outgoing
	{
		public RushServerType server;
		public RushPacket packet;
		public int arg;
		public float sentAt;
	}

	/// <summary>Seconds to wait for a connection or a reply.</summary>
	private const float CONNECT_TIMEOUT = 10f;
	private const float HEART_INTERVAL = (float)HEART_BEAT.HEART_NORMAL / 3f;
	private const string NATIVE_CLASS = "com.cyletix.kartriderrush.core.natives";

	private static RushNetworkController instance_;

	private Dictionary<int, Command> commands_;
	private readonly List<Outgoing> waiting_ = new List<Outgoing>();
	/// <summary>Requests awaiting their reply, in the order sent (a server answers in order).</summary>
	private readonly List<Outgoing> sent_ = new List<Outgoing>();
	private readonly float[] connectStart_ = new float[(int)RushServerType.TYPE_MAX];
	private float nextHeartBeat_;

	public static RushNetworkController Instance
	{
		get
		{
			if (instance_ == null)
			{
				GameObject go = new GameObject("RushNetworkController");
				DontDestroyOnLoad(go);
				instance_ = go.AddComponent<RushNetworkController>();
			}
			return instance_;
		}
	}

	private void Awake()
	{
		instance_ = this;
		BuildCommands();
		RushServer.Inst.PacketHandler = this;
	}

	/// <summary>
	/// Registers as the client (RUSHCLIENT_MESSAGE) and as the receiver of the local network work
	/// (RUSHSERVER_MESSAGE, MonoBehaviourMessageCategory.NETWORK1025).
	/// </summary>
	protected override void Start()
	{
		base.Start();
		RegistMonoBehaviour((int)MonoBehaviourSortOrder.RUSH_CLIENT);
		RegistMonoBehaviour((int)MonoBehaviourMessageCategory.NETWORK1025);
	}

	public override void ReceiveMessage(int senderId, MonoBehaviourMessage msg)
	{
		base.ReceiveMessage(senderId, msg);

		MonoBehaviourMessage2Param<int, int> m = msg as MonoBehaviourMessage2Param<int, int>;
		if (m == null)
			return;
		if (msg.type_ == MonoBehaviourMessageType.RUSHCLIENT_MESSAGE)
			Request(m.param2_, m.param1_);
		else if (msg.type_ == MonoBehaviourMessageType.RUSHSERVER_MESSAGE && m.param2_ == CMDMESSAGE.ROOM_LEAVE)
			LeaveRoom(false);
	}

	/// <summary>
	/// Sends the packet of cmd built for arg, once its server is connected.
	/// </summary>
	public void Request(int cmd, int arg)
	{
		switch (cmd)
		{
		case CMDMESSAGE.DISCONNECT:
			waiting_.Clear();
			sent_.Clear();
			RushServer.Inst.AllClose();
			RushServerInfo.serverInfo.ResetSession();
			return;
		case CMDMESSAGE.ROOM_LEAVE:
			LeaveRoom(true);
			return;
		}

		if (cmd == CMDMESSAGE.RELOGIN_REQUEST && RushServerInfo.serverInfo.m_ticket == 0)
		{
			cmd = CMDMESSAGE.LOG_IN;
			arg = iOSUtil.bUseCyletixID ? KartOptions.Instance.IsCyletixUser : 0;
		}

		Command c;
		if (!commands_.TryGetValue(cmd, out c) || c.request == null)
		{
			Debug.LogWarning("[RushNetworkController] no request for command " + cmd);
			return;
		}
		RushPacket packet = c.request(arg);
		if (packet != null)
			Queue(c.server, packet, cmd, arg);
	}

	private void Queue(RushServerType server, RushPacket packet, int cmd, int arg)
	{
		packet.Command = cmd;
		Outgoing o = new Outgoing();
		o.server = server;
		o.packet = packet;
		o.arg = arg;
		waiting_.Add(o);
	}

	private void Update()
	{
		RushServer server = RushServer.Inst;
		server.ReceiveLoginPacket();
		server.ReceiveGamePacket();
		server.ReceiveRelayPacket();

		if (sent_.RemoveAll(o => Time.realtimeSinceStartup - o.sentAt > CONNECT_TIMEOUT) > 0)
		{
			Debug.LogError("[RushNetworkController] a request got no reply");
			DropWaiting(RushServerType.TYPE_MAX);
		}

		for (int i = 0; i < waiting_.Count; i++)
		{
			Outgoing o = waiting_[i];
			if (!IsReady(o))
			{
				Prepare(o.server);
				continue;
			}
			waiting_.RemoveAt(i--);
			Send(o);
		}

		if (server.IsGameConn() && RushServerInfo.serverInfo.IsGetSession(RushServerType.TYPE_GAME)
			&& Time.realtimeSinceStartup >= nextHeartBeat_)
		{
			nextHeartBeat_ = Time.realtimeSinceStartup + HEART_INTERVAL;
			RushHeartBeatPacket beat = new RushHeartBeatPacket();
			beat.nHeartTime = KartOptions.Instance.CheckHeartTime;
			beat.TimeTick = Environment.TickCount;
			Latency.sendTime = (int)beat.TimeTick;
			Queue(RushServerType.TYPE_GAME, beat, CMDMESSAGE.HEART_BEAT, 0);
		}
	}

	private bool IsReady(Outgoing o)
	{
		RushServer server = RushServer.Inst;
		switch (o.server)
		{
		case RushServerType.TYPE_LOGIN:
			return server.IsLoginConn();
		case RushServerType.TYPE_GAME:
			return server.IsGameConn() && (o.packet.Command == CMDMESSAGE.RELOGIN_REQUEST
				|| RushServerInfo.serverInfo.IsGetSession(RushServerType.TYPE_GAME));
		default:
			return server.IsRelayConn();
		}
	}

	/// <summary>
	/// Gets a server ready for a waiting packet: connects, and for the game server logs in first
	/// (a login when there is no ticket, else the relogin with it). Gives up after CONNECT_TIMEOUT.
	/// </summary>
	private void Prepare(RushServerType type)
	{
		RushServer server = RushServer.Inst;
		bool connected = type == RushServerType.TYPE_LOGIN ? server.IsLoginConn()
			: type == RushServerType.TYPE_GAME ? server.IsGameConn() : server.IsRelayConn();

		if (type == RushServerType.TYPE_GAME && (connected || RushServerInfo.serverInfo.m_ticket == 0))
		{
			if (IsPending(CMDMESSAGE.LOG_IN) || IsPending(CMDMESSAGE.RELOGIN_REQUEST))
				return;
			if (RushServerInfo.serverInfo.m_ticket == 0)
				Request(CMDMESSAGE.LOG_IN, iOSUtil.bUseCyletixID ? KartOptions.Instance.IsCyletixUser : 0);
			else
				Request(CMDMESSAGE.RELOGIN_REQUEST, 0);
			return;
		}
		if (connected)
			return;

		float start = connectStart_[(int)type];
		if (start == 0f)
		{
			connectStart_[(int)type] = Time.realtimeSinceStartup;
			server.Connect(type);
		}
		else if (Time.realtimeSinceStartup - start > CONNECT_TIMEOUT)
		{
			Debug.LogError("[RushNetworkController] no connection to the " + type + " server");
			connectStart_[(int)type] = 0f;
			DropWaiting(type);
		}
	}

	private bool IsPending(int cmd)
	{
		return sent_.Exists(o => o.packet.Command == cmd) || waiting_.Exists(o => o.packet.Command == cmd);
	}

	/// <summary>
	/// Drops the packets that wait for a server (the game server's also wait for the login; none
	/// for TYPE_MAX), and lets the store and the menu go on.
	/// </summary>
	private void DropWaiting(RushServerType type)
	{
		waiting_.RemoveAll(o => o.server == type || (type == RushServerType.TYPE_LOGIN && o.server == RushServerType.TYPE_GAME));
		KartManager.Instance.SetNetworkProc(false);
		if (RSShopMgr.Inst.mPurchaseProcess == RSShopMgr.PurchaseProcess.ReqOther)
		{
			RSShopMgr.Inst.mPurchaseProcess = RSShopMgr.PurchaseProcess.None;
			MenuScene.currentStatus = MenuScene.MENUSCENE_STATUS.MENU_NORMAL_UPDATE;
		}
	}

	private void Send(Outgoing o)
	{
		connectStart_[(int)o.server] = 0f;
		Command c;
		if (commands_.TryGetValue(o.packet.Command, out c) && c.reply != null)
		{
			o.sentAt = Time.realtimeSinceStartup;
			sent_.Add(o);
			if (o.packet.Command != CMDMESSAGE.HEART_BEAT)
				KartManager.Instance.SetNetworkProc(true);
		}
		try
		{
			RushServer.Inst.SendPacket(o.server, o.packet.ToBytes(), RushSendDataMode.RELIABLE);
		}
		catch (Exception e)
		{
			Debug.LogError("[RushNetworkController] send " + o.packet.Command + " : " + e.Message);
			sent_.Remove(o);
			KartManager.Instance.SetNetworkProc(false);
		}
	}

	#region RushPacketHandler

	/// <summary>
	/// One whole packet from a server: SERVER_INFO is read into RushServerInfo, a reply into the
	/// packet its request was sent in.
	/// </summary>
	public bool ProcessPacket(byte[] pbyte, string senderID)
	{
		if (pbyte == null || pbyte.Length < RushPacket.HEADER_SIZE)
			return false;

		BinaryReader reader = new BinaryReader(new MemoryStream(pbyte));
		int cmd = BitConverter.ToInt32(pbyte, 4);
		try
		{
			if (cmd == CMDMESSAGE.SERVER_INFO)
			{
				new RushPacket().ReadFrom(reader);
				RushServerInfo.serverInfo.ReadFrom(reader);
				RushServer.Inst.LoginClose();
				Request(CMDMESSAGE.RELOGIN_REQUEST, 0);
				return true;
			}

			Outgoing o = sent_.Find(x => x.packet.Command == cmd);
			if (o == null)
			{
				Debug.LogWarning("[RushNetworkController] reply " + cmd + " to no request");
				return false;
			}
			sent_.Remove(o);
			o.packet.ReadFrom(reader);
			return Dispatch(o.packet, o.arg);
		}
		catch (Exception e)
		{
			Debug.LogError("[RushNetworkController] reply " + cmd + " : " + e.Message);
			KartManager.Instance.SetNetworkProc(false);
			return false;
		}
	}

	public bool ProcessPacket(RushPacket packet, string senderID)
	{
		return Dispatch(packet, 0);
	}

	public void TerminationEvent()
	{
		waiting_.Clear();
		sent_.Clear();
		RushServer.Inst.AllClose();
	}

	#endregion

	private bool Dispatch(RushPacket packet, int arg)
	{
		Command c;
		if (!commands_.TryGetValue(packet.Command, out c) || c.reply == null)
			return false;
		if (packet.Command != CMDMESSAGE.HEART_BEAT)
			KartManager.Instance.SetNetworkProc(false);
		c.reply(packet, arg);
		return true;
	}

	/// <summary>
	/// The command table: server, request packet and reply of every command.
	/// </summary>
	private void BuildCommands()
	{
		const RushServerType LOGIN = RushServerType.TYPE_LOGIN;
		const RushServerType GAME = RushServerType.TYPE_GAME;

		commands_ = new Dictionary<int, Command>();
		commands_[CMDMESSAGE.LOG_IN] = new Command(LOGIN,
			arg => new LoginPacket((byte)arg, KartOptions.Instance.DefaultUserSN ?? string.Empty, KartOptions.Instance.DefaultUserName ?? string.Empty),
			(p, arg) => OnLogin((LoginPacket)p));
		commands_[CMDMESSAGE.RELOGIN_REQUEST] = new Command(GAME,
			arg => new GReLoginPacket(),
			(p, arg) => OnReLogin((GReLoginPacket)p));
		commands_[CMDMESSAGE.HEART_BEAT] = new Command(GAME, null, (p, arg) =>
		{
			Latency.sendTime = (int)((RushHeartBeatPacket)p).TimeTick;
			Latency.receiveTime = Environment.TickCount;
		});
		commands_[CMDMESSAGE.GARAGE_ITEM] = new Command(GAME,
			arg => new GarageItemPacket(),
			(p, arg) => OnGarageItem((GarageItemPacket)p));
		commands_[CMDMESSAGE.PURCHASE_ITEM] = new Command(GAME,
			arg => RSShopMgr.Inst.GetLastReceipt() != null ? new PurchaseItemPacket() : null,
			(p, arg) => OnPurchaseItem((PurchaseItemPacket)p, arg));
		commands_[CMDMESSAGE.LUCCI_ITEM_BUY] = new Command(GAME,
			arg => new LucciItemBuyPacket(arg),
			(p, arg) => OnLucciItemBuy((LucciItemBuyPacket)p));
		commands_[CMDMESSAGE.GET_RECORD] = new Command(GAME,
			arg => new GetRecordPacket(),
			(p, arg) => OnGetRecord((GetRecordPacket)p));
		commands_[CMDMESSAGE.RECORD_UPDATE] = new Command(GAME,
			arg => new RecordUpdatePacket(KartOptions.Instance.DefaultUserSN, RaceTrack(), RaceMode(), arg, (short)KartManager.Instance.parameter_.gameType_),
			(p, arg) => OnRecordUpdate((RecordUpdatePacket)p, arg));
		commands_[CMDMESSAGE.TRACK_RANKING] = new Command(GAME, arg =>
		{
			TrackRankingPacket p = new TrackRankingPacket();
			p.myTrack = (short)(arg / 10);
			p.myMode = (byte)(arg % 10);
			return p;
		}, (p, arg) => OnTrackRanking((TrackRankingPacket)p));
		commands_[CMDMESSAGE.MISSION_DATA_SAVE] = new Command(GAME, arg =>
		{
			MissionDataSave2Packet p = new MissionDataSave2Packet();
			p.Track = RaceTrack();
			p.GameMode = RaceMode();
			p.MissionCleared = (byte)arg;
			p.Ranking = (byte)KartManager.Instance.finishRank_;
			p.Kart = (short)KartOptions.Instance.Kart;
			p.Character = (short)KartOptions.Instance.Character;
			p.Record = RaceRecord();
			p.ItemType = new List<short>();
			p.ItemID = new List<short>();
			return p;
		}, (p, arg) =>
		{
			if (((MissionDataSave2Packet)p).Response != 0)
				Debug.LogError("[RushNetworkController] cleared mission " + arg + " refused : " + ((MissionDataSave2Packet)p).Response);
		});
		commands_[CMDMESSAGE.AI_GAME_END] = new Command(GAME, arg =>
		{
			AIGameEndPacket p = new AIGameEndPacket();
			p.RoomNumber = userData.Instance.mWaitRoomData.RoomNumber;
			p.UserID = new List<string> { KartOptions.Instance.DefaultUserSN };
			p.Rank = new List<byte> { (byte)arg };
			p.Character = new List<short> { (short)KartOptions.Instance.Character };
			p.Kart = new List<short> { (short)KartOptions.Instance.Kart };
			p.Record = new List<int> { RaceRecord() };
			p.UserItemType = new List<short>();
			p.UserItemIndex = new List<short>();
			return p;
		}, (p, arg) => OnAIGameEnd((AIGameEndPacket)p, arg));
		commands_[CMDMESSAGE.ROOM_LIST] = new Command(GAME,
			arg => new RoomListPacket((byte)arg),
			(p, arg) => OnRoomList((RoomListPacket)p));
		commands_[CMDMESSAGE.ROOM_CREATE] = new Command(GAME,
			arg => new RoomCreatePacket((short)userData.Instance.mWaitRoomData.TrackNumber, (byte)userData.Instance.mWaitRoomData.GameMode),
			(p, arg) =>
			{
				RoomCreatePacket r = (RoomCreatePacket)p;
				if (r.Response == 0)
					EnterRoom(r.RoomNumber, r.RelayServerIP, r.RelayServerPort, r.RoomTicket, RushSessionMode.HOST);
			});
		commands_[CMDMESSAGE.ROOM_CHECK_IN] = new Command(GAME,
			arg => new GCheckInPacket(),
			(p, arg) =>
			{
				GCheckInPacket r = (GCheckInPacket)p;
				if (r.Response == 0)
					EnterRoom(userData.Instance.mWaitRoomData.RoomNumber, r.IP, r.Port, r.Ticket, RushSessionMode.CLIENT);
			});
		commands_[CMDMESSAGE.GAME_START] = new Command(GAME, arg =>
		{
			GSingleStartPacket p = new GSingleStartPacket();
			p.Map = RaceTrack();
			p.Mode = RaceMode();
			p.Level = (byte)KartManager.Instance.parameter_.gameType_;
			return p;
		}, null);
		commands_[CMDMESSAGE.GAME_END] = new Command(GAME, arg =>
		{
			GSingleEndPacket p = new GSingleEndPacket();
			p.Map = RaceTrack();
			p.Mode = RaceMode();
			p.Level = (byte)KartManager.Instance.parameter_.gameType_;
			return p;
		}, null);
		commands_[CMDMESSAGE.FRIEND_ADD] = new Command(GAME,
			arg => new GFriendAddPacket(),
			(p, arg) => FriendResult("Add", ((GFriendAddPacket)p).nResponse, ((GFriendAddPacket)p).kpJSONData));
		commands_[CMDMESSAGE.FRIEND_DELETE] = new Command(GAME,
			arg => new GFriendDeletePacket(),
			(p, arg) => FriendResult("Delete", ((GFriendDeletePacket)p).nResponse, JSONObject.StringType(((GFriendDeletePacket)p).n32CharacterID.ToString())));
		commands_[CMDMESSAGE.FRIEND_LIST] = new Command(GAME,
			arg => new GFriendListPacket(),
			(p, arg) => FriendResult("List", ((GFriendListPacket)p).nResponse, ((GFriendListPacket)p).kpJSONFriendList));
	}

	#region Replies

	private void OnLogin(LoginPacket p)
	{
		iOSUtil.bIsLogin = p.Response == 0;
		if (p.Response != 0)
		{
			Debug.LogError("[RushNetworkController] login refused : " + p.Response);
			RushServer.Inst.LoginClose();
			DropWaiting(RushServerType.TYPE_LOGIN);
			return;
		}
		RushServerInfo.serverInfo.SetSession(RushServerType.TYPE_LOGIN);
		SetUser(p.RushPoint, p.Lucci, p.Win, p.Lose, p.TotalClearedMission, p.name);
		SetItems(p.myItemCount, p.PurchasedID, p.ProductID, p.ItemType, p.ItemID, p.ItemUseType, p.remainCount);
	}

	private void OnReLogin(GReLoginPacket p)
	{
		if (p.Response != 0)
		{
			Debug.LogError("[RushNetworkController] game server refused the ticket : " + p.Response);
			RushServerInfo.serverInfo.ResetSession();
			return;
		}
		RushServerInfo.serverInfo.SetSession(RushServerType.TYPE_GAME);
		KartOptions.Instance.CharID = p.MpCharId;
		SetUser(p.RushPoint, p.Lucci, p.Win, p.Lose, p.TotalClearedMission, p.name);
		SetItems(p.myItemCount, p.PurchasedID, p.ProductID, p.ItemType, p.ItemID, p.ItemUseType, p.remainCount);
		nextHeartBeat_ = Time.realtimeSinceStartup + HEART_INTERVAL;
		Request(CMDMESSAGE.GET_RECORD, 0);
	}

	/// <summary>
	/// The cash check ends here: the menu that waited for it (list_main_menu) opens.
	/// </summary>
	private void OnGarageItem(GarageItemPacket p)
	{
		if (p.Response == 0)
			SetItems(p.myItemCount, p.PurchasedID, p.ProductID, p.ItemType, p.ItemID, p.ItemUseType, p.remainCount);
		if (RSShopMgr.Inst.mPurchaseProcess == RSShopMgr.PurchaseProcess.ReqOther)
		{
			RSShopMgr.Inst.mPurchaseProcess = RSShopMgr.PurchaseProcess.DoneOther;
			MenuScene.currentStatus = MenuScene.MENUSCENE_STATUS.MENU_NORMAL_UPDATE;
		}
	}

	/// <summary>
	/// The server took the receipt: the item goes to the garage and the store confirms the
	/// purchase. The payment process's retries show no popup.
	/// </summary>
	private void OnPurchaseItem(PurchaseItemPacket p, int arg)
	{
		RSReceipt receipt = RSShopMgr.Inst.GetLastReceipt();
		bool done = p.Response == 0 && receipt != null && AddProduct(p.PurchaseID, receipt.ProductID);
		if (done)
			RSShopMgr.Inst.PurchaseReqConfirm(receipt.BillingCode);
		if (arg != (int)ProcessType.PROCESS_TYPE_PAYMENT)
			RSShopMgr.Inst.PurchaseMessage(done ? RSShopMgr.ProcResult.ProcResult_Success : RSShopMgr.ProcResult.ProcResult_Fail);
	}

	private void OnLucciItemBuy(LucciItemBuyPacket p)
	{
		bool done = p.Response == 0;
		if (done)
		{
			KartOptions.Instance.Lucci = p.Lucci;
			KartOptions.Instance.SaveRegistry();
			done = AddProduct(p.purchasedID, p.productID);
		}
		// Hold is the store's "not paid" message: too little Lucci.
		RSShopMgr.Inst.PurchaseMessage(done ? RSShopMgr.ProcResult.ProcResult_Success : RSShopMgr.ProcResult.ProcResult_Hold);
	}

	/// <summary>
	/// The server's records are the player's best times (kept where they beat the stored ones)
	/// and the ranking's own records.
	/// </summary>
	private void OnGetRecord(GetRecordPacket p)
	{
		if (p.Response != 0)
			return;
		Dictionary<int, RankingData> ranking = userData.Instance.mRankingDataDict;
		for (int i = 0; i < p.TrackCount; i++)
		{
			KartOptions.Instance.SetBestTime(p.Track[i], p.GameMode[i], p.Record[i] / 1000f);
			int key = p.Track[i] * 10 + p.GameMode[i];
			if (ranking.ContainsKey(key))
				userData.Instance.setMyRanking(key, ranking[key].myRanking, p.Record[i]);
		}
		KartOptions.Instance.SaveRegistry();
		Notify("RefreshList");
	}

	/// <summary>
	/// The server took the race's time (arg, in milliseconds): the player's records count the
	/// race (Statistics), and a mission cleared in it goes to the server (MISSION_DATA_SAVE).
	/// </summary>
	private void OnRecordUpdate(RecordUpdatePacket p, int arg)
	{
		if (p.Response != 0)
		{
			Debug.LogError("[RushNetworkController] record refused : " + p.Response);
			return;
		}
		KartManager manager = KartManager.Instance;
		int cleared = KartOptions.Instance.TotalClearedMission;
		Statistics.Instance.RaceFinished(RaceTrack(), (GameMode)RaceMode(), manager.parameter_.gameType_, manager.finishRank_, arg / 1000f);
		if (KartOptions.Instance.TotalClearedMission > cleared)
			Request(CMDMESSAGE.MISSION_DATA_SAVE, cleared);
	}

	private void OnTrackRanking(TrackRankingPacket p)
	{
		if (p.Response != 0)
			return;
		int key = p.myTrack * 10 + p.myMode;
		if (userData.Instance.mRankingDataDict.ContainsKey(key))
			userData.Instance.setMyRanking(key, p.myRanking, p.myRecord);
		for (int i = 0; i < p.TopRankCount; i++)
			userData.Instance.setTopRanking(key, p.toprankinfo[i].Rank, p.toprankinfo[i].UserName, p.toprankinfo[i].Record);
		Notify("RefreshList");
	}

	/// <summary>
	/// A room race counts as won for the winner and lost for the others, as on the server.
	/// </summary>
	private void OnAIGameEnd(AIGameEndPacket p, int rank)
	{
		if (p.Response != 0)
			return;
		if (rank == 1)
			KartOptions.Instance.MultiWin++;
		else
			KartOptions.Instance.MultiLose++;
		Reward(p.RushPoint[0], p.Lucci[0]);
	}

	/// <summary>
	/// Fills the room list from the reply (computer rooms fill the rest); MENUScript.InvokeRoomList
	/// opens the multiplayer menu once the reply is in.
	/// </summary>
	private void OnRoomList(RoomListPacket p)
	{
		userData data = userData.Instance;
		int count = 0;
		if (p.Response == 0)
		{
			int friends = 0;
			for (int i = 0; i < p.RoomListCount; i++)
			{
				MultiRoomData room = new MultiRoomData();
				room.RoomNumber = p.RoomNumber[i];
				room.Name = p.Name[i];
				room.RushPoint = p.RushPoint[i];
				room.TrackNumber = p.TrackNumber[i];
				room.GameMode = p.GameMode[i];
				room.UserCount = p.UserCount[i];
				room.UserWin = p.UserWin[i];
				room.UserLose = p.UserLose[i];
				if (p.FriendCnt[i] > 0)
					room.Friend.AddRange(p.Friend[friends++]);
				if (count < 10)
					data.mRoomDataDict[count++] = room;
			}
			KartOptions.Instance.MultiWin = p.MyWin;
			KartOptions.Instance.MultiLose = p.MyLose;
			KartOptions.Instance.SaveRegistry();
		}
		for (int i = count; i < 10; i++)
		{
			if (!data.mRoomDataDict.ContainsKey(i))
				data.mRoomDataDict[i] = new MultiRoomData();
		}
		data.AIRoomCreate(count);
	}

	#endregion

	/// <summary>
	/// Leaves the room (a server room tells the game server; a computer room is left here alone)
	/// and goes back to the room list.
	/// </summary>
	private void LeaveRoom(bool serverRoom)
	{
		if (serverRoom)
			Queue(RushServerType.TYPE_GAME, new RushPacket(), CMDMESSAGE.ROOM_LEAVE, 0);
		RushServer.Inst.RelayClose(false);
		RushServer.Inst.Mode = RushSessionMode.CLIENT;
		userData.Instance.mWaitRoomData.bInGame = false;
		userData.Instance.mWaitRoomData.RoomNumber = 0;
		userData.Instance.mWaitRoomData.RoomTicket = 0;
		if (MENUScript.Instance != null)
			MENUScript.Instance.InvokeRoomList();
	}

	private void EnterRoom(long roomNumber, string ip, int port, long ticket, RushSessionMode mode)
	{
		userData.Instance.mWaitRoomData.RoomNumber = roomNumber;
		userData.Instance.mWaitRoomData.RoomTicket = ticket;
		RushServerInfo.serverInfo.m_ip[(int)RushServerType.TYPE_RELAY] = ip;
		RushServerInfo.serverInfo.m_port[(int)RushServerType.TYPE_RELAY] = port;
		RushServer.Inst.Mode = mode;
		RushServer.Inst.RelayClose(false);
		RushServer.Inst.Connect(RushServerType.TYPE_RELAY);
		Notify("RefreshList");
	}

	private static void SetUser(int rushPoint, int lucci, int win, int lose, int cleared, string name)
	{
		KartOptions o = KartOptions.Instance;
		o.RushPoint = rushPoint;
		o.Lucci = lucci;
		o.MultiWin = win;
		o.MultiLose = lose;
		o.TotalClearedMission = cleared;
		if (!string.IsNullOrEmpty(name))
			o.DefaultUserName = name;
		o.SaveRegistry();
		Notify("RefreshMyInfo");
	}

	/// <summary>
	/// The server's list of owned items replaces the garage's purchases.
	/// </summary>
	private static void SetItems(int count, List<int> purchasedID, List<int> productID, List<short> itemType,
		List<short> itemID, List<byte> useType, List<int> remain)
	{
		GarageManager garage = GarageManager.Instance;
		garage.ClearRushPurchasedProductList();
		for (int i = 0; i < count; i++)
		{
			garage.AddShopItemToGarage(purchasedID[i], productID[i], (AssetType)itemType[i], itemID[i], (RushItemUseType)useType[i], remain[i]);
			garage.SetLoginTime((AssetType)itemType[i], itemID[i], DateTime.Now);
		}
		garage.SaveRushPurchasedProductList();
		// The reply comes after the menu opened: what it shows used up or run out is put back to
		// the default, as the menu does on entry, and the viewer shows the result.
		KartOptions o = KartOptions.Instance;
		o.CheckItem();
		o.SaveRegistry();
		GUIKartViewer.Instance.ChangeKartCharacter((byte)o.Kart, (byte)o.Character, (byte)o.ItemHand, (byte)o.ItemHead, (byte)o.ItemFace, (byte)o.ItemKart);
	}

	/// <summary>
	/// Adds a bought product to the garage as the shop defines it; false for an unknown product.
	/// </summary>
	private static bool AddProduct(int purchasedID, int productID)
	{
		RushProduct product;
		if (!shopManager.Instance.pDict.TryGetValue(productID, out product) || product == null)
			return false;
		GarageManager.Instance.AddShopItemToGarage(purchasedID, productID, product.assetType, product.Id, product.ItemType, product.Cnt);
		GarageManager.Instance.SetLoginTime(product.assetType, product.Id, DateTime.Now);
		GarageManager.Instance.SaveRushPurchasedProductList();
		return true;
	}

	/// <summary>
	/// New totals after a race; userData keeps what was won.
	/// </summary>
	private static void Reward(int rushPoint, int lucci)
	{
		userData.Instance.RewardRP = rushPoint - KartOptions.Instance.RushPoint;
		userData.Instance.RewardLucci = lucci - KartOptions.Instance.Lucci;
		KartOptions.Instance.RushPoint = rushPoint;
		KartOptions.Instance.Lucci = lucci;
		KartOptions.Instance.SaveRegistry();
		Notify("RefreshMyInfo");
	}

	/// <summary>
	/// A friend reply goes back to the phone's friend list, the one that asked for it, while that
	/// list is open (MenuScene's NXMPFriendListLaunch sets "ShowFriendList", the phone's
	/// InformerNXMPFriendListClose clears it): the request's kind, the server's response and, on
	/// success, the JSON the packet built (the friend added, the friend list, the id deleted).
	/// </summary>
	private static void FriendResult(string kind, int response, JSONObject data)
	{
		string json = (response == 0 && data != null) ? data.print() : string.Empty;
		if (PlayerPrefs.GetInt("ShowFriendList", 0) != 1)
		{
			Debug.Log("[RushNetworkController] friend " + kind + " : " + response + " " + json + " (the friend list is closed)");
			return;
		}
		AndroidJavaClass native = new AndroidJavaClass(NATIVE_CLASS);
		native.CallStatic("NXMPFriendResult", kind, response, json);
	}

	private static short RaceTrack()
	{
		return KartManager.Instance.parameter_.track_;
	}

	private static byte RaceMode()
	{
		return (byte)KartManager.Instance.parameter_.gameMode_;
	}

	/// <summary>
	/// The race's time in milliseconds.
	/// </summary>
	private static int RaceRecord()
	{
		return (int)(KartManager.Instance.GetPlayTime() * 1000f);
	}

	/// <summary>
	/// Calls method on every active object that has it.
	/// </summary>
	private static void Notify(string method)
	{
		foreach (UnityEngine.Object o in FindObjectsOfType(typeof(GameObject)))
			((GameObject)o).SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}
}
