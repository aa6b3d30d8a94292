using UnityEngine;

public class LookATPointer : MonoBehaviour {



	public Transform[] Parking;
	public  Transform EndParking;

	int current;
	// Use this for initialization
	void Start () {
		current = 0;

	
	EndParking = GameObject.FindGameObjectWithTag("Parking2").transform;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Faces each Parking target in turn. After the last one it faces the Parking2-tagged end
		// point.
		if (current < this.Parking.Length) {

						transform.LookAt (Parking[current]);

				} else {

			transform.LookAt (EndParking);

		}
	
	
	
	
	
	}

	/// <summary>
	/// One call per stop. Extra calls leave it facing the end point.
	/// </summary>
	public void NextTargetLookAt(){

		current ++;
	}









	}
