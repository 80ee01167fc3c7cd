/// <summary>
/// Kart scale shapes: normal, flattened either way, or slim.
/// </summary>
internal enum KartScaleType
{
	Normal = 0,
	HorizontalFlat = 1,
	VerticalFlat = 2,
	Slim = 3
};
