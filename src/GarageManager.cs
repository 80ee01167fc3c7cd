/*
 * Keeps the player's garage: owned characters, karts and items grouped by asset type, plus a table
 * of purchased shop products saved in PlayerPrefs under "GarageInfo". Initialize creates the three
 * per-type tables and rebuilds mission rewards. LoadRushPurchasedProductList then parses the saved
 * string and replays each record through AddShopItemToGarage, which merges counts or time with any
 * existing entry and updates both myItems and RushPurchasedDict with the same RushItemInfo object.
 * Most methods index myItems by asset type directly, so Initialize must run first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class RushItemInfo
{
    public RushItemType type_;
    public RushItemUseType useType_;
    public AssetType assetType_ = AssetType.ITEM;
    public string asset_;
    public int assetId_;
    public int remains_;
	public int productId_;
	public int purchasedId_;
    public string price_;
	public DateTime purchasedTime_;
	/// <summary>
	/// Counts consumable purchases; only the consumable branch of AddShopItemToGarage sets it, so
	/// other entries keep 0.
	/// </summary>
	public int purchasedCnt;
}

public class RushProductInfo
{
	public RushItemInfo _itemInfo;

    public RushProductInfo() { }

    public RushProductInfo(RushItemInfo itemInfo)
    {
        _itemInfo = itemInfo;
    }

    public void SetRushItemInfo(RushItemInfo itemInfo)
    {
        _itemInfo = itemInfo;
    }

    public void SaveRegistry(string key)
	{
	}

	public void ReadRegistry(string key)
	{
	}

    /// <summary>
    /// Returns null when no item info is set. Otherwise it returns six fields in the order
    /// LoadRushPurchasedProductList reads them; purchased 7, product 12, type 1, asset 3, use 1,
    /// remains 5 gives "7/12/1/3/1/5;".
    /// </summary>
    public override string ToString()
    {
        string value = null;
        if (_itemInfo != null)
        {
            value = string.Format(
                "{0}/{1}/{2}/{3}/{4}/{5};",
                _itemInfo.purchasedId_,
                _itemInfo.productId_,
                (int)_itemInfo.assetType_,
                _itemInfo.assetId_,
                (int)_itemInfo.useType_,
                _itemInfo.remains_);
        }

        return value;
    }
}
public class ReceiptData 
{
	public int _pid;
	public string _tid;
	public DateTime _time;
	public AssetType _type;
	public string _asset;
	
	public ReceiptData(int pid, string tid, DateTime time, int type, string asset)
	{
		_pid = pid;
		_tid = tid;
		_time = time;
		_type = (AssetType)type;
		_asset = asset;
	}
	
	public override string ToString()
	{
		// Despite its name this is the time stamp, laid out as the year followed by two-digit
		// month, day, hour, minute and second, with no separators.
		string tid = string.Format("{0}{1:00}{2:00}{3:00}{4:00}{5:00}",_time.Year, _time.Month,_time.Day, _time.Hour,_time.Minute,_time.Second);
		
		// Fields are separated by '/' and the record ends with ';', as ReceiptManager.LoadRegistry reads them.
		string value = string.Format("{0}/{1}/{2}/{3}/{4};", _pid, _tid, tid, (int)_type , _asset);

		return value;
	}
}

public class GarageManager {

    /// <summary>
    /// The outer key is the asset type and the inner key the asset id. Initialize creates the three
    /// inner tables.
    /// </summary>
    public Dictionary<AssetType, Dictionary<int, RushItemInfo>> myItems = new Dictionary<AssetType, Dictionary<int, RushItemInfo>>();

    public static GarageManager instance_;
    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    public static GarageManager Instance 
    { 
        get 
        {
            if (instance_ == null)
            {
                instance_ = new GarageManager();
            }
            return instance_;
        } 
    }
    
    public void Initialize()
    {
        // Clearing first lets Initialize run again without Add throwing on a type already present.
        myItems.Clear();
        myItems.Add(AssetType.CHARACTER, new Dictionary<int, RushItemInfo>());
        myItems.Add(AssetType.KART, new Dictionary<int, RushItemInfo>());
        myItems.Add(AssetType.ITEM, new Dictionary<int, RushItemInfo>());

        RefreshMyItemList();
    }

    /// <summary>
    /// Every shop item is dropped from myItems as well. Shop items come back only through
    /// AddShopItemToGarage, directly or via LoadRushPurchasedProductList.
    /// </summary>
    public void RefreshMyItemList()
    {
        myItems[AssetType.CHARACTER].Clear();
        myItems[AssetType.KART].Clear();
        myItems[AssetType.ITEM].Clear();

        // These two names are granted on every refresh, before any mission reward.
        AddMissionItemToGarage("dao");
        AddMissionItemToGarage("practice0");

        // Mission ids run from 0 to TotalClearedMission - 1; with 3 cleared missions, rewards for
        // 0, 1 and 2 are added.
        for (int i = 0; i < KartOptions.Instance.TotalClearedMission; i++)
        {
            AddMissionReward1ToGarage(i);
        }
    }

    private string RushPurchasedListLocalPath
    {
        // Reading this property creates the "ranking" directory under recordPath if it does not
        // exist.
        get
        {
            // Device path
            string path = TelvimexUtil.recordPath;
            path = Path.Combine(path, "ranking");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            
            // filename
            return Path.Combine(path, "plist.db");
        }
    }	
    
    public void ClearRushPurchasedProductList()
    {
        // Leaves myItems holding mission items only, then empties the purchase table and removes
        // its saved string.
        Initialize();
        RushPurchasedDict.Clear();
        PlayerPrefs.DeleteKey("GarageInfo");
    }

	public bool SaveRushPurchasedProductList()
	{
		try
		{
            string value = null;

			// Records are concatenated in dictionary order, each ending with ';'. An entry whose
			// ToString returns null adds nothing.
			foreach (int key in RushPurchasedDict.Keys)
			{
				value += RushPurchasedDict[key].ToString();
			}
			
            PlayerPrefs.SetString("GarageInfo", value);
		}
		catch (Exception e)
		{
			Debug.Log("Garage Exception : " + e.ToString());
		}
		
		// Returns true whether or not the write threw; a failure is only logged.
		return true;
	}

	public bool LoadRushPurchasedProductList()
	{
		try
		{
			// A missing key yields an empty string, so the Length check skips parsing.
			string value = PlayerPrefs.GetString("GarageInfo");
			
			if (value.Length > 0)
			{
				// The trailing ';' leaves an empty last piece, which the Length check below skips.
				string[] items = value.Split(';');
				
				// One scratch object is reused for every record. AddShopItemToGarage builds its
				// own RushItemInfo, so nothing keeps this one.
				RushItemInfo itemInfo = new RushItemInfo();

				foreach (string item in items)
				{
					if (item.Length > 0)
					{
						string[] fields = item.Split('/');

                        // Records with fewer than six fields are skipped, and any extra fields are
                        // ignored.
                        if (fields.Length < 6)
                        {
                            continue;
                        }
						
						// A non-numeric field throws FormatException, which ends the whole load at
						// the outer catch. Records replayed before it stay in place.
						int assetId = Convert.ToInt32(fields[3]);
						
						RushProductInfo productInfo;
						
						if (!RushPurchasedDict.ContainsKey(assetId))
						{
							productInfo = new RushProductInfo();
						}
						else
						{
							productInfo = RushPurchasedDict[assetId];
						}
						
						itemInfo.purchasedId_ = Convert.ToInt32(fields[0]);
						itemInfo.productId_ = Convert.ToInt32(fields[1]);
						itemInfo.assetType_ = (AssetType)Convert.ToInt32(fields[2]);
						itemInfo.assetId_ = assetId;
						itemInfo.useType_ = (RushItemUseType)Convert.ToInt32(fields[4]);
						itemInfo.remains_ = Convert.ToInt32(fields[5]);

                        // The saved remains_ is passed as nCount. For a consumable with no
                        // existing entry, saved 5 restores 5; an existing entry's remaining count
                        // is added on top.
                        AddShopItemToGarage(
                            itemInfo.purchasedId_,
                            itemInfo.productId_,
							itemInfo.assetType_,
                            itemInfo.assetId_,
                            itemInfo.useType_,
                            itemInfo.remains_);

                        // Runs after the add so the fresh entry gets the current time. It does
                        // nothing if the add failed.
                        SetLoginTime(itemInfo.assetType_, itemInfo.assetId_, DateTime.Now);
					}
				}
			}
			
			
		}
		catch (Exception e)
		{
			Debug.Log("Garage Exception : " + e.ToString());
		}

		return true;
	}
	
	/// <summary>
	/// Keyed by asset type and id (PurchasedKey), as ids repeat across types. Each entry holds the
	/// latest item info for that asset.
	/// </summary>
	public Dictionary<int, RushProductInfo> RushPurchasedDict
	{
		get
		{
			if (purchasedProductDict_ == null)
			{
				purchasedProductDict_ = new Dictionary<int, RushProductInfo>();
			}
			return purchasedProductDict_;
		}
		
		set
		{
			purchasedProductDict_ = value;
		}
	}

	private Dictionary<int, RushProductInfo> purchasedProductDict_;

	/// <summary>
	/// Puts the type in the bits above 16 and the id below, so type 2 and asset 5 give 131072 + 5 =
	/// 131077. Keys stay distinct only while assetId is between 0 and 65535.
	/// </summary>
	static int PurchasedKey(AssetType assetType, int assetId)
	{
		return ((int)assetType << 16) + assetId;
	}

    public void SetLoginTime(AssetType assetType, int assetId, DateTime time)
	{
		if (myItems[assetType].ContainsKey(assetId))
        {
			myItems[assetType][assetId].purchasedTime_ = time;
        }
	}

	/// <summary>
	/// The product found by productId supplies the stored type and id. The assetType and assetId
	/// arguments appear only in the not-found log, and any exception is logged with nothing added.
	/// </summary>
	public void AddShopItemToGarage(int purchaseId, int productId, AssetType assetType, int assetId, RushItemUseType useType, int nCount)
	{
        try
        {
            RushItemInfo itemInfo = new RushItemInfo();
            RushProduct product = shopManager.Instance.pDict[productId];
            if (product == null)
            {
                Debug.Log("*************************************************************************************");
                Debug.Log("Could not find the product " + purchaseId + " Asset : " + assetType + " ID : " + assetId + " Please check XML");
                Debug.Log("*************************************************************************************");
                return;
            }

            itemInfo.productId_ = product.ProductId;
            itemInfo.assetId_ = product.Id;
            itemInfo.assetType_ = product.assetType;
            itemInfo.purchasedId_ = purchaseId;
            itemInfo.asset_ = product.Asset;
            itemInfo.type_ = RushItemType.SHOP_ITEM;
            itemInfo.useType_ = product.ItemType;

            switch (product.ItemType)
            {
			case RushItemUseType.USE_PERMANENT:
				   // Permanent items always hold 1, whatever nCount is.
				   itemInfo.remains_ = 1;	
				   break;
			case RushItemUseType.USE_CONSUMABLE:
				{
					// Both values build on the existing entry: with 2 earlier purchases and 3
					// left, buying 5 gives purchasedCnt 3 and remains_ 8.
					itemInfo.purchasedCnt = 1 + HasGarageItemCnt(itemInfo.assetType_, itemInfo.assetId_); 
					itemInfo.remains_ = nCount + HasGarageItemRemain(itemInfo.assetType_, itemInfo.assetId_);
				}
				 break;
			case RushItemUseType.USE_SUBSCRIPTION:
                // The span runs from the first of this month to midnight on its last day; a 30-day
                // month gives 29 days = 2,505,600 seconds. The larger of that and the existing
                // remains_ is kept, and nCount is ignored.
                if (product.Currency == RushCurrencyType.CURRENCY_MONTH_EVENT)
                {
                    DateTime baseLine = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                    DateTime endTime = baseLine.AddMonths(1).AddDays(-1);
                    TimeSpan resultSpan = endTime - baseLine;
                    itemInfo.remains_ = HasGarageItemRemain(itemInfo.assetType_, itemInfo.assetId_);
                    if (itemInfo.remains_ < resultSpan.TotalSeconds)
                    {
                        itemInfo.remains_ = (int)resultSpan.TotalSeconds;
                    }
                }
                else
				{
                    // Other subscriptions add nCount to whatever remains.
                    itemInfo.remains_ = nCount + HasGarageItemRemain(itemInfo.assetType_, itemInfo.assetId_);
				}
				break;
			}
			
			// The new object replaces any existing entry for the asset, including a mission item.
			// Counts were merged above, but purchasedTime_ is not carried over.
			if (myItems[itemInfo.assetType_].ContainsKey(itemInfo.assetId_))
			{
				myItems[itemInfo.assetType_][itemInfo.assetId_] = itemInfo;
			}
			else
			{
				myItems[itemInfo.assetType_].Add(itemInfo.assetId_, itemInfo);
			}
			
            // The same object is stored here, so later changes through myItems, such as
            // UseGarageItem, appear in the next save.
            int key = PurchasedKey(itemInfo.assetType_, itemInfo.assetId_);
            if (RushPurchasedDict.ContainsKey(key))
			{
                RushPurchasedDict[key].SetRushItemInfo(itemInfo);
            }
			else
			{
                RushPurchasedDict.Add(key, new RushProductInfo(itemInfo));
            }
        }
        catch (Exception e)
        {
            Debug.LogError("ERROR : " + e.ToString());
        }
    }

	public void AddMissionItemToGarage(string AssetName)
	{
        int AssetId = -1;
        AssetType assetType = AssetType.CHARACTER;

        // Names are tried against character, kart and item definitions in that order, and the
        // first match wins. 255 is treated as not found.
        if (CharacterAssetDefinitionManager.Instance.GetAssetIdByAssetName(AssetName) != 255)
        {
            AssetId = CharacterAssetDefinitionManager.Instance.GetAssetIdByAssetName(AssetName);
            assetType = AssetType.CHARACTER;
        }
        else if (KartAssetDefinitionManager.Instance.GetAssetIdByAssetName(AssetName) != 255)
        {
            AssetId = KartAssetDefinitionManager.Instance.GetAssetIdByAssetName(AssetName);
            assetType = AssetType.KART;
        }
		else if (ItemAssetDefinitionManager.Instance.GetAssetIdByAssetName(AssetName) != 255)
        {
            AssetId = ItemAssetDefinitionManager.Instance.GetAssetIdByAssetName(AssetName);
            assetType = AssetType.ITEM;
        }
		
		// If no definition matched, AssetId stays -1 and nothing is added.
		if (AssetId > -1)
		{
			RushItemInfo itemInfo = new RushItemInfo();
			
			itemInfo.assetId_ = AssetId;
			itemInfo.asset_ = AssetName;
			itemInfo.assetType_ = assetType;
			itemInfo.productId_ = -1;
			itemInfo.remains_ = 1;
			itemInfo.type_ = RushItemType.MISSION_ITEM;
			itemInfo.useType_ = RushItemUseType.USE_PERMANENT;
			// A duplicate is logged and the existing entry, possibly a shop item, is kept
			// unchanged.
			if (myItems[assetType].ContainsKey(AssetId))
			{
				Debug.Log("Key Already Exists");
			}
			else
			{
				myItems[assetType].Add(AssetId , itemInfo);
			}
		}
	}

    /// <summary>
    /// Scans the type's table and returns null when no entry matches.
    /// </summary>
    public RushItemInfo GetGarageItem(AssetType assetType, int assetId)
	{
		foreach (KeyValuePair<int, RushItemInfo> v in myItems[assetType])  
		{
			if(v.Value.assetType_ == assetType && v.Value.assetId_ == assetId)
			{
                return v.Value;
            }
		}	

        return null;
	}

    public int HasGarageItemCnt(AssetType assetType, int assetId)
    {
        foreach (KeyValuePair<int, RushItemInfo> v in myItems[assetType])
        {
            if (v.Value.assetType_ == assetType && v.Value.assetId_ == assetId)
            {
                return v.Value.purchasedCnt;
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns remains_ for a permanent entry and a positive remains_ for any other. It returns 0
    /// when the entry is absent or has nothing left.
    /// </summary>
    public int HasGarageItemRemain(AssetType assetType, int assetId)
    {
        foreach (KeyValuePair<int, RushItemInfo> v in myItems[assetType])    
        {
            if (v.Value.assetType_ == assetType && v.Value.assetId_ == assetId)
            {
                if (v.Value.useType_ == RushItemUseType.USE_PERMANENT)
					return v.Value.remains_;

                else if (v.Value.remains_ > 0)
                    return v.Value.remains_;
            }
        }
	
		return 0;
	}

	/// <summary>
	/// Only a consumable with remains_ above 0 is decremented. Using the last one returns 0, the
	/// same as not found, and nothing is saved here.
	/// </summary>
	public int UseGarageItem(AssetType assetType, int assetId)
    {
        foreach (KeyValuePair<int, RushItemInfo> v in myItems[assetType])    
		{
			if(v.Value.assetType_ == assetType && v.Value.assetId_ == assetId)
			{
                if (v.Value.useType_ == RushItemUseType.USE_CONSUMABLE && v.Value.remains_ > 0)
                {
                    v.Value.remains_--;
                    return v.Value.remains_;
                }
            }
        }

        return 0;
	}

    /// <summary>
    /// Returns true for any input.
    /// </summary>
    public bool CanBuyItem(AssetType assetType, int assetId)
    {
        return true;
    }

    public void AddMissionReward1ToGarage(int missionId)
    {
        try
        {
            // Each comma-separated name is looked up untrimmed, so spaces around commas become
            // part of the name. A failure, such as missing data, is logged and stops the remaining
            // rewards.
            string rewards = MissionAssetDefinitionManager.Instance.GetXmlData("Reward1", missionId);
            foreach (string reward in rewards.Split(','))
            {
                AddMissionItemToGarage(reward);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("ERROR : " + e.ToString());
        }
    }

    /// <summary>
    /// Same as the Reward1 version, but reads "Reward2"; RefreshMyItemList does not call it.
    /// </summary>
    public void AddMissionReward2ToGarage(int missionId)
    {
        try
        {
            string rewards = MissionAssetDefinitionManager.Instance.GetXmlData("Reward2", missionId);
            foreach (string reward in rewards.Split(','))
            {
                AddMissionItemToGarage(reward);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("ERROR : " + e.ToString());
        }
    }
}
