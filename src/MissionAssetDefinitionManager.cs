/*
 * Keeps one lazily created shared manager and overrides the factory method so that it produces
 * MissionAssetDefinition objects.
 */
using UnityEngine;

public class MissionAssetDefinitionManager : AssetDefinitionManager
{
    public static MissionAssetDefinitionManager instance_ = null;

    public static MissionAssetDefinitionManager Instance
    {
        get
        {
            // The first access creates the instance, and later accesses reuse it.
            if (instance_ == null)
            {
                instance_ = new MissionAssetDefinitionManager();
            }
            return instance_;
        }
    }

    public override AssetDefinition CreateAssetDefinition()
    {
        return new MissionAssetDefinition();
    }
}
