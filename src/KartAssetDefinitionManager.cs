using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One shared kart registry, created the first time Instance is read. Karts are also looked up
/// by their body id, which is what the race parameters carry.
/// </summary>
public class KartAssetDefinitionManager : AssetDefinitionManager
{
    public static KartAssetDefinitionManager instance_ = null;

    public static KartAssetDefinitionManager Instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new KartAssetDefinitionManager();
            }
            return instance_;
        }
    }

    /// <summary>
    /// Each entry this registry creates is a KartAssetDefinition.
    /// </summary>
    public override AssetDefinition CreateAssetDefinition()
    {
        return new KartAssetDefinition();
    }

    /// <summary>
    /// List index of the kart with this body id, or -1.
    /// </summary>
    public int GetAssetIndexById(int id)
    {
        return assets_.FindIndex(def => def.GetAssetId() == id);
    }

    /// <summary>
    /// A node of the kart with this body id, or null if no kart has it.
    /// </summary>
    public string GetXmlDataById(string nodeValue, int id)
    {
        return GetXmlData(nodeValue, GetAssetIndexById(id));
    }

    /// <summary>
    /// Adds count body ids drawn at random (repeats allowed) from the karts of this grade; adds
    /// nothing when no kart has the grade.
    /// </summary>
    public void GetRandomAsset(int grade, int count, ref List<int> kartIds)
    {
        List<int> pool = new List<int>();
        foreach (KartAssetDefinition def in assets_)
        {
            if (def.Grade == grade)
            {
                pool.Add(def.GetAssetId());
            }
        }
        if (pool.Count == 0)
        {
            return;
        }
        for (int i = 0; i < count; ++i)
        {
            kartIds.Add(pool[Random.Range(0, pool.Count)]);
        }
    }
}
