/// <summary>
/// Controller kinds for AI karts: fixed delta, win and lose.
/// </summary>
public enum AIControllerType
{
	FIXED_DELTA = 0,
	WIN = 1,
	LOSE = 2,
};
