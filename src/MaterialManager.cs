using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the materials shared between karts; Initialize (at startup) drops any held from
/// before. Nothing in this version asks it for a material yet.
/// </summary>
public class MaterialManager
{
    static MaterialManager instance_;

    public static MaterialManager Instance
    {
        get
        {
            if (instance_ == null)
                instance_ = new MaterialManager();
            return instance_;
        }
    }

    readonly Dictionary<string, Material> materials_ = new Dictionary<string, Material>();

    public void Initialize()
    {
        materials_.Clear();
    }
}
