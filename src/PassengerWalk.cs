/*
 * Once isWalk is set, as LetsWalk does, a passenger runs at one unit per second toward a randomly
 * chosen object tagged p, picked once and then kept. When it touches the Player it adds one to the
 * parkingCount tally, which ParkingCount1 compares with its passenger list, and destroys itself.
 */
using UnityEngine;

public class PassengerWalk : MonoBehaviour {


	public bool isWalk;
	public Animator anim;

	GameObject[] points;
	Transform mySelf;
	CharacterController cc;

	bool hasTarget;

	public ParkingCount1 parkingCount;

	Transform target;

	void Awake () {

		mySelf = GetComponent <Transform>();
		cc = GetComponent <CharacterController>();
		// The points are gathered once in Awake, so objects tagged p that appear later are never
		// chosen.
		points = GameObject.FindGameObjectsWithTag ("p");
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
			
			if (!hasTarget) {
				target = RandomPoint ();
				hasTarget = true;		
					}

			Vector3 distance =  target.position - mySelf.position;
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(distance), Time.deltaTime * 5.0f);
			distance=distance.normalized;
			
			cc.Move(distance*Time.deltaTime);

				}

	}

	Transform RandomPoint()
	{
		// The int Range excludes points.Length, so the index stays in bounds when points exist.
		return points [Random.Range (0, points.Length)].transform;
	}

	void OnControllerColliderHit(ControllerColliderHit hit){

		if (hit.transform.CompareTag ("Player")) {

			parkingCount.NumberOfPassengerAtStop ++;
			Destroy (this.gameObject);
		}

	}

}
