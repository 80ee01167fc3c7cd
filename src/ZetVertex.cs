using UnityEngine;

/// <summary>
/// Vertex layout with position, color and texture coordinates.
/// </summary>
public struct ZetVertex
{
	public Vector4 xyz;
	public Color color;
	public float tu, tv;
}
