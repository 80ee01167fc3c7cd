/// <summary>
/// Keeps one lazily created shared manager that produces TrackAssetDefinition objects. It also
/// judges track indices: an index counts as random when MathHelper.IsBetweenIE rejects it against 0
/// and the asset count. RANDOM_IDX_ARRAY holds the single value -6.
/// </summary>
public class TrackAssetDefinitionManager : AssetDefinitionManager
{
    // テンプレート化
    public static TrackAssetDefinitionManager instance_ = null;

    public static int[] RANDOM_IDX_ARRAY = { -6 };

    public static TrackAssetDefinitionManager Instance {
        get {
            if (instance_ == null)
            {
                instance_ = new TrackAssetDefinitionManager();
            }
            return instance_; 
        }
    }

    public override AssetDefinition CreateAssetDefinition()
    {
        return new TrackAssetDefinition();
    }

    public bool IsRandomTrackIndex(int idx)
    {
        return !MathHelper.IsBetweenIE(idx, 0, GetAssetCount());
    }
}
