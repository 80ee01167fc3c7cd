/// <summary>
/// Ranking periods: all time or this month.
/// </summary>
public enum RankingType
{
	ALL_TIME = 0,
	THIS_MONTH = 1,
}
