/// <summary>
/// Kart race jobs: start, finish notices, race over and time over.
/// </summary>
public enum KartJobType
{
	RACING_START = 0,
	FINISH_NOTICES = 1,
	RACE_OVER = 2,
	TIME_OVER = 3
}
