/*
 * Walks a passenger toward a stop chosen by the saved BusActive value and hands it over to
 * SittingInBus when it touches the Player. Start waits 0.3 seconds before looking up the tagged
 * target. Update moves the passenger only once isMoving is set, which Parking.PassengerStartMoving
 * does.
 */
using UnityEngine;

public class CharactersMoving : MonoBehaviour {


	public Transform t1;	
	public Transform t2;
	public Transform t3;
	public Transform t4;
	public bool isMoving;
	
	Transform target;
	CharacterController cc;
	
	Transform myself;
	public float speed;
	public string AnimName;
	int BusNum;
	
	
	
	
	
	// Use this for initialization
	void Start () {
		BusNum = PlayerPrefs.GetInt("BusActive");
		myself = transform;
		cc = GetComponent<CharacterController>();
		
		Invoke ("delay", 0.3f);
		
	}
	
	
	void delay()
	{
		// Values 1 to 4 pick the tags p1 to p4; any other value leaves target unset.
		if (BusNum == 1) {
			
			
			t1 = GameObject.FindGameObjectWithTag("p1").transform;
			target = t1;
		}
		else if (BusNum == 2) {
			
			
			t2 = GameObject.FindGameObjectWithTag("p2").transform;
			target = t2;
		}
		else if (BusNum == 3) {
			
			
			t3 = GameObject.FindGameObjectWithTag("p3").transform;
			target = t3;
		}
		else if (BusNum == 4) {
			
			
			t4 = GameObject.FindGameObjectWithTag("p4").transform;
			target = t4;
		}
		
		
	}
	
	
	
	
	// Update is called once per frame
	void Update () {
		
		if (isMoving) {

			GetComponent<Animator>().Play(AnimName);
			
			Vector3 distance = target.position - myself.position;
			
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(distance), Time.deltaTime * 5.0f);
			
			
			distance=distance.normalized*speed;
			cc.Move(distance*Time.deltaTime);
			
			
		}
		
		
	}
	
	
	
	
	void StartMoving()
	{
	}
	
	
	void OnControllerColliderHit(ControllerColliderHit hit){
		
		if (hit.collider.tag == "Player") {
			
			// Disabling the controller and this script stops the movement, and SittingInBus takes
			// over from here.
			GetComponent<CharacterController>().enabled=false;
			GetComponent<SittingInBus>().enabled=true;
			GetComponent<CharactersMoving>().enabled=false;
			
		} 
		
		
		
	}
	
	
}
