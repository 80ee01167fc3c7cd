/// <summary>
/// Resource sources, web or mobile; SIZE equals their count.
/// </summary>
public enum ResourceType 
{ 
	WEB,  
	MOBILE,
	
	SIZE 	
};
