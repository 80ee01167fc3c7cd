/// <summary>
/// Product kinds, from item to bundle set, numbered from 0.
/// </summary>
public enum ProductType
{
    ITEM = 0,
    KART,
    CHARACTER,
    PARTS,
    UPGRADE_PARTS,
    BUNDLE_SET
}
