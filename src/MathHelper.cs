using UnityEngine;

/// <summary>
/// Small numeric checks.
/// </summary>
public static class MathHelper
{
    /// <summary>
    /// True when min &lt;= value &lt; max (min included, max excluded).
    /// </summary>
    public static bool IsBetweenIE(int value, int min, int max)
    {
        return value >= min && value < max;
    }
}
