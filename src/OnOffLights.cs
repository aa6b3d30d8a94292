/*
 * Blinks this object's Light: after 0.1 seconds it toggles every 0.4 seconds, starting with on.
 */
using UnityEngine;

public class OnOffLights : MonoBehaviour {
	bool isOn;
	// Use this for initialization
	void Start () {
	
		Invoke ("delay" , 0.1f);
	}
	
	void delay()
	{
		isOn = !isOn;
		
		if (isOn) {
			GetComponent<Light>().enabled = true;
		}
		else
		{
			GetComponent<Light>().enabled = false;
		}
		
		Invoke ("delay" , 0.4f);
		
		
		
	}
}
