/// <summary>
/// Rush session roles: none, host or client.
/// </summary>
public enum RushSessionMode
{
	NONE,
	HOST,
	CLIENT,
}
