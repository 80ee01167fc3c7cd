/// <summary>
/// Where a ghost record comes from, with 0 meaning none.
/// </summary>
public enum GhostRecordType
{
	NONE = 0,
	PLAYER,
	DEVELOPER,
	OTHER_USER,
	OLDER
}
