/*
 * Starts a Ping at Start and, in debug builds, writes the pinged IP and receiveTime minus sendTime
 * into the attached GUIText once the ping is done.
 */
using UnityEngine;
using System.Collections;

public class Latency : MonoBehaviour {
	
	public static string ipToPing = "10.30.10.38";
	 
	Ping pingServer;
	
	public static int sendTime;
	public static int receiveTime;
	
	// Use this for initialization
	void Start () {
		pingServer = new Ping(ipToPing);
		
	}
	 
	IEnumerator PingToServer() {

		while(!pingServer.isDone)
		{
			yield break;
		}
	}

	// Update is called once per frame
	void Update () {
		int Latency = receiveTime - sendTime;
		
		if (Debug.isDebugBuild == true)
		{
			if (pingServer.isDone == true)
			{
		  		guiText.text = "Ping to : " + pingServer.ip + " - " + Latency.ToString();
			}
			// The green tint is applied every debug frame, whether or not the ping has finished.
			guiText.material.color = Color.green;
		}
	}
}
