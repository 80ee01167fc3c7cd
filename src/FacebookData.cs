/*
 * Declares a two-value connection status and a callback type that receives a Facebook instance.
 */
using UnityEngine;

public enum FacebookConnectionStatus {
	START = 0,
	FINISH = 1,
}

public delegate void FacebookDelegate(Facebook fb);
