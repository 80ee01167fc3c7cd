/// <summary>
/// Input statuses numbered from 0, with NONE at -1.
/// </summary>
public enum InputStatusEnum
{
	NONE = -1,
	
	ACCEL = 0,
	BREAK,
	DRIFT,
	DRIFTL,
	DRIFTR,
	LEFT,
	RIGHT,
	BOOST,
	ITEM1,
	ITEM2,
}
