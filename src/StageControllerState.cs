/// <summary>
/// Stage controller fade stages, from no fade through fade in and fade out.
/// </summary>
public enum StageControllerState
{
	NO_FADE = 0,
	FADE_IN = 1,
	FADE_IN_END = 2,
	FADE_OUT = 3,
	FADE_OUT_END = 4
}
