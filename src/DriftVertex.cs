using UnityEngine;

/// <summary>
/// Vertex layout for drift marks: position, color and texture coordinates.
/// </summary>
public struct DriftVertex
{
	public Vector4 xyz;
	public Color color;
	public float tu, tv;
}
