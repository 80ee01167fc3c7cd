/*
 * Base class for asset definitions built from an XML element: Initialize reads the shared Asset
 * name and Id, and subclasses override the virtual lookups, which here return string.Empty, -1 or
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class AssetDefinition
{
    public AssetType assetType_;
    protected string name_;
    protected int index_;
    protected int assetId_;

    private bool lock_ = true;
	
	public AssetDefinition(AssetType type)
	{
		assetType_= type;
	}
	
	public virtual bool Initialize(XMLElement elem)
	{
        // Initialize fails on a null element or an empty Asset node, and the Asset value becomes
        // Name.
        if (elem == null)
        {
            return false;
        }
		if((name_= elem.getNodeValue("Asset")) == string.Empty)
		{	
			Debug.LogError("No 'Asset' NODE");
			return false;
		}
        // int.Parse throws on a non-numeric Id instead of returning false.
        assetId_ = int.Parse(elem.getNodeValue("Id"));

		return true;
	}
	
	public virtual string GetXmlData( string nodeValue)
	{
		return string.Empty;
	}
	
	public virtual string GetMainAsset()
	{
		return string.Empty;
	}
	
	public virtual int GetAssetId()
	{
		return -1;
	}

	public virtual void GetAssets(ref List<string> assetbundleList)
	{
	}

    public string Name
    {
        get { return name_; }
    }
    public int Id
    {
        get
        {
            return assetId_;
        }
        set
        {
            assetId_ = value;
        }
    }

    public int Index
    {
        get
        {
            return index_;
        }
        set
        {
            index_ = value;
        }
    }
}
