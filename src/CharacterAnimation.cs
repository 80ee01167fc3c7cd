/// <summary>
/// Character animation states; SIZE follows the last one and equals their count.
/// </summary>
public enum CharacterAnimation
{
	IDLE,
	TURN_LEFT,
	TURN_RIGHT,
	TURN_BACK_LEFT,
	TURN_BACK_RIGHT,
	LOOK_BACK_LEFT,
	LOOK_BACK_RIGHT,
	BOOST,
	SMALL_ACCIDENT,
	BIG_ACCIDENT,
	ATTACK,
	ITEM_SUCCESS, 
	CAPTURED_BUBBLE, 
	WIN_GAME, 
	LOSE_GAME, 
	ATTACK_SUCCESS,
	SIZE 
};
