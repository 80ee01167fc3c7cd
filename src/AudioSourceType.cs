/// <summary>
/// Audio source kinds, one for background music and one for effects.
/// </summary>
public enum AudioSourceType
{
	BGM,
	FX
}
