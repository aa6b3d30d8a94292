using UnityEngine;

public class ParkingCount1 : MonoBehaviour {

	public GameObject Bus;
	public GameObject MainCam;
	public GameObject AcCam;
	public int NumberOfPassengerAtStop;
	public GameObject[] passengers;
	bool busLeft;
	void Awake () {

	
	}
	// Use this for initialization
	void Start () {
	

		Bus = GameObject.FindGameObjectWithTag ("Player");
		MainCam = GameObject.FindGameObjectWithTag ("MainCamera");

		busLeft = false;
		NumberOfPassengerAtStop = 0;
	}
	
	// Update is called once per frame
	void Update () {

		// Once every passenger has reached the bus, bus physics is restored and the main camera
		// returns. This repeats until the bus moves off, as ParkingDetection freezes it again while it stands.
		if (NumberOfPassengerAtStop >= passengers.Length  &&  busLeft == false ) {

			Bus.GetComponent<Rigidbody>().isKinematic = false;
			AcCam.SetActive (false);
			MainCam.SetActive (true);
			busLeft = Bus.GetComponent<RCCCarControllerV2>().speed >= 0.01;
		}
	
	
	}


}
