/// <summary>
/// Time sync stages, from waiting for the server to synced.
/// </summary>
public enum TimeSyncState
{
	WAITING_FOR_SERVER = 0,
	READY_TO_SYNC = 1,
	SYNCING = 2,
	SYNCED = 3,
}
