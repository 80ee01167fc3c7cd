/// <summary>
/// One advertisement of the server's KartAdList: its kind (sType: "Main", "Option" or "Bottom"),
/// the page it opens (sName), the stores it is shown in, its share of the random draw
/// [nChanceStart, nChanceEnd) and, for a bottom banner, its icon address.
/// </summary>
public class CAdInfo
{
	public string sType = string.Empty;
	public string sName = string.Empty;
	/// <summary>Store keys separated by ',', '|' or spaces; empty means every store.</summary>
	public string sStores = string.Empty;
	public int nChanceStart;
	public int nChanceEnd;
	public string sIcon = string.Empty;

	readonly string storeKey_;

	/// <summary>storeKey is this build's store (iOSUtil.GetStore()).</summary>
	public CAdInfo(string storeKey)
	{
		storeKey_ = storeKey;
	}

	/// <summary>True when the ad names no store or names this build's store.</summary>
	public bool IsShowStore()
	{
		if (string.IsNullOrEmpty(sStores))
			return true;
		if (string.IsNullOrEmpty(storeKey_))
			return false;
		foreach (string store in sStores.Split(new char[] { ',', '|', ' ', ';' }, System.StringSplitOptions.RemoveEmptyEntries))
		{
			if (store.Trim() == storeKey_)
				return true;
		}
		return false;
	}

	/// <summary>The page the ad opens.</summary>
	public string GetUrl()
	{
		return sName;
	}

	/// <summary>The address of the bottom banner's icon.</summary>
	public string GetIcon()
	{
		return sIcon;
	}
}
