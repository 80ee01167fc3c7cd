/*
 * Character definition that keeps its XML element for later lookups and expands its Asset name
 * into the asset bundle names it needs.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterAssetDefinition : AssetDefinition
{
	protected int id_;
    protected string type_;
	protected string assetName_;
    protected string characterName_;
    protected string luzzi_;
    protected string rp_;
    protected string bone_;
    protected string modeling_;
    protected string noani_;	
	protected int	orgColorId_;

	protected XMLElement elem_;
	
	public CharacterAssetDefinition():base(AssetType.CHARACTER)
	{
	}
	
	public override bool Initialize(XMLElement elem)
	{

        if (!base.Initialize(elem))
        {
            return false;
        }

		// elem_ is set only here, so GetXmlData must follow a successful Initialize.
		elem_ = elem;
        // Id and Asset are read again from the same nodes the base class used, so id_ and
        // assetName_ match Id and Name unless the Id setter later changes Id.
        id_         = int.Parse( elem.getNodeValue( "Id" ) );
        type_       = elem.getNodeValue( "Type" );
		assetName_  = elem.getNodeValue( "Asset" );
        luzzi_      = elem.getNodeValue( "Luzzi" );
        rp_         = elem.getNodeValue( "RP" );
		// This always starts at 1; no color value is read from the XML.
		orgColorId_ = 1;
		return true;
	}
	
	public override string GetXmlData(string nodeValue)
	{
		return elem_.getNodeValue(nodeValue);
	}
	
	public override string GetMainAsset()
	{
		return assetName_;
	}
	
	public override int GetAssetId()
	{
		return id_;
	}

	public override void GetAssets(ref List<string> assetbundleList)
    {
        // Appends three names without clearing the list, so Asset x adds x_ani, x_00 and x_noani.
        string strAni = string.Format("{0}_{1}", assetName_, "ani");
        assetbundleList.Add(strAni);

        string strModeling = string.Format("{0}_{1}", assetName_, "00");
        assetbundleList.Add(strModeling);

        string noAni = string.Format("{0}_{1}", assetName_, "noani");
        if (noAni != string.Empty)
            assetbundleList.Add(noAni);
    }

	public int	OrgColorId
	{
		get { return orgColorId_; }
	}
	
	public override string ToString()
	{
		return string.Format("{0}", name_ );
	}
};
