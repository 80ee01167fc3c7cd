/// <summary>
/// Surface drive modes; MaxDriveMode follows the last and equals their count.
/// </summary>
internal enum DriveMode 
{ 
	OnRoad = 0,
	OffRoad_Dirt = 1,
	OffRoad_Ice = 2,	
	
	MaxDriveMode 
};
