using UnityEngine;

/// <summary>
/// Holds drop-stop totals for other scripts. Nothing here changes them.
/// </summary>
public class PickingManager : MonoBehaviour {
	
	public int HowManyDropStops;

	public int HowManyDropStopsCounter;
	

	// Update is called once per frame
	void Update () {
	}
}
