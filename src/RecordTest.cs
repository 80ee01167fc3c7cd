/*
 * At wake-up, formats a fixed 98.25 seconds as minutes:seconds:hundredths and logs it as 1:38:25.
 */
using UnityEngine;
using System;

public class RecordTest : MonoBehaviour {
	private void Awake() {
		float time = 98.25f;
		
		int minutes = (int)time / 60;
		int seconds = (int)time % 60;
		int milliseconds = (int) ((time - (int)time) * 100);
		
		Debug.Log (String.Format ("{0}:{1:00}:{2:00}", minutes, seconds, milliseconds));
	
	}

}
