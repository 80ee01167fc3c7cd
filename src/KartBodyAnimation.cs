/// <summary>
/// Kart body animations, from idle through rolling, levitation and second booster.
/// </summary>
public enum KartBodyAnimation
{	
	IDLE = 0,
	ROLLING,
    JUMP_ROLLING,
	LEVITATION,
	SECOND_BOOSTER_START,
	SECOND_BOOSTER_END
}
