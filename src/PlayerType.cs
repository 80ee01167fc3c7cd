/// <summary>
/// Player kinds from 1 to 4, with 0 meaning none; SIZE ends the list.
/// </summary>
public enum PlayerType
{
	NONE = 0,

	PLAYER = 1,
	GHOST = 2,
	AI = 3,
	NET = 4,

	SIZE,
}
