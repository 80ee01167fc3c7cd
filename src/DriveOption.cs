/// <summary>
/// Drive options numbered 0 to 3; SIZE equals their count.
/// </summary>
public enum DriveOption : int
{
	DEFAULT = 0,
	RECORD_AI = 1,
	DEVICE = 2,
	TRACK_TEST = 3,
	SIZE,
}
