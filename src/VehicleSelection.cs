using UnityEngine;

public class VehicleSelection : MonoBehaviour {

	// BusActive and CharactersMoving read the choice, 1 to 4.
	public void SelectBus (int busNumber) {
		PlayerPrefs.SetInt ("BusActive", busNumber);
		Application.LoadLevel ("Level Selection");
	}
}
