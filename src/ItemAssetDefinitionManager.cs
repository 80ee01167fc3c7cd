/*
 * Keeps one lazily created shared manager and overrides the factory method so that it produces
 * ItemAssetDefinition objects.
 */
using UnityEngine;

public class ItemAssetDefinitionManager : AssetDefinitionManager
{
    // テンプレート化
    public static ItemAssetDefinitionManager instance_ = null;

    public static ItemAssetDefinitionManager Instance {
        get {
            // The first access creates the instance, and later accesses reuse it.
            if (instance_ == null)
            {
                instance_ = new ItemAssetDefinitionManager();
            }
            return instance_; 
        }
    }

    public override AssetDefinition CreateAssetDefinition()
    {
        return new ItemAssetDefinition();
    }
}
