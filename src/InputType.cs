/// <summary>
/// Input directions and actions; INPUT_TYPE_SIZE equals their count, 6.
/// </summary>
public enum InputType 
{
	LEFT = 0,
	RIGHT = 1,
	UP = 2,
	DOWN = 3,
	DRIFT = 4,
	ITEM = 5,
	INPUT_TYPE_SIZE = 6
}
