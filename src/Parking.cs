using UnityEngine;

public class Parking : MonoBehaviour {
	
	

	
	public Transform[] passengers;

	
	public GameObject player;
	public bool isParked;
	public int passengerCount;
		
	public GameObject passengerRoot;



	// Use this for initialization
	void Start () {


		player = GameObject.FindWithTag ("Player");
		
		passengerCount = passengers.Length;
		// All passengers must share one root object, which passengerRoot holds.
		passengerRoot=passengers[0].root.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		
		// With isParked set and exactly two children left under the root, one parking slot is
		// counted. The flag is then cleared so it counts once.
		if (isParked == true && passengerRoot.transform.childCount==2) {


			isParked =false;
			PlayerPrefs.SetInt("parkingSlot",PlayerPrefs.GetInt("parkingSlot") + 1);	
				}
		
		
	}
	
	
	public void PassengerStartMoving()
	{
		

		
		foreach(Transform passenger in passengers)
		{
			passenger.gameObject.GetComponent<CharactersMoving>().isMoving =true;
		}
		
	}
}
