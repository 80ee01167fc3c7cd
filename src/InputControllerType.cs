/// <summary>
/// Input controller layouts A, B and C, numbered from 0.
/// </summary>
public enum InputControllerType
{
	A = 0,
	B,
	C	
};
