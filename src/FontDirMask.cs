/// <summary>
/// Font direction flags; XY has the same value as X and Y combined.
/// </summary>
public enum FontDirMask
{
	X = 0x01,
	Y = 0x02,
	XY = 0x03,
	ZIGZAG_X = 0x0A,
	ZIGZAG_Y = 0x64	
};
