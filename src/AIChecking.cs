/*
 * Drives a CharacterController back and forth along the Targets waypoints every frame. It turns
 * toward the current waypoint and moves at moveSpeed, stepping counter forward until the last
 * waypoint sets isComplete. It then steps counter back down to the first waypoint, which clears
 * isComplete.
 */
using UnityEngine;

public class AIChecking : MonoBehaviour {

	public GameObject[] Targets;
	public float moveSpeed ;
	public GameObject pathsGiven;
	public bool isComplete;
	int counter;
	bool isRaceOn;
	
	Animator anim;

	public bool isLapFinished;


	public float gravity = 20.0f;
	private Vector3 moveDirection = Vector3.zero;


	void Awake()
	{
		// Scene 0 gets no Animator lookup, and the speed update below is skipped there under the
		// same check.
		if (Application.loadedLevel != 0) {
			anim = GetComponent<Animator>();	
		}
	}

	// Use this for initialization
	void Start () {
		isRaceOn = true;
		counter = 0;
		isLapFinished = false;
	
	}
	
	// Update is called once per frame
	void Update () {
		MoveTowardsTarget(Targets[counter]);
		
	}

	void MoveTowardsTarget(GameObject target)
	{
		CharacterController control = GetComponent<CharacterController>();

		var offset = target.transform.position - transform.position;
		
		transform.rotation = Quaternion.Lerp(transform.rotation, 
		                                     Quaternion.LookRotation(offset), Time.deltaTime * 5.0f);


		
		float sqrLen = offset.sqrMagnitude;



		offset = offset.normalized * moveSpeed;
		offset.y -= gravity * Time.deltaTime;
		control.Move(offset * Time.deltaTime);

		if (Application.loadedLevel != 0) {
			anim.SetFloat ("speed", 2);		
				}
		// A sqrLen under 0.1 means within about 0.316 units, with the height difference counted
		// too.
		if (sqrLen < 0.1f && !isComplete) {
			if (counter == Targets.Length - 1) {
				isComplete = true;
			} else {
				counter++;
			}
		}
		
		else if (sqrLen < 0.1f && isComplete) {
			counter--;
			
			if (counter == 0)
				isComplete = false;
		}
	}
	
	void OnTriggerEnter(Collider col)
	{

	}


}
