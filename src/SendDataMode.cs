/// <summary>
/// Send modes: reliable or unreliable.
/// </summary>
public enum SendDataMode
{
	RELIABLE = 0,
	UNRELIABLE 
};
