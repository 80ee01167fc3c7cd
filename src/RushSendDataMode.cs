public enum RushSendDataMode
{
	/// <summary>
	/// RELIABLE is 0, the default when unset.
	/// </summary>
	RELIABLE = 0,
	UNRELIABLE ,
};
