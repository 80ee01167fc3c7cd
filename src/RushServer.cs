/*
 * Keeps three TCP connections (login, game, relay) in static sockets that the static connect
 * callbacks also write, and drives a shared static state value through connect, wait and close
 * steps. Connect starts an asynchronous connect, and the matching callback reports the result to
 * the network manager and menu scene. The Receive methods poll one socket, read what has arrived
 * and pass the bytes to ProcessPacket, which splits them into length-prefixed frames and hands
 * each whole frame to the instance's PacketHandler. Inst must have been created and PacketHandler
 * assigned before any bytes reach ProcessPacket, since it calls through inst_.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;

public class RushServer
{
	protected string name_;
	protected string id_;
	protected RushPacketHandler rushPacketHandler_;
	/// <summary>
	/// Static so the static connect callbacks can update it; Connected reports true only for
	/// CONNECTED, which only ConnectCallback sets.
	/// </summary>
	private static RushServerState state_;
	private static Socket loginServerSock_;
	private static Socket relayServerSock_;
	private static Socket gameServerSock_;

	public RushSessionMode Mode { get { return mode_; } set { mode_ = value; } }
	public RushPlayerPacket packet_ = null;
	protected RushSessionMode mode_ = RushSessionMode.CLIENT;

	public static RushServer inst_ = null;

	/// <summary>
	/// Used as the Poll timeout in microseconds: SendPacket sets 1 for broadcast sends and 0
	/// otherwise, and 0 makes Poll return at once.
	/// </summary>
	public int ReceiveDataMode = 1;
	
	//--------------------------------------------
	// Receive Variable
	//--------------------------------------------
	private static int BUFFER_SIZE = 2048;
	/// <summary>
	/// Per-instance receive buffer; each Receive method clears it before reading, so a read is
	/// limited to 2048 bytes.
	/// </summary>
	byte[] buffer = new byte[BUFFER_SIZE];
	
	/// <summary>
	/// Count of leftover bytes of an incomplete frame, kept in bufferForPacket between
	/// ProcessPacket calls; it is one carry-over for every caller, whichever socket the bytes came
	/// from.
	/// </summary>
	public static int bufferSize = 0;
	public static byte[] bufferForPacket = new byte[BUFFER_SIZE];
	
	private static void _ClearGameKartPacket()
	{
		
	}
	
	/// <summary>
	/// Lazily creates the single instance; only on that first access does it set the state from the
	/// internet check and copy the login host and port into the server info table.
	/// </summary>
	public static RushServer Inst
	{
		get
		{
			if (null == inst_)
			{
				state_ = (Env.IsConnectedToInternet)? RushServerState.AVAILABLE : RushServerState.NOT_AVAILABLE;
				RushServerInfo.serverInfo.m_ip[(int)RushServerType.TYPE_LOGIN] = iOSUtil.RushServerName;
				RushServerInfo.serverInfo.m_port[(int)RushServerType.TYPE_LOGIN] = iOSUtil.RushServerPort;
				inst_ = new RushServer();
			}

			return inst_;
		}
	}

	public string Name
	{
		get { return name_; }
		set { name_ = value; }
	}

	public string Id
	{
		get { return id_; }
		set { id_ = value; }
	}

	public RushServerState State
	{
		get { return state_; }
		set { state_ = value; }
	}

	public RushPacketHandler PacketHandler
	{
		get { return rushPacketHandler_; }
		set { rushPacketHandler_ = value; }
	}

	/// <summary>
	/// Each frame starts with a 4-byte Int32 length in machine byte order that counts the header
	/// itself. Example: nothing carried over, 10 bytes arrive holding a 6-byte frame and the first
	/// 4 bytes of a frame declaring 8. The loop delivers the 6, leaving 4 bytes that read as 8;
	/// since 8 is not less than 4 the loop ends, and 4 != 8, so those 4 bytes are kept. The next
	/// call brings 4 more bytes: total 8 equals pakSize, so the frame is delivered and the
	/// carry-over cleared.
	/// </summary>
	public static void ProcessPacket(byte[] packet, string senderID, int len)
	{
		// Sized to hold carried bytes plus the new chunk, never below 2048.
		byte[] tempBuffer = new byte[Math.Max(BUFFER_SIZE, bufferSize + len)];
		int bufferCurrentPos = 0;
		if (bufferSize > 0)
		{
			System.Array.Copy(bufferForPacket, tempBuffer, bufferSize);
		}

		System.Array.Copy(packet, 0, tempBuffer, bufferSize, len);

		int totalSize = bufferSize + len;

		// Fewer than 4 bytes cannot hold a length header yet, so keep them and wait for more.
		if (totalSize < 4)
		{
			bufferSize = totalSize;
			System.Array.Copy(tempBuffer, bufferCurrentPos, bufferForPacket, 0, bufferSize);
			return;
		}

		int pakSize = BitConverter.ToInt32(tempBuffer, bufferCurrentPos);
		// A length below the header size cannot be a frame; all buffered bytes are dropped.
		if (pakSize < 4)
		{
			bufferSize = 0;
			return;
		}
		// Strictly less: a frame that exactly fills the remaining bytes is handled after the loop
		// instead.
		while (pakSize < totalSize)
		{
			byte[] pak = new byte[pakSize];
			System.Array.Copy(tempBuffer, bufferCurrentPos, pak, 0, pakSize);
			inst_.PacketHandler.ProcessPacket(pak, senderID);

			bufferCurrentPos += pakSize;
			totalSize -= pakSize;

			if (totalSize <= 0)
			{
				bufferSize = 0;
				return;
			}

			// A partial header remains; it is kept by the code after the loop, since totalSize
			// cannot then equal the last pakSize of at least 4.
			if (totalSize < 4)
			{
				break;
			}
			pakSize = BitConverter.ToInt32(tempBuffer, bufferCurrentPos);
			if (pakSize < 4)
			{
				bufferSize = 0;
				return;
			}
		}

		if (totalSize > 0)
		{
			if (totalSize == pakSize)
			{
				byte[] pak = new byte[totalSize];
				System.Array.Copy(tempBuffer, bufferCurrentPos, pak, 0, pakSize);
				
				inst_.PacketHandler.ProcessPacket(pak, senderID);
				
				bufferSize = 0;
				return;
			}

			// A partial frame longer than the 2048-byte carry buffer is discarded rather than
			// stored.
			if (totalSize > bufferForPacket.Length)
			{
				bufferSize = 0;
				return;
			}

			bufferSize = totalSize;
			System.Array.Copy(tempBuffer, bufferCurrentPos, bufferForPacket, 0, bufferSize);
		}
	}

	/// <summary>
	/// Picks the socket by type and sets its matching WAIT state even when that socket is null; a
	/// null packet changes nothing, including ReceiveDataMode.
	/// </summary>
	public virtual void SendPacket(RushServerType _type, byte[] packet, RushSendDataMode mode)
	{
		if (packet == null)
			return;
		
		ReceiveDataMode = (mode == RushSendDataMode.BROADCAST)? 1 : 0;

		Socket serverSock = null;
		switch (_type)
		{
		case RushServerType.TYPE_LOGIN:
			serverSock = loginServerSock_;
			state_ = RushServerState.LOGIN_WAIT;
			break;
		case RushServerType.TYPE_GAME:
			serverSock = gameServerSock_;
			state_ = RushServerState.GAME_WAIT;
			break;
		case RushServerType.TYPE_RELAY:
			serverSock = relayServerSock_;
			state_ = RushServerState.RELAY_WAIT;
			break;
		}

		if (serverSock != null)
		{
			serverSock.Send(packet, packet.Length, SocketFlags.None);
		}
	}

	/// <summary>
	/// Reads only when the login socket is connected and Poll reports it readable; a zero-length
	/// read is skipped. A socket error closes the login socket and nulls it.
	/// </summary>
	public virtual void ReceiveLoginPacket()
	{
		System.Array.Clear(buffer, 0, BUFFER_SIZE);
		try
		{
			if ((null != loginServerSock_) && (loginServerSock_.Connected))
			{
				if (loginServerSock_.Poll(ReceiveDataMode, SelectMode.SelectRead))
				{
					int len = loginServerSock_.Receive(buffer);
	
					if (len > 0)
					{
						ProcessPacket(buffer, Id, len);
					}
				}
			}
		}
		catch (SocketException ex)
		{
			Debug.LogError("[RushServer.cs - ReceiveLoginPacket] Code : " + ex.ErrorCode);
			if (null != loginServerSock_)
			{
				loginServerSock_.Close ();
				loginServerSock_ = null;
			}
		}
	}

	/// <summary>
	/// Same steps as the login receive, applied to the game socket.
	/// </summary>
	public virtual void ReceiveGamePacket()
	{
		System.Array.Clear(buffer, 0, BUFFER_SIZE);
		try
		{
			if ((null != gameServerSock_) && (gameServerSock_.Connected))
			{
				if (gameServerSock_.Poll(ReceiveDataMode, SelectMode.SelectRead))
				{
					int len = gameServerSock_.Receive(buffer);
					
					if (len > 0)
					{
						ProcessPacket(buffer, Id, len);
					}
				}
			}
		}
		catch (SocketException ex)
		{
			Debug.LogError("[RushServer.cs - ReceiveGamePacket] Code : " + ex.ErrorCode);
			if (null != gameServerSock_)
			{
				gameServerSock_.Close ();
				gameServerSock_ = null;
			}
		}		
	}
	
	/// <summary>
	/// Same steps for the relay socket, except an error goes through RelayClose, which can also
	/// send the menu back to the main menu.
	/// </summary>
	public virtual void ReceiveRelayPacket()
	{
		System.Array.Clear(buffer, 0, BUFFER_SIZE);
		try
		{
			if ((null != relayServerSock_) && (relayServerSock_.Connected))
			{
				if (relayServerSock_.Poll(ReceiveDataMode, SelectMode.SelectRead))
				{
					int len = relayServerSock_.Receive(buffer);
					
					if (len > 0)
					{
						ProcessPacket(buffer, Id, len);
					}
				}
			}
		}
		catch (SocketException ex)
		{
			Debug.LogError("[RushServer.cs - ReceiveRelayPacket] Code : " + ex.ErrorCode);
			RelayClose();
		}		
	}	

	public virtual void ReceivePacket()
	{
		return;
	}

	public virtual bool Connected
	{
		get
		{
			if (state_ == RushServerState.CONNECTED)
				return true;
			else
				return false;
		}
	}

	/// <summary>
	/// Stores the new socket in the field for its type before connecting, so the Close methods can
	/// reach it if setup throws. Login resolves its host by DNS and takes the first address; game
	/// and relay parse a literal IP. The connect completes in the matching callback.
	/// </summary>
	public virtual void Connect(RushServerType _type)
	{
		Socket newsock = new Socket(AddressFamily.InterNetwork,
		                            SocketType.Stream, ProtocolType.Tcp);
		RushNetworkManager.Inst.NetworkProcess = RushNetworkManager.NetProcType.NET_PROC_CONNECTING;
	
		try
		{
			IPEndPoint iep = null;
			switch (_type)
			{
			case RushServerType.TYPE_LOGIN:
				Debug.Log("_____ # Login Connect : " + RushServerInfo.serverInfo.m_ip[(int)RushServerType.TYPE_LOGIN]);
				state_ = RushServerState.LOGIN_CONNECTING;
				loginServerSock_ = newsock;
				IPAddress[] addresses = Dns.GetHostAddresses(RushServerInfo.serverInfo.m_ip[(int)RushServerType.TYPE_LOGIN]);
				iep = new IPEndPoint(addresses[0], RushServerInfo.serverInfo.m_port[(int)RushServerType.TYPE_LOGIN]);
				newsock.BeginConnect(iep, new AsyncCallback(LoginConnectCallback), newsock);
				break;
			case RushServerType.TYPE_GAME:
				Debug.Log("_____ # Game Connect : " + RushServerInfo.serverInfo.m_ip[(int)RushServerType.TYPE_GAME]);
				state_ = RushServerState.GAME_CONNECTING;
				gameServerSock_ = newsock;
				IPAddress HostIP = IPAddress.Parse(RushServerInfo.serverInfo.m_ip[(int)RushServerType.TYPE_GAME]);
				iep = new IPEndPoint(HostIP, RushServerInfo.serverInfo.m_port[(int)RushServerType.TYPE_GAME]);
				newsock.BeginConnect(iep, new AsyncCallback(GameConnectCallback), newsock);
				break;
			case RushServerType.TYPE_RELAY:
				Debug.Log("_____ # Relay Connect : " + RushServerInfo.serverInfo.m_ip[(int)RushServerType.TYPE_RELAY]);
				state_ = RushServerState.RELAY_CONNECTING;
				relayServerSock_ = newsock;
				IPAddress RelayIP = IPAddress.Parse(RushServerInfo.serverInfo.m_ip[(int)RushServerType.TYPE_RELAY]);
				iep = new IPEndPoint(RelayIP, RushServerInfo.serverInfo.m_port[(int)RushServerType.TYPE_RELAY]);
				newsock.BeginConnect(iep, new AsyncCallback(RelayConnectCallback), newsock);
				break;
			}
		}
		catch (Exception e)
		{
			Debug.LogError("[RushServer.cs - Connect] Code : " + e.Source);
			switch (_type)
			{
			case RushServerType.TYPE_LOGIN:
				LoginClose();
				break;
			case RushServerType.TYPE_GAME:
				GameClose();
				break;
			case RushServerType.TYPE_RELAY:
				RelayClose();
				break;
			}
			state_ = RushServerState.NOT_AVAILABLE;
			RushNetworkManager.Inst.NetworkProcess = RushNetworkManager.NetProcType.NET_PROC_NOT_AVAILABLE;
		}
	}

	/// <summary>
	/// Closes every connection, then returns to the main menu unless no menu is selected.
	/// </summary>
	public virtual void AllClose()
	{
		LoginClose();
		GameClose();
		RelayClose();
		if (KartOptions.Instance.SelectedMenu != MENUScript.MENU_TYPE.Scene_None)
		{
			MENUScript.GoBackToMainMenu();
		}
	}

	/// <summary>
	/// Runs when the login BeginConnect completes. EndConnect throws if the connect failed; the
	/// catch then closes the socket and marks both the state and the network process not available,
	/// but leaves loginServerSock_ set.
	/// </summary>
	private static void LoginConnectCallback(IAsyncResult ar)
	{
		try
		{
			RushServerInfo.serverInfo.ResetLogin();
			loginServerSock_ = (Socket)ar.AsyncState;
			loginServerSock_.EndConnect(ar);

			if (loginServerSock_.Connected)
			{
				state_ = RushServerState.LOGIN_CONNECTED;
				RushNetworkManager.Inst.NetworkProcess = RushNetworkManager.NetProcType.NET_PROC_AVAILABLE;
				MenuScene.currentStatus = MenuScene.MENUSCENE_STATUS.MENU_NORMAL_UPDATE;
			}
		}
		catch (Exception e)
		{
			Debug.LogError("[RushServer.cs - LoginConnectCallback] Code : " + e.Source);
			state_ = RushServerState.NOT_AVAILABLE;
			((Socket)ar.AsyncState).Close();
			RushNetworkManager.Inst.NetworkProcess = RushNetworkManager.NetProcType.NET_PROC_NOT_AVAILABLE;
		}
	}

	/// <summary>
	/// Same as the login callback, for the game socket and game server info.
	/// </summary>
	private static void GameConnectCallback(IAsyncResult ar)
	{
		try
		{
			RushServerInfo.serverInfo.ResetGame();
			gameServerSock_ = (Socket)ar.AsyncState;
			gameServerSock_.EndConnect(ar);

			if (gameServerSock_.Connected)
			{
				state_ = RushServerState.GAME_CONNECTED;
				RushNetworkManager.Inst.NetworkProcess = RushNetworkManager.NetProcType.NET_PROC_AVAILABLE;
				MenuScene.currentStatus = MenuScene.MENUSCENE_STATUS.MENU_NORMAL_UPDATE;
			}
		}
		catch (Exception e)
		{
			Debug.LogError("[RushServer.cs - GameConnectCallback] Code : " + e.Source);
			state_ = RushServerState.NOT_AVAILABLE;
			((Socket)ar.AsyncState).Close();
			RushNetworkManager.Inst.NetworkProcess = RushNetworkManager.NetProcType.NET_PROC_NOT_AVAILABLE;
		}
	}

	/// <summary>
	/// Same as the login callback, for the relay socket and relay server info.
	/// </summary>
	private static void RelayConnectCallback(IAsyncResult ar)
	{
		try
		{
			RushServerInfo.serverInfo.ResetRelay();
			relayServerSock_ = (Socket)ar.AsyncState;
			relayServerSock_.EndConnect(ar);

			if (relayServerSock_.Connected)
			{
				state_ = RushServerState.RELAY_CONNECTED;
				RushNetworkManager.Inst.NetworkProcess = RushNetworkManager.NetProcType.NET_PROC_AVAILABLE;
				MenuScene.currentStatus = MenuScene.MENUSCENE_STATUS.MENU_NORMAL_UPDATE;
			}
		}
		catch (Exception e)
		{
			Debug.LogError("[RushServer.cs - RelayConnectCallback] Code : " + e.Source);
			state_ = RushServerState.NOT_AVAILABLE;
			((Socket)ar.AsyncState).Close();
			RushNetworkManager.Inst.NetworkProcess = RushNetworkManager.NetProcType.NET_PROC_NOT_AVAILABLE;
		}
	}	

	/// <summary>
	/// Alternative game-socket callback that only sets CONNECTED, the state Connected checks, and
	/// does not update the network manager or menu.
	/// </summary>
	private static void ConnectCallback(IAsyncResult ar)
	{
		try
		{
			gameServerSock_ = (Socket)ar.AsyncState;
			gameServerSock_.EndConnect(ar);

			if (gameServerSock_.Connected)
			{
				state_ = RushServerState.CONNECTED;
			}
		}
		catch (Exception e)
		{
			Debug.Log("ConnectCallback e.ToString : " + e.ToString());
			state_ = RushServerState.NOT_AVAILABLE;
			((Socket)ar.AsyncState).Close();
		}
	}

	/// <summary>
	/// Forwards to the packet handler; needs inst_ created and PacketHandler set.
	/// </summary>
	public static void TerminationEvent()
	{
		inst_.PacketHandler.TerminationEvent();
	}

	/// <summary>
	/// False when the socket was never created or was closed by a Close method.
	/// </summary>
	public bool IsGameConn()
	{
		if (null != gameServerSock_)
		{
			return gameServerSock_.Connected;
		}
		return false;
	}
	
	public bool IsLoginConn()
	{
		if (null != loginServerSock_)
		{
			return loginServerSock_.Connected;
		}
		return false;
	}

	public bool IsRelayConn()
	{
		if (null != relayServerSock_)
		{
			return relayServerSock_.Connected;
		}
		return false;
	}

	/// <summary>
	/// Returns the state to AVAILABLE or NOT_AVAILABLE by the current internet check, without
	/// changing the network process.
	/// </summary>
	public virtual void LoginClose()
	{
		Debug.Log("_____ # LoginClose");
		if (loginServerSock_ != null)
		{
			loginServerSock_.Close();
			loginServerSock_ = null;
		}

		state_ = (Env.IsConnectedToInternet)? RushServerState.AVAILABLE : RushServerState.NOT_AVAILABLE;
	}

	/// <summary>
	/// Unlike the other Close methods, it also resets session info and marks the network process
	/// not available.
	/// </summary>
	public virtual void GameClose()
	{
		Debug.Log("_____ # GameClose");
		RushServerInfo.serverInfo.ResetGame();
		RushServerInfo.serverInfo.ResetSession();
		if (gameServerSock_ != null)
		{
			gameServerSock_.Close();
			gameServerSock_ = null;
		}

		state_ = (Env.IsConnectedToInternet)? RushServerState.AVAILABLE : RushServerState.NOT_AVAILABLE;
		RushNetworkManager.Inst.NetworkProcess = RushNetworkManager.NetProcType.NET_PROC_NOT_AVAILABLE;
	}

	/// <summary>
	/// With true, runs the full RelayClose including the menu check; with false, does the same
	/// cleanup without the log line or menu navigation.
	/// </summary>
	public virtual void RelayClose(bool bGotoMenu)
	{
		if (true == bGotoMenu)
		{
			RelayClose();
		}
		else
		{
			RushServerInfo.serverInfo.ResetRelay();
			if (relayServerSock_ != null)
			{
				relayServerSock_.Close();
				relayServerSock_ = null;
			}
			
			state_ = (Env.IsConnectedToInternet)? RushServerState.AVAILABLE : RushServerState.NOT_AVAILABLE;
		}
	}

	public virtual void RelayClose()
	{
		Debug.Log("_____ # RelayClose");
		RushServerInfo.serverInfo.ResetRelay();
		if (relayServerSock_ != null)
		{
			relayServerSock_.Close();
			relayServerSock_ = null;
		}

		state_ = (Env.IsConnectedToInternet)? RushServerState.AVAILABLE : RushServerState.NOT_AVAILABLE;

		// Returns to the main menu only when a menu instance exists and the current position is
		// the main or garage main scene.
		if (MENUScript.Instance != null && (MENUScript.currentMenuPos == (int)MENUScript.MENU_TYPE.Scene_Main || MENUScript.currentMenuPos == (int)MENUScript.MENU_TYPE.Scene_GarageMain))
			MENUScript.GoBackToMainMenu ();
	}
}
