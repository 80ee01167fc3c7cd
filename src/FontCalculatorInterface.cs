using UnityEngine;

/// <summary>
/// Font UV helper: set a UV rectangle, then fill a character's UVs into an array.
/// </summary>
public interface FontCalculatorInterface 
{
	void SetUV( Rect uv );
	bool GetUV( int charIdx, ref Vector2[] uvs, int idx );
}
