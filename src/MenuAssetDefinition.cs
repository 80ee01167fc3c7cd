/*
 * Menu definition that keeps its XML element for GetXmlData and requests one bundle named after
 * its Asset value.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GetMainAsset and GetAssetId are not overridden, so they return string.Empty and -1 from the
/// base.
/// </summary>
public class MenuAssetDefinition : AssetDefinition
{
	protected XMLElement elem_;
	
	public MenuAssetDefinition():base( AssetType.MENU )
	{

	}
	
	public override bool Initialize(XMLElement elem)
	{
        if (!base.Initialize(elem))
        {
            return false;
        }

        elem_ = elem;
		return true;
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
		return string.Format("ToString: " );
	}
};
