using UnityEngine;

public class OnOffLights : MonoBehaviour {
	bool check;
	// Use this for initialization
	void Start () {
	
		// Blinks: first switch at 0.1 s, then a toggle every 0.4 s.
		Invoke ("delay" , 0.1f);
	}
	
	void delay()
	{
		check = !check;
		
		if (check) {
			GetComponent<Light>().enabled = true;
		}
		else
		{
			GetComponent<Light>().enabled = false;
		}
		
		Invoke ("delay" , 0.4f);
		
		
		
	}
}
