using System.Collections.Generic;

/// <summary>
/// The advertisements of this store, by kind ("Main", "Option", "Bottom"), in the order the
/// server listed them.
/// </summary>
public class CAdMgr
{
	static CAdMgr inst_;

	public static CAdMgr Inst
	{
		get
		{
			if (inst_ == null)
				inst_ = new CAdMgr();
			return inst_;
		}
	}

	readonly Dictionary<string, List<CAdInfo>> ads_ = new Dictionary<string, List<CAdInfo>>();

	public void AddInfo(CAdInfo info)
	{
		List<CAdInfo> list;
		if (!ads_.TryGetValue(info.sType, out list))
		{
			list = new List<CAdInfo>();
			ads_.Add(info.sType, list);
		}
		list.Add(info);
	}

	public bool isExistAd(string type)
	{
		return CountAd(type) > 0;
	}

	public int CountAd(string type)
	{
		List<CAdInfo> list;
		return ads_.TryGetValue(type, out list) ? list.Count : 0;
	}

	/// <summary>The ads of a kind; an empty list when there are none.</summary>
	public List<CAdInfo> GetAd(string type)
	{
		List<CAdInfo> list;
		return ads_.TryGetValue(type, out list) ? list : new List<CAdInfo>();
	}
}
