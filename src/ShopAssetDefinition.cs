/*
 * Shop definition that stores its Id, Asset name and XML element and requests one bundle named
 * after its Asset value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopAssetDefinition : AssetDefinition
{
    protected int id_;
    protected string assetName_;

    protected XMLElement elem_;

    public ShopAssetDefinition() : base(AssetType.SHOP)
    {

    }

    public override bool Initialize(XMLElement elem)
    {
        if (!base.Initialize(elem))
        {
            return false;
        }

        // Reads the same Id and Asset nodes as the base, so GetAssetId and GetMainAsset agree with
        // Id and Name unless Id is reassigned.
        id_         = int.Parse(elem.getNodeValue("Id"));
        assetName_  = elem.getNodeValue("Asset");
        elem_       = elem;

        return true;
    }

    public override string GetMainAsset()
    {
        return assetName_;
    }

    public override int GetAssetId()
    {
        return id_;
    }

    public override string GetXmlData(string nodeValue)
    {
        return elem_.getNodeValue(nodeValue);
    }

    public override void GetAssets(ref List<string> assetbundleList)
    {
        assetbundleList.Add(name_);
    }

    public override string ToString()
    {
        return string.Format("");
    }
};
