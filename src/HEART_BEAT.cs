/// <summary>
/// Two heartbeat values, one for normal play and one for the shop.
/// </summary>
public enum HEART_BEAT
{
	HEART_NORMAL = 60,
	HEART_SHOP = 180
}
