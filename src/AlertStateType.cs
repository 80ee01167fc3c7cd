/// <summary>
/// Alert categories; SIZE follows the last one and equals their count.
/// </summary>
public enum AlertStateType
{
	KART = 0,
	CHARACTER,
	TRACK,
	BUNDLE,
	BUNDLE_INFO,
	SIZE
}
