using UnityEngine;

/// <summary>
/// Holds one local offset for placing gas.
/// </summary>
public struct GasSet
{	
	public Vector3 localTranslate;
}
