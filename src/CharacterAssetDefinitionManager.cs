/*
 * Keeps one lazily created shared manager and overrides the factory method so that it produces
 * CharacterAssetDefinition objects.
 */
using UnityEngine;

public class CharacterAssetDefinitionManager : AssetDefinitionManager
{
    // テンプレート化
    public static CharacterAssetDefinitionManager instance_ = null;

    public static CharacterAssetDefinitionManager Instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new CharacterAssetDefinitionManager();
            }
            return instance_;
        }
    }

    /// <summary>
    /// Each call builds a new definition; nothing is cached here.
    /// </summary>
    public override AssetDefinition CreateAssetDefinition()
    {
        return new CharacterAssetDefinition();
    }
}
