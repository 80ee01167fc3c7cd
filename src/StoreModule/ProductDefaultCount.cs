/*
 * Default counts for two kart product kinds, 20 and 50.
 */
namespace StoreModule
{
	public enum ProductDefaultCount
	{
		BOX_KART_DEFAULT_COUNT = 20,
		GEAR_KART_DEFAULT_COUNT = 50
	}
}
