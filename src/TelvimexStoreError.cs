/// <summary>
/// ストアエラー種別
/// </summary>
enum TelvimexStoreError {
	CANCELED = 0,
	COULD_NOT_BE_REACHED = 1,
	WRONG_PRODUCT_ID = 2,
	/// <summary>
	/// UNKNOWN is -1, so an unset TelvimexStoreError reads as CANCELED, not UNKNOWN.
	/// </summary>
	UNKNOWN = -1,
}
