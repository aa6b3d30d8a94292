using UnityEngine;

public class LetsWalk : MonoBehaviour {

	public GameObject[] passenger;
	public GameObject Bus;
	

	bool passengersSent;

	void Awake () {
	
		Bus = GameObject.FindGameObjectWithTag ("Player");
	}
	void Start () {
		passengersSent = false;
	
	}
	
	void OnTriggerStay (Collider other) {
	
		// Fires once, when the bus sits in the trigger at speed under 0.1. passengersSent keeps later
		// frames from setting passengers walking again.
		if (other.transform.tag == "Player" && Bus.GetComponent<RCCCarControllerV2> ().speed<0.1   &&  !passengersSent )
				{
			foreach (GameObject each  in passenger ) {
			
				each.GetComponent<PassengerWalk>().isWalk = true;
			
			}
			
			passengersSent = true;
		
		}
		
		
		
	}
}
