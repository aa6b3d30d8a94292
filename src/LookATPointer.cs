using UnityEngine;

public class LookATPointer : MonoBehaviour {



	public Transform[] Parking;
	public  Transform ENdParking;

	int check;
	// Use this for initialization
	void Start () {
		check = 0;

	
	ENdParking = GameObject.FindGameObjectWithTag("Parking2").GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// Faces each Parking target in turn. After the last one it faces the Parking2-tagged end
		// point.
		if (check < this.Parking.Length) {

						transform.LookAt (Parking[check]);

				} else {

			transform.LookAt (ENdParking);

		}
	
	
	
	
	
	}

	/// <summary>
	/// One call per stop. Extra calls leave it facing the end point.
	/// </summary>
	public void NextTargetLookAt(){

		check ++;
	}









	}
