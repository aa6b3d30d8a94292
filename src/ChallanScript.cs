/*
 * Fines the player on collision: hitting a Hardle takes 20 and a TrafficCar takes 50 from the
 * saved TotalScore, and a fine popup shows for 1.5 seconds. The same amount is added to exp, which
 * Update shows with a leading minus once it is above zero, so 70 shows as -70.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallanScript : MonoBehaviour {


	public Text ChallanText;
	public GameObject ChallanObj;
	Animation anim;
	int exp;
	public Text Exp;
	
	
	// Use this for initialization
	void Start () {
		exp = 0;
		anim = ChallanObj.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (exp > 0) {
			Exp.text = "-" +exp.ToString ();
			
				}
		if (exp <1) {
			Exp.text = exp.ToString ();
			
		}
			

	}
	
	
	void OnCollisionEnter(Collision other){
		
		if (other.transform.tag == "Hardle") 
		{
			ChallanMethod(20);
			exp += 20;
		}
		
		if(other.transform.tag == "TrafficCar")
		{
			ChallanMethod(50);
			exp += 50;
		}
	}
	
	void ChallanMethod(int Money)
	{
		PlayerPrefs.SetInt ("TotalScore", PlayerPrefs.GetInt("TotalScore")-Money);

		ChallanObj.SetActive(true);
		anim.Play("ChallanAnimation");
		ChallanText.text = "- "  +Money + " $";
		Invoke ("delay" , 1.5f);
	}
	
	
	
	void delay()
	{
		ChallanObj.SetActive(false);
	}
}
