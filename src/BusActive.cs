/*
 * Hides all four buses in Awake, then in Start shows the one chosen by the saved BusActive value:
 * 1 shows Bus2, 2 shows Bus3, 3 shows Bus5 and 4 shows Bus6.
 */
using UnityEngine;

public class BusActive : MonoBehaviour {
	public GameObject Bus6;
	public GameObject Bus2;
	public GameObject Bus3;
	public GameObject Bus5;

	public int BusActiveNum = 1;

	void Awake () {
		Debug.Log ("Check Bus Activation");
	
		BusActiveNum = PlayerPrefs.GetInt ("BusActive");

		Bus2.SetActive(false);
		Bus3.SetActive(false);
		Bus5.SetActive(false);
		Bus6.SetActive(false);
	
	
	}
	// Use this for initialization
	void Start () {
		// Any other value, including 0 when the key was never saved, leaves every bus hidden.
		switch(BusActiveNum){
		case 1:
			Bus2.SetActive(true);
		break;
		
		case 2:
			Bus3.SetActive(true);
			break;
		
		case 3:
			Bus5.SetActive(true);
			break;
		case 4:
			Bus6.SetActive(true);
			break;
}
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
