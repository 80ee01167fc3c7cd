/// <summary>
/// Wheel positions; WHEEL_TYPE_SIZE equals their count, 4.
/// </summary>
public enum WheelType 
{ 
	FRONT_LEFT = 0, 
	FRONT_RIGHT = 1, 
	BACK_LEFT = 2, 
	BACK_RIGHT = 3, 
	WHEEL_TYPE_SIZE = 4
}
