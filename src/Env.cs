using UnityEngine;

/// <summary>
/// What the game asks about the machine it runs on: a desktop (editor or PC build) or a phone,
/// and whether a network is reachable.
/// </summary>
public static class Env
{
	/// <summary>True on the editor and desktop players, false on a phone.</summary>
	public static bool IsDesktop
	{
		get
		{
			return Application.platform != RuntimePlatform.Android
				&& Application.platform != RuntimePlatform.IPhonePlayer;
		}
	}

	/// <summary>True while the device reaches a network (carrier data or local area).</summary>
	public static bool IsConnectedToInternet
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}
}
