/*
 * While this object stays in a collider tagged Parking and the Player bus speed is under 0.01,
 * freezes the bus Rigidbody and swaps the main camera for AcCam. ParkingCount1 undoes both once
 * the passengers arrive.
 */
using UnityEngine;

public class ParkingDetection : MonoBehaviour {

	public GameObject Bus;
	public GameObject AcCam;
	public GameObject MainCam;

	Rigidbody BusRigidbody;

	public int numberOfStations;

	void Awake () {
	

	
	}

	// Use this for initialization
	void Start () {

		Bus = GameObject.FindGameObjectWithTag ("Player");
		BusRigidbody = Bus.GetComponent<Rigidbody> ();

		AcCam.SetActive (false);

	
	}
	
	// Update is called once per frame
	void Update () {

	}




	void OnTriggerStay (Collider other) {
	
		if (other.transform.tag == "Parking" && Bus.GetComponent<RCCCarControllerV2>().speed < 0.01 )
		{

			BusRigidbody.isKinematic=true;
			MainCam.SetActive(false);
			AcCam.SetActive(true);
		
		}
	
	
	}



}
