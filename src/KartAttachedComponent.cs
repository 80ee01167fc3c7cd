/*
 * Base for kart components; GetComponentName returns an empty string unless a subclass overrides
 * it.
 */
using UnityEngine;

public class KartAttachedComponent : MonoBehaviour
{
	public virtual string GetComponentName()
	{
		return string.Empty;
	}
}
