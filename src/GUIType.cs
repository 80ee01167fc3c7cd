/// <summary>
/// GUI kinds and iOS controller kinds, each numbered from 0.
/// </summary>
public enum GUIType
{
	IPHONE = 0,
	SIZE = 1
}
public enum iOSControllerType
{
	iPhone1_1 = 0,
	iPhone1_3,
	iPhone2
}
