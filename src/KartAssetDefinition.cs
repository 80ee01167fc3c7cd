using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One kart body of KartDefinition.xml: Id, Asset (its bundle), Grade (1 weakest, used to pick AI
/// karts) and Shadow (the shadow id sent with the kart).
/// </summary>
public class KartAssetDefinition : AssetDefinition
{
    protected int id_;
    protected string assetName_;
    protected int grade_;

    protected XMLElement elem_;

    public KartAssetDefinition() : base(AssetType.KART)
    {
    }

    public override bool Initialize(XMLElement elem)
    {
        if (!base.Initialize(elem))
        {
            return false;
        }

        elem_ = elem;
        id_ = int.Parse(elem.getNodeValue("Id"));
        assetName_ = elem.getNodeValue("Asset");
        grade_ = int.Parse(elem.getNodeValue("Grade"));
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
        assetbundleList.Add(assetName_);
    }

    public int Grade
    {
        get { return grade_; }
    }

    public override string ToString()
    {
        return string.Format("{0}", name_);
    }
};
