using System.IO;
using System.Text;

/// <summary>
/// Where the login, game and relay servers are (indexed by RushServerType) and the session the
/// login server granted: its key and ticket, which the game server takes in GReLoginPacket, and
/// whether each server has accepted this client.
/// </summary>
public class RushServerInfo
{
	public static RushServerInfo serverInfo = new RushServerInfo();

	public string[] m_ip = new string[(int)RushServerType.TYPE_MAX];
	public int[] m_port = new int[(int)RushServerType.TYPE_MAX];
	public long m_ticket;

	private int m_lServerKey;
	private bool[] m_session = new bool[(int)RushServerType.TYPE_MAX];

	public int GetLServerKey()
	{
		return m_lServerKey;
	}

	/// <summary>
	/// Reads the login server's SERVER_INFO body: key (Int32), ticket (Int64), then the game and
	/// relay servers, each an address (Int16 byte count, UTF-8) and a port (Int32).
	/// </summary>
	public void ReadFrom(BinaryReader reader)
	{
		m_lServerKey = reader.ReadInt32();
		m_ticket = reader.ReadInt64();
		for (int i = (int)RushServerType.TYPE_GAME; i <= (int)RushServerType.TYPE_RELAY; i++)
		{
			m_ip[i] = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt16()));
			m_port[i] = reader.ReadInt32();
		}
	}

	public bool IsGetSession(RushServerType type)
	{
		return m_session[(int)type];
	}

	public void SetSession(RushServerType type)
	{
		m_session[(int)type] = true;
	}

	/// <summary>
	/// Drops the granted session: the key, the ticket and every server's acceptance.
	/// </summary>
	public void ResetSession()
	{
		m_lServerKey = 0;
		m_ticket = 0;
		for (int i = 0; i < m_session.Length; i++)
			m_session[i] = false;
	}

	public void ResetLogin()
	{
		m_session[(int)RushServerType.TYPE_LOGIN] = false;
	}

	public void ResetGame()
	{
		m_session[(int)RushServerType.TYPE_GAME] = false;
	}

	public void ResetRelay()
	{
		m_session[(int)RushServerType.TYPE_RELAY] = false;
	}
}
