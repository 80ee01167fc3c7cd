/// <summary>
/// The shop's menu positions (see MENUScript.MENU_TYPE): one tab per kind of asset on sale.
/// </summary>
public enum MenuPos
{
	MENU_SHOP_CHARACTOR = 14,
	MENU_SHOP_KART = 15,
	MENU_SHOP_ITEM = 16,
}
