using UnityEngine;

public class MovePassengerOut : MonoBehaviour {

	public float speed; 
	float[] lifetimes = {3f,3.6f,4.8f};
	// Use this for initialization
	void Start () {
	
		// Range(0,3) excludes 3, so one of the three lifetimes is chosen.
		Destroy (this.gameObject , lifetimes[Random.Range(0,3)]);
	}
	
	// Update is called once per frame
	void Update () {
	
		Vector3 forward = transform.TransformDirection (Vector3.forward);
		
		// Walks straight ahead at speed until destroyed.
		transform.position += forward * Time.deltaTime * speed;
		
	}
}
