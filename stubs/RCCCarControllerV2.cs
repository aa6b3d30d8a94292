// Stand-in for the vehicle-controller asset (RCCCarControllerV2): speed in km/h is set by the driver's
// command, and each frame the car moves forward at that speed, not at all while its Rigidbody is kinematic.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
	public float speed;

	void Update () {
		if (!GetComponent<Rigidbody> ().isKinematic)
			transform.position = transform.position + transform.TransformDirection (Vector3.forward) * (speed / 3.6f * Time.deltaTime);
	}
}
