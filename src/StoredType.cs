/// <summary>
/// Store identifiers: 0 and 1, then 10 to 13, and 99 for present.
/// </summary>
public enum StoredType
{
	STORED_TYPE_IOS = 0,
	STORED_TYPE_ANDROID = 1,
	
	
	STORED_TYPE_TSTORE = 10,
	STORED_TYPE_OLLEH = 11,
	STORED_TYPE_OZ = 12,
	STORED_TYPE_NSTORE = 13,

	STORED_TYPE_PRESENT = 99,
};
