/*
 * Builds the shop catalogue from the shop asset definition rows and answers lookups on it.
 * InitializeStore parses each row into a RushProduct and stores it in pDict, keyed by ProductId.
 * It then derives two views: productDisplayDict keeps, per asset type, one on-sale product for
 * each Display slot whose store id matches iOSUtil.STORE_TYPE, and productDict groups every
 * product by asset type and then Asset name. The find methods scan pDict linearly and return the
 * first match or null. Price and currency text come from the static Products list instead, with a
 * menu text fallback.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

/// <summary>
/// One shop entry. The full constructor sets every field except storeID, PriceLocal and ForSale,
/// which keep their defaults.
/// </summary>
public class RushProduct
{
	public RushProduct(){	}
		
	public RushProduct(AssetType assetType_, int Id_, int ProductId_, string Asset_, RushItemUseType ItemType_, int Cnt_, int Period_, RushCurrencyType Currency_, string Price_, string Billingcode_, int Display_)
	{
		assetType = assetType_;
		Id = Id_;
		ProductId = ProductId_;
		Asset = Asset_;
		ItemType = ItemType_;
		Cnt = Cnt_;
		Period = Period_;
		Currency = Currency_;
		Price = Price_;
		BillingCode = Billingcode_;
		Display = Display_;
	}
		
	public StoredType storeID { get; set; }
	public AssetType assetType { get; set; }
	public int Id { get; set; }
	public int ProductId { get; set; }
	public string Asset { get; set; }
	public RushItemUseType ItemType { get; set; }
	public int Cnt { get; set; }
	public int Period { get; set; }
	public RushCurrencyType Currency { get; set; }
	public string Price { get; set; }
	public string BillingCode { get; set; }
	public int Display { get; set; }
	public string PriceLocal { get; set; }
	public bool ForSale { get; set; }
}

public class shopManager
{
	/// <summary>
	/// Product list read only for price and currency text; it may be null, and both readers check
	/// for that.
	/// </summary>
	public static List<Product> Products;
	
	public static shopManager instance_ = null;
	public static shopManager Instance
	{
		get
		{
			if ( instance_ == null )
				instance_ = new shopManager();
			return instance_;
		}
	}
	
	public Dictionary<int, RushProduct> productsToBuy;
	
	public Dictionary<AssetType, Dictionary<string, Dictionary<int, RushProduct>>> productDict = new Dictionary<AssetType, Dictionary<string, Dictionary<int, RushProduct>>>();
	public Dictionary<AssetType, Dictionary<int, RushProduct>> productDisplayDict = new Dictionary<AssetType, Dictionary<int, RushProduct>>();
	
	/// <summary>
	/// Master catalogue keyed by ProductId; Dictionary.Add throws on a repeated key, so every row
	/// needs a unique Productid.
	/// </summary>
	public Dictionary<int, RushProduct> pDict = new Dictionary<int, RushProduct>();
	public RushItemInfo itemToBuy = new RushItemInfo();
	
	/// <summary>
	/// Copies the pairs into a list, sorts them by ascending key and adds them to a new dictionary
	/// in that order. Example: keys 5, 1, 3 are re-added as 1, 3, 5.
	/// </summary>
	public Dictionary<int, RushProduct> SortMyDictionaryByKey( Dictionary<int, RushProduct> myDict )
	{
		List<KeyValuePair<int, RushProduct>> myList = new List<KeyValuePair<int, RushProduct>>( myDict );

		myList.Sort( delegate( KeyValuePair<int, RushProduct> firstPair, KeyValuePair<int, RushProduct> secondPair )
		{
			return firstPair.Key.CompareTo( secondPair.Key );
		}
		);


		Dictionary<int, RushProduct> returnValue = new Dictionary<int, RushProduct>();

		foreach ( KeyValuePair<int, RushProduct> pair in myList )
		{
			returnValue.Add( pair.Key, pair.Value );
		}

		return returnValue;
	}
	
	/// <summary>
	/// Because ProductId is also the key of pDict, this scan finds the same entry a key lookup
	/// would, but it returns null instead of throwing when the id is absent.
	/// </summary>
	public RushProduct productToProductID( int productId)
	{
		foreach ( KeyValuePair<int, RushProduct> pair in pDict)
		{
			if (pair.Value.ProductId == productId)
				return pair.Value;
		}
		
		return null;
	}
	
	/// <summary>
	/// Matches the asset Id, not ProductId. When several KART products share that Id, the first one
	/// in pDict enumeration order is returned.
	/// </summary>
	public RushProduct RushProductFindKart( int assetid )
	{
		foreach ( KeyValuePair<int, RushProduct> pair in pDict)
		{
			if (pair.Value.assetType == AssetType.KART && pair.Value.Id == assetid)
				return pair.Value;
		}
		
		return null;
	}
	
	/// <summary>
	/// Asset type, asset Id and use type must all match.
	/// </summary>
	public RushProduct FindProduct( AssetType _assettype, int _assetid, RushItemUseType _usetype)
	{
		foreach ( KeyValuePair<int, RushProduct> pair in pDict)
		{
			if (pair.Value.assetType == _assettype && pair.Value.Id == _assetid && pair.Value.ItemType == _usetype)
				return pair.Value;
		}
		
		return null;
	}
	
	/// <summary>
	/// Compares Asset as an exact, case-sensitive string.
	/// </summary>
	public RushProduct productToAsset( string asset)
	{
		foreach ( KeyValuePair<int, RushProduct> pair in pDict)
		{
			if (pair.Value.Asset == asset)
				return pair.Value;
		}
		
		return null;
	}
	
	/// <summary>
	/// Must run only once, because the Add calls for the three type keys throw if those keys
	/// already exist. int.Parse throws on any non-numeric field.
	/// </summary>
	public void InitializeStore()
	{
		productDisplayDict.Add( AssetType.CHARACTER, new Dictionary<int, RushProduct>() );
		productDisplayDict.Add( AssetType.KART, new Dictionary<int, RushProduct>() );
		productDisplayDict.Add( AssetType.ITEM, new Dictionary<int, RushProduct>() );
		
		for ( int i = 0; i < ShopAssetDefinitionManager.Instance.GetAssetCount(); ++i )
		{
			// Only the exact string Y marks a row as for sale.
			string sale = ShopAssetDefinitionManager.Instance.GetXmlData("Sale", i);
			
			RushProduct product = new RushProduct();
			product.storeID = ( StoredType ) ( int.Parse(ShopAssetDefinitionManager.Instance.GetXmlData("Storeid", i)) );
			product.ProductId = int.Parse(ShopAssetDefinitionManager.Instance.GetXmlData("Productid", i));
			product.assetType = ( AssetType )( int.Parse(ShopAssetDefinitionManager.Instance.GetXmlData("Type", i)) );
			product.Id = int.Parse(ShopAssetDefinitionManager.Instance.GetXmlData("Id", i));
			product.Asset = ShopAssetDefinitionManager.Instance.GetXmlData("Asset", i);
			product.ItemType = ( RushItemUseType ) ( int.Parse(ShopAssetDefinitionManager.Instance.GetXmlData("Itemtype", i)) );
			product.Cnt = int.Parse(ShopAssetDefinitionManager.Instance.GetXmlData("Cnt", i));
			product.Period = int.Parse(ShopAssetDefinitionManager.Instance.GetXmlData("Period", i));
			product.Price = ShopAssetDefinitionManager.Instance.GetXmlData("Price", i);
			product.Currency = ( RushCurrencyType ) ( int.Parse(ShopAssetDefinitionManager.Instance.GetXmlData("Currency", i)) );
			product.BillingCode = ShopAssetDefinitionManager.Instance.GetXmlData("Billingcode", i);
			product.Display = int.Parse(ShopAssetDefinitionManager.Instance.GetXmlData("Display", i));
			product.ForSale = (sale == "Y");
			// Every row enters pDict, whether or not it is on sale, so lookups and productDict
			// also see products that are not for sale.
			pDict.Add(product.ProductId, product);
			
			if (sale != "Y")
				continue;
				
			// The first on-sale product for a Display slot on the current store wins, and later
			// ones are skipped. Example: two KART rows with Display 4 and a matching store id keep
			// only the first. A type other than CHARACTER, KART or ITEM throws
			// KeyNotFoundException here.
			if (!productDisplayDict[product.assetType].ContainsKey(product.Display) && iOSUtil.STORE_TYPE == (int) product.storeID)
			{
				productDisplayDict[product.assetType].Add( product.Display, product );
			}
			
		}
		
		productDict.Add( AssetType.CHARACTER, new Dictionary<string, Dictionary<int, RushProduct>>());
		productDict.Add( AssetType.KART, new Dictionary<string, Dictionary<int, RushProduct>>());
		productDict.Add( AssetType.ITEM, new Dictionary<string, Dictionary<int, RushProduct>>());
		
		foreach (KeyValuePair<int, RushProduct> pair in pDict)
		{
			// Groups by type and then by Asset name, creating the inner dictionary the first time
			// a name appears. Since pDict keys are already unique ProductIds, each product lands
			// once.
			if (productDict[pair.Value.assetType].ContainsKey(pair.Value.Asset))
			{
				if (!productDict[pair.Value.assetType][pair.Value.Asset].ContainsKey(pair.Value.ProductId))
				{
					productDict[pair.Value.assetType][pair.Value.Asset].Add( pair.Value.ProductId, pair.Value );
				}
				else
				{
					Debug.Log("product key exists");
				}
			}
			else
			{
				productDict[pair.Value.assetType].Add( pair.Value.Asset, new Dictionary<int, RushProduct>());
				productDict[pair.Value.assetType][pair.Value.Asset].Add( pair.Value.ProductId, pair.Value );
			}
			
		}
	}
	
	/// <summary>
	/// Uses the PriceLocale of the first product as the currency for the whole shop. When the list
	/// is null or empty, it falls back to the MAIN_PRICE_TEXT menu text.
	/// </summary>
	public string GetCurrency()
	{
		if ( Products != null && Products.Count > 0 )
		{
			return Products[0].PriceLocale;
		}
		else
			return MenuTextManager.Inst.GetText("MAIN_PRICE_TEXT");
	}
	
	/// <summary>
	/// Matches the billing code against Product.ID. Returns an empty string when Products is null
	/// or nothing matches.
	/// </summary>
	public string GetPrice( string billingCode )
	{
		if ( Products != null )
		{
			foreach( Product product in Products )
			{
				if ( product.ID.Equals(billingCode) )
				{
					return product.PriceString;
				}
			}
		}
		
		return string.Empty;
	}
	
	public void setProductInfo( string billingCode, string currency, string price ) {}
}
