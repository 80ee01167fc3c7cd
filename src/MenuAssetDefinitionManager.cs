/*
 * Keeps one lazily created shared manager and overrides the factory method so that it produces
 * MenuAssetDefinition objects.
 */
using UnityEngine;

public class MenuAssetDefinitionManager : AssetDefinitionManager
{
    // テンプレート化
    public static MenuAssetDefinitionManager instance_ = null;

    public static MenuAssetDefinitionManager Instance 
    {
        get {
            // The first access creates the instance, and later accesses reuse it.
            if (instance_ == null)
            {
                instance_ = new MenuAssetDefinitionManager();
            }
            return instance_; 
        }
    }

    public override AssetDefinition CreateAssetDefinition()
    {
        return new MenuAssetDefinition();
    }
}
