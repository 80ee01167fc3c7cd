using UnityEngine;

/// <summary>
/// The state of the game-server connection work, set by RushServer as it connects, and the way
/// to the RushServer itself.
/// </summary>
public class RushNetworkManager
{
	public enum NetProcType
	{
		NET_PROC_NOT_AVAILABLE,
		NET_PROC_CONNECTING,
		NET_PROC_AVAILABLE
	}

	private static RushNetworkManager inst_;

	public static RushNetworkManager Inst
	{
		get
		{
			if (inst_ == null)
				inst_ = new RushNetworkManager();
			return inst_;
		}
	}

	private volatile NetProcType networkProcess_ = NetProcType.NET_PROC_NOT_AVAILABLE;

	/// <summary>
	/// Set from the connect callbacks' threads as well as the game's.
	/// </summary>
	public NetProcType NetworkProcess
	{
		get { return networkProcess_; }
		set { networkProcess_ = value; }
	}

	public RushServer RushServer
	{
		get { return RushServer.Inst; }
	}
}
