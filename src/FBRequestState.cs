/// <summary>
/// Facebook request kinds: none, publish or photo.
/// </summary>
internal enum FBRequestState
{
	FBNONE,
	FBPublish,
	FBPhoto,
}
