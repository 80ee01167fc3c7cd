public enum RushSendDataMode
{
	/// <summary>
	/// RELIABLE is 0, the default when unset.
	/// </summary>
	RELIABLE = 0,
	UNRELIABLE ,
	/// <summary>
	/// Sent to every player; RushServer then polls with a 1 microsecond wait.
	/// </summary>
	BROADCAST ,
};
