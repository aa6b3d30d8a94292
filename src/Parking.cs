using UnityEngine;

public class Parking : MonoBehaviour {
	
	

	
	public Transform[] passengers;

	
	public GameObject player;
	public bool isParked;
	public int passengerCount;
		
	public GameObject temp;



	// Use this for initialization
	void Start () {


		player = GameObject.FindWithTag ("Player");
		
		passengerCount = passengers.Length;
		// All passengers must share one root object, which temp holds.
		temp=passengers[0].root.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		
		// With isParked set and exactly two children left under the root, one parking slot is
		// counted. The flag is then cleared so it counts once.
		if (isParked == true && temp.transform.childCount==2) {


			isParked =false;
			PlayerPrefs.SetInt("parkingSlot",PlayerPrefs.GetInt("parkingSlot") + 1);	
				}
		
		
	}
	
	
	public void PassengerStartMoving()
	{
		

		
		foreach(Transform a in passengers)
		{
			a.gameObject.GetComponent<CharactersMoving>().isMoving =true;
		}
		
	}
}
