using UnityEngine;

/// <summary>
/// State of one gas particle: motion, size, alpha, age, kart direction and transform.
/// </summary>
public struct GasData
{
	public Vector3 pos;
	public Vector3 dir;
	public float spd;
	public float scale;
	public int alpha;
	public int age;
	public Vector3 kartDir;
	public float kartDirSpeed;
	public Matrix4x4 finalTrans;	
}
