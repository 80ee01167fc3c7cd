/*
 * Item definition that parses Wear and four numeric stats from its XML element and requests a
 * single bundle named after its Asset value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemAssetDefinition : AssetDefinition
{
	protected int id_;
	protected string assetName_;
    protected string wear_;
    protected float lucci_;
    protected float rp_;
    protected float def_;
    protected float effect_;

	protected XMLElement elem_;
	
	public ItemAssetDefinition():base(AssetType.ITEM)
	{

	}
	
	public override bool Initialize(XMLElement elem)
	{
        if (!base.Initialize(elem))
        {
            return false;
        }

        // elem_ is assigned only after the base check passes, so GetXmlData needs a successful
        // Initialize first.
        elem_ = elem;
		assetName_  = elem.getNodeValue( "Asset" );
		id_         = int.Parse( elem.getNodeValue( "Id" ) );
        wear_       = elem.getNodeValue("Wear");
        // float.Parse uses the current culture and throws on a non-numeric node, leaving the
        // earlier fields set and the later ones at their previous values.
        lucci_      = float.Parse(elem.getNodeValue("Lucci"));
        rp_         = float.Parse(elem.getNodeValue("Rp"));
        def_        = float.Parse(elem.getNodeValue("Def"));
        effect_     = float.Parse(elem.getNodeValue("Effect"));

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

    public float GetAssetLucci()
    {
        return lucci_;
    }

    public float GetAssetRP()
    {
        return rp_;
    }

    public float GetAssetDef()
    {
        return def_;
    }

    public float GetAssetEffect()
    {
        return effect_;
    }

	
	public override string GetXmlData(string nodeValue)
	{
		return elem_.getNodeValue(nodeValue);
	}
	
	public override void GetAssets(ref List<string> assetbundleList)
    {
        // name_ holds the base class's Asset value, the same string as assetName_.
        assetbundleList.Add(name_);
    }

    public string Wear
    {
        get { return wear_; }
    }
	
	public override string ToString()
	{
		return string.Format("ToString: " );
	}
};
