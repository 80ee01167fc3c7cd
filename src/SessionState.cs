/// <summary>
/// Session connection states: available, connecting and connected.
/// </summary>
public enum SessionState
{
	AVAILABLE = 0,
	CONNECTING = 1,
	CONNECTED = 2
};
