/*
 * Rotates this object while the left mouse button is held after a press made above a height limit
 * and away from the right screen edge.
 */
using UnityEngine;

public class MoveCam : MonoBehaviour {
	public Transform player;
	public Vector3 offset;
	private Vector3 mouseOrigin;
	private bool isRotating;
	public float turnSpeed = 4.0f;
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			
			if(Input.mousePosition.x < Screen.width - Utils.getX(25))
			{
				if(Input.mousePosition.y > Screen.height - Utils.getY(350))
				{
					

					mouseOrigin = Input.mousePosition;
					isRotating = true;
				}
				
			}
			
		}
		
		if(!Input.GetMouseButton(0)) isRotating = false;
		
		if(isRotating)
		{	
			
			// mouseOrigin is not updated while dragging, so holding the pointer away from it keeps
			// turning the object every frame.
			Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - mouseOrigin);
			
			transform.RotateAround(transform.position,transform.right,-pos.y*turnSpeed);
			transform.RotateAround(transform.position,Vector3.up,pos.x*turnSpeed);
			
			
		}
		
		
		
		
		
	}
}
