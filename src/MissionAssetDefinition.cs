/*
 * Mission definition that, besides the usual Id and Asset parsing, copies the raw Id and Asset
 * strings into the shared RushProtectData instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionAssetDefinition : AssetDefinition
{
    protected int id_;
    protected string assetName_;

    protected XMLElement elem_;

    public MissionAssetDefinition() : base(AssetType.MISSION)
    {

    }

    public override bool Initialize(XMLElement elem)
    {
        if (!base.Initialize(elem))
        {
            return false;
        }

        string encId = elem.getNodeValue("Id");
        string encAsset = elem.getNodeValue("Asset");
        // These are stored before int.Parse runs, so the raw strings are kept even if Id is not
        // numeric, and each Initialize overwrites the previous mission's values.
        RushProtectData.Instance.encMissionID = encId;
        RushProtectData.Instance.encMissionAsset = encAsset;
        id_ = int.Parse(encId);
        assetName_ = encAsset;
        
        // elem_ is set last, so GetXmlData needs Initialize to have completed.
        elem_ = elem;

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
