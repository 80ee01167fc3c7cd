/// <summary>
/// Medal ranks from bronze to gold, then complete.
/// </summary>
public enum MedalType
{
	BRONZE,
	SILVER,
	GOLD,
	COMPLETE
}
