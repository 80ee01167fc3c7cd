/// <summary>
/// Item use kinds: permanent, consumable or subscription.
/// </summary>
public enum RushItemUseType
{
    USE_PERMANENT = 0,
    USE_CONSUMABLE = 1,
    USE_SUBSCRIPTION = 2,
}
