/// <summary>
/// Speed controller kinds numbered 0 to 4.
/// </summary>
public enum SpeedControllerType
{
	DEFAULT = 0,
	STATIC_SPEED = 1,
	BOOST_SPEED = 2,
	LERP = 3,
	MAINTAINED_LERP = 4
}
