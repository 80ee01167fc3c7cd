/*
 * Keeps one lazily created shared shop manager, produces ShopAssetDefinition objects, and maps a
 * billing code to a product ID for the current store.
 */
using UnityEngine;

public class ShopAssetDefinitionManager : AssetDefinitionManager
{
    // テンプレート化
    public static ShopAssetDefinitionManager instance_ = null;

    public static ShopAssetDefinitionManager Instance {
        get {
            if (instance_ == null)
            {
                instance_ = new ShopAssetDefinitionManager();
            }
            return instance_; 
        }
    }

    public override AssetDefinition CreateAssetDefinition()
    {
        return new ShopAssetDefinition();
    }

    /// <summary>
    /// Scans assets_ in order and returns the first Productid whose Billingcode matches and whose
    /// Storeid equals iOSUtil.STORE_TYPE, or -1 when none match.
    /// </summary>
    public int GetProductID(string billingCode)
	{
	    foreach (ShopAssetDefinition def in assets_)
	    {
	        if (def.GetXmlData("Billingcode").Equals(billingCode))
	        {
	            // int.Parse throws if Storeid is not numeric.
	            if (int.Parse(def.GetXmlData("Storeid")) == iOSUtil.STORE_TYPE)
	            {
	                return int.Parse(def.GetXmlData("Productid"));
	            }
	        }
	    }
	    return -1; 
	}
}
