using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the asset bundles a race needs from the downloaded files under iOSUtil.LocalAssetDir
/// ("name.assetbundle") and keeps them loaded; a bundle asked for again is not read twice.
/// </summary>
public class ResourceLoader
{
    static ResourceLoader instance_;

    public static ResourceLoader Instance
    {
        get
        {
            if (instance_ == null)
                instance_ = new ResourceLoader();
            return instance_;
        }
    }

    readonly Dictionary<string, AssetBundle> bundles_ = new Dictionary<string, AssetBundle>();

    public void RequestAssetBundle(string path)
    {
        if (string.IsNullOrEmpty(path) || bundles_.ContainsKey(path))
            return;

        AssetBundle bundle = AssetBundle.CreateFromFile(iOSUtil.LocalAssetDir + path + ".assetbundle");
        if (bundle == null)
        {
            Debug.LogWarning("ResourceLoader: no bundle file for " + path);
            return;
        }
        bundles_[path] = bundle;
    }
}
