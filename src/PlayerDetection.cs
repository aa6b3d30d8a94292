/*
 * Runs on the bus and is driven by trigger contact each frame. Once the bus has almost stopped
 * inside a stop's trigger, it serves that stop once: it starts the seated passengers, counts the
 * pickup and turns the pointer to the next stop. Inside the end parking, with pickCheck off, it
 * reports success.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDetection : MonoBehaviour {

	public bool pickCheck = true;
	public ParkingManager parkingManager;
	public LookATPointer lookATPointer;
	public CanvasScript canvasScript;

	/// <summary>
	/// Holds the stops already served, so a stop is counted only once while the bus keeps standing
	/// in it.
	/// </summary>
	List<GameObject> served = new List<GameObject> ();

	void OnTriggerStay (Collider other) {

		// Only while the bus stands, as LetsWalk. Each stop is served once.
		if (GetComponent<RCCCarControllerV2> ().speed >= 0.1)
			return;

		if (other.tag == "Parking" && pickCheck && !served.Contains (other.gameObject)) {
			served.Add (other.gameObject);
			Parking parking = other.GetComponent<Parking> ();
			if (parking != null) {
				parking.isParked = true;
				parking.PassengerStartMoving ();
			}
			parkingManager.HowManyPickUpsCounter++;
			lookATPointer.NextTargetLookAt ();
		}

		if (other.tag == "Parking2" && !pickCheck) {
			canvasScript.DiaSuccess ();
		}
	}
}
