/// <summary>
/// Kart state, either none or goal reached.
/// </summary>
public enum KartState
{
	NO_STATE = 0,
	GOAL_IN = 1
}
