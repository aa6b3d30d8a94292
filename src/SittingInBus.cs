using UnityEngine;

public class SittingInBus : MonoBehaviour {

	// Switched on by CharactersMoving on reaching the bus: the passenger rides in it from then on.
	void Start () {
		transform.parent = GameObject.FindGameObjectWithTag ("Player").transform;
	}
}
