using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Base of the definition registries. A definition XML is a root element whose children are the
/// entries; each child becomes an AssetDefinition made by CreateAssetDefinition, and the entries
/// its Initialize rejects are skipped. Lookups by list index return null (or -1) out of range.
/// </summary>
public class AssetDefinitionManager
{
    protected List<AssetDefinition> assets_ = new List<AssetDefinition>();

    public virtual AssetDefinition CreateAssetDefinition() { return null; }

    /// <summary>
    /// From a bundled text file (Resources).
    /// </summary>
    public void Initialize(TextAsset asset)
    {
        if (asset == null)
        {
            Debug.LogError("[AssetDefinitionManager] no definition file for " + GetType().Name);
            return;
        }
        XMLElement root = new XMLElement();
        root.parseFromReader(new StringReader(asset.text));
        Load(root);
    }

    /// <summary>
    /// From downloaded bytes.
    /// </summary>
    public void InitializeMemory(MemoryStream ms)
    {
        XMLElement root = new XMLElement();
        root.parseFromStream(ms);
        Load(root);
    }

    /// <summary>
    /// Replaces the entries with the children of root.
    /// </summary>
    protected void Load(XMLElement root)
    {
        assets_.Clear();
        foreach (XMLElement elem in root.getChildren())
        {
            AssetDefinition def = CreateAssetDefinition();
            if (def != null && def.Initialize(elem))
            {
                def.Index = assets_.Count;
                assets_.Add(def);
            }
        }
    }

    public int GetAssetCount()
    {
        return assets_.Count;
    }

    public List<AssetDefinition> GetAssetDefinitionList()
    {
        return assets_;
    }

    public AssetDefinition GetAssetDefinition(int index)
    {
        if (index < 0 || index >= assets_.Count)
        {
            return null;
        }
        return assets_[index];
    }

    /// <summary>
    /// The value of a node of the entry at index, or null out of range.
    /// </summary>
    public string GetXmlData(string nodeValue, int index)
    {
        AssetDefinition def = GetAssetDefinition(index);
        return def == null ? null : def.GetXmlData(nodeValue);
    }

    public string GetMainAsset(int index)
    {
        AssetDefinition def = GetAssetDefinition(index);
        return def == null ? null : def.GetMainAsset();
    }

    public int GetAssetId(int index)
    {
        AssetDefinition def = GetAssetDefinition(index);
        return def == null ? -1 : def.GetAssetId();
    }

    /// <summary>
    /// Adds the bundle names of the entry at index.
    /// </summary>
    public void GetAssets(int index, ref List<string> assetbundleList)
    {
        AssetDefinition def = GetAssetDefinition(index);
        if (def != null)
        {
            def.GetAssets(ref assetbundleList);
        }
    }

    /// <summary>
    /// List index of the entry whose Asset is assetName, or -1.
    /// </summary>
    public int GetAssetIndex(string assetName)
    {
        return assets_.FindIndex(def => def.Name == assetName);
    }

    /// <summary>
    /// Id of the entry whose Asset is assetName, or 255 when there is none.
    /// </summary>
    public int GetAssetIdByAssetName(string assetName)
    {
        int index = GetAssetIndex(assetName);
        return index < 0 ? 255 : assets_[index].GetAssetId();
    }
}
