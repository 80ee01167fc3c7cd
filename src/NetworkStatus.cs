/// <summary>
/// Network reachability: none, via WiFi or via WWAN.
/// </summary>
public enum NetworkStatus
{
	NOT_REACHABLE = 0,
	REACHABLE_VIA_WIFI = 1,
	REACHABLE_VIA_WWAN = 2
};
