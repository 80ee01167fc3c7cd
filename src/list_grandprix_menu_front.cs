using UnityEngine;

/// <summary>
/// Empty row script for the grand prix list.
/// </summary>
public class list_grandprix_menu_front : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void RefreshList()
	{
		
	}
	
	
	void touchArea()
	{
		
	}
}
