using UnityEngine;

/// <summary>
/// Empty behaviour. Attaching it changes nothing.
/// </summary>
public class DoorOpenScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
