/// <summary>
/// Kart status flag with a single bit, DEVIL at 0x01.
/// </summary>
public enum GoKartStatus
{
	DEVIL = 0x01
}
