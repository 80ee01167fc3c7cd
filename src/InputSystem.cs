public class InputSystem
{
	/// <summary>
	/// A const is copied into every assembly that reads it, so they all need rebuilding after a
	/// change.
	/// </summary>
	public const int _MAXNUM = 21;
}
