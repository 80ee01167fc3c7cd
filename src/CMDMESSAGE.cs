/// <summary>
/// Command ids of the game server: the second parameter of a RUSHCLIENT_MESSAGE sent to the
/// network controller, and the command id in the header of the packet it sends and of the
/// reply. The first parameter of the message is the command's argument (named per command).
/// </summary>
public static class CMDMESSAGE
{
	/// <summary>LoginPacket to the login server; argument: 1 for a Cyletix ID login, 0 for a guest.</summary>
	public const int LOG_IN = 1;
	/// <summary>GReLoginPacket to the game server with the login server's key and ticket.</summary>
	public const int RELOGIN_REQUEST = 2;
	/// <summary>Login server to client after a login: key, ticket, game and relay addresses.</summary>
	public const int SERVER_INFO = 3;
	/// <summary>RushHeartBeatPacket, sent by the controller itself while the game session lasts.</summary>
	public const int HEART_BEAT = 4;
	/// <summary>GarageItemPacket: the items the player owns.</summary>
	public const int GARAGE_ITEM = 5;
	/// <summary>PurchaseItemPacket: the last store receipt to the server.</summary>
	public const int PURCHASE_ITEM = 6;
	/// <summary>LucciItemBuyPacket; argument: the product id.</summary>
	public const int LUCCI_ITEM_BUY = 7;
	/// <summary>GetRecordPacket: the player's records on the server.</summary>
	public const int GET_RECORD = 9;
	/// <summary>RecordUpdatePacket of the current race; argument: the record in milliseconds.</summary>
	public const int RECORD_UPDATE = 10;
	/// <summary>TrackRankingPacket; argument: the ranking key of userData, track * 10 + mode.</summary>
	public const int TRACK_RANKING = 11;
	/// <summary>AIGameEndPacket of the current room race; argument: the player's rank.</summary>
	public const int AI_GAME_END = 13;
	/// <summary>RoomListPacket; argument: 0 for every room, 1 for rooms with friends.</summary>
	public const int ROOM_LIST = 14;
	/// <summary>RoomCreatePacket with the wait room's track and mode.</summary>
	public const int ROOM_CREATE = 15;
	/// <summary>GCheckInPacket: joins the wait room's room number.</summary>
	public const int ROOM_CHECK_IN = 16;
	/// <summary>Leaves the room: tells the game server and closes the relay connection.</summary>
	public const int ROOM_LEAVE = 17;
	/// <summary>MissionDataSave2Packet of the current race; argument: the mission cleared in it.</summary>
	public const int MISSION_DATA_SAVE = 18;
	public const int FRIEND_ADD = 20;
	public const int FRIEND_DELETE = 21;
	public const int FRIEND_LIST = 22;
	/// <summary>Closes every server connection (the next request connects again).</summary>
	public const int DISCONNECT = 48;
	/// <summary>GSingleStartPacket: the race of KartManager's parameters has started.</summary>
	public const int GAME_START = 53;
	/// <summary>GSingleEndPacket: the race has ended.</summary>
	public const int GAME_END = 54;
}
