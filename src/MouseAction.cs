/// <summary>
/// Mouse actions: push, pressing, out of range and release.
/// </summary>
public enum MouseAction
{
	PUSH = 0,
	PRESSING_,
	OUT_OF_RANGE,
	RELEASE
};
