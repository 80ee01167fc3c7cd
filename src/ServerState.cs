/// <summary>
/// Server readiness: loading or ready.
/// </summary>
public enum ServerState
{
	LOADING = 0,
	READY,
}
