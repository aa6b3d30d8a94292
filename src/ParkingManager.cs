using UnityEngine;

public class ParkingManager : MonoBehaviour {
	
	public int HowManyPickUps;
	
	public int HowManyPickUpsCounter;
	
	public PlayerDetection playerDetection;
	// Use this for initialization
	void Start () {
		playerDetection = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDetection>();
		this.HowManyPickUpsCounter = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Once the counter reaches HowManyPickUps, pickups on the player are switched off every
		// frame.
		if(this.HowManyPickUpsCounter >= this.HowManyPickUps ) 
		{
			
			playerDetection.pickCheck = false;
			
			
		}
	}
}
