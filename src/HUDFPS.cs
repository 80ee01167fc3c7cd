using UnityEngine;

public class HUDFPS: MonoBehaviour
{
	public float updateInterval = 0.5f;
	
	private float accum;	
	private int	frames;	
	private float timeleft;	

	// Use this for initialization
	void Start () {
		// Destroys its own object on start, so Update never does work.
		Destroy(gameObject);
	}
	
	
	// Update is called once per frame
	void Update () {
	}
}
