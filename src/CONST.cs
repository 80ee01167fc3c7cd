/// <summary>
/// Store ids as iOSUtil.STORE_TYPE holds them. Apple and Google are the EDEVICE_PLATFORM ids;
/// the other stores have no StoredType in this version, so their ids lie outside that range and
/// never match a store the device reports.
/// </summary>
public static class CONST
{
	public const int type_apple = (int)EDEVICE_PLATFORM.PLATFORM_APPSTORE;
	public const int type_google = (int)EDEVICE_PLATFORM.PLATFORM_GOOGLEMARKET;
	public const int type_vn = 100;
	public const int type_amazon = 101;
	public const int type_samsung = 102;
	public const int type_heytell = 103;
}
