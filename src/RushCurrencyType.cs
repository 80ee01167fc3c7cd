/// <summary>
/// Currency kinds; value 2 has no name.
/// </summary>
public enum RushCurrencyType
{
    CURRENCY_CASH = 0,
    CURRENCY_LUCCI = 1,
    CURRENCY_MONTH_EVENT = 3,
    CURRENCY_GENERAL_EVENT = 4,
}
