/// <summary>
/// Session roles: server or client.
/// </summary>
public enum SessionMode
{
	SERVER = 0,
	CLIENT = 1,
};
