using UnityEngine;

/// <summary>
/// Mouse target contract: hit-test a position, report priority and enabled state.
/// </summary>
public interface MouseNotifier 
{
	bool Contains( Vector3 pos );
	
	int GetPriority();
	
	bool IsEnabled();
}
