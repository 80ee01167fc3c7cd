/*
 * Selects an all-time or a monthly record period, stored as 0 and 1.
 */
using UnityEngine;

public enum RecordType {
	ALL_TIME = 0,
	MONTHLY = 1,
}
