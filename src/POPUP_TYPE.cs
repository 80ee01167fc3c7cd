/// <summary>
/// Popup kinds numbered 0 to 4.
/// </summary>
public enum POPUP_TYPE
{
	AUTO = 0,
	YESORNO = 1,
	OK = 2,
	GIFT = 3,
	NXMP_OK = 4
};
