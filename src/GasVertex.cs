using UnityEngine;

/// <summary>
/// Vertex layout for gas: position, diffuse color and texture coordinates.
/// </summary>
public struct GasVertex
{
	public Vector4 xyz;
	public Color diffuse;
	public float tu, tv;
}
