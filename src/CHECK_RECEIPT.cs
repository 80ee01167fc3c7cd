/// <summary>
/// Receipt-check steps, from none through start, file and item to end.
/// </summary>
internal enum CHECK_RECEIPT
{
	CHECK_NONE = 0,
	CHECK_START, 
	CHECK_FILE,
	CHECK_ITEM,
	CHECK_END
}
