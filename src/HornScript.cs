/*
 * Plays a horn clip when the pointer is over a 2D collider tagged horn. On Android it checks each
 * touch that has just begun or is held still; elsewhere it checks the left mouse button while
 * held. The clip is not started again while the source is already playing, so holding gives
 * repeated plays rather than overlapping ones.
 */
using UnityEngine;

public class HornScript : MonoBehaviour {
	RaycastHit2D hit;
	private AudioSource source;
	private AudioClip clip;

	// Use this for initialization
	void Start () {
		source = GameObject.FindGameObjectWithTag ("Horn").GetComponent<AudioSource> ();
		clip = Resources.Load ("horn") as AudioClip;
	
	}
	
	// Update is called once per frame
	void Update () {



		if (Application.platform == RuntimePlatform.Android) {
			MobileTouchesController();
		} else {
			EditorInputController();
		}

	}


	
	void EditorInputController(){
		
		// A Raycast with Vector2.zero acts as a point test at the given screen position.
		hit = Physics2D.Raycast(Input.mousePosition, Vector2.zero);
		
		if(Input.GetMouseButton(0) && hit)
		{ Debug.Log("a");

			Debug.Log(hit.collider.name);

						if(hit.collider.tag == "horn" && source.isPlaying == false)
						{
						
							source.PlayOneShot(clip);}

		}	
	}
	void MobileTouchesController(){
		
		if(Input.touchCount >0){
			
			foreach(Touch touch in Input.touches){
				
				hit = Physics2D.Raycast(touch.position, Vector2.zero);
				if(touch.phase == TouchPhase.Began){
					
					
					if(hit && hit.collider.tag == "horn" && source.isPlaying == false)
					{
						source.PlayOneShot(clip);}
					
				
					
				}
				
				if(touch.phase == TouchPhase.Stationary){
					
					if(hit && hit.collider.tag == "horn" && source.isPlaying == false)
					{
						source.PlayOneShot(clip);}
					
				}
				
			}
			
		}
		
	}

}
