/// <summary>
/// The store the game was installed from, as iOSUtil.STORE_TYPE holds it; the numbers are the
/// StoredType ids the native side reports.
/// </summary>
public enum EDEVICE_PLATFORM
{
	PLATFORM_APPSTORE = (int)StoredType.STORED_TYPE_IOS,
	PLATFORM_GOOGLEMARKET = (int)StoredType.STORED_TYPE_ANDROID,
	PLATFORM_TSTORE = (int)StoredType.STORED_TYPE_TSTORE,
	PLATFORM_OLLEH = (int)StoredType.STORED_TYPE_OLLEH,
	PLATFORM_OZSTORE = (int)StoredType.STORED_TYPE_OZ,
	PLATFORM_NSTORE = (int)StoredType.STORED_TYPE_NSTORE,
}
