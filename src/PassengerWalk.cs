using UnityEngine;

public class PassengerWalk : MonoBehaviour {


	public bool isWalk;
	public Animator anim;

	GameObject[] point;
	Transform mySelf;
	CharacterController cc;

	bool check;

	public ParkingCount1 parkingCount;

	Transform tar;

	void Awake () {

		mySelf = GetComponent <Transform>();
		cc = GetComponent <CharacterController>();
		// Destinations are gathered once in Awake. Objects tagged p that appear later are not
		// included.
		point = GameObject.FindGameObjectsWithTag ("p");
		anim = GetComponent <Animator>();
	}
	// Use this for initialization
	void Start () {
	
		isWalk = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (isWalk) {

			anim.Play("IdleRun2");
			
			// The destination is chosen at random once, on the first frame of walking.
			if (!check) {
				tar = GetTransform ();
				check = true;		
					}

			Vector3 distance =  tar.position - mySelf.position;
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(distance), Time.deltaTime * 5.0f);
			distance=distance.normalized;
			
			// Moves at one unit per second with no gravity applied.
			cc.Move(distance*Time.deltaTime);

				}

	}

	Transform GetTransform()
	{
		// The int Range excludes point.Length, so the index stays in bounds when points exist.
		int rand = Random.Range (0, point.Length);

		return point [rand].transform;
	}

	/// <summary>
	/// Reaching the bus counts this passenger at the stop and removes it. parkingCount must be
	/// assigned.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit){

		if (hit.transform.CompareTag ("Player")) {

			parkingCount.NumberOfPassengerAtStop ++;
			Destroy (this.gameObject);
		}

	}

}
