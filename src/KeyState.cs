/// <summary>
/// Key states across a press: none, push, press and release.
/// </summary>
public enum KeyState
{
	NONE = 0,
	PUSH,
	PRESS,
	RELEASE
};
