/// <summary>
/// Kart animation option with a single value, FORCING.
/// </summary>
public enum KartAnimationOption
{
	FORCING = 0
}
