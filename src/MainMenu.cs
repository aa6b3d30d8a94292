/*
 * Initializes ads in Awake, opens the exit dialog on Escape or the exit button, and loads the
 * Vehicle Selection scene on Play. Button_Exit also hides the three menu buttons; No restores them
 * and closes the dialog, and Yes quits the application.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour {

	public Transform Bus;
	public GameObject Exit_Dialog;

	public GameObject Button_Play;
	public GameObject Button_More;
	public GameObject Buton_Exit;
	
	void Awake () {

		AdsTest.InitializAds ();
	
	}
	
	// Use this for initialization
	void Start () {

		Exit_Dialog.SetActive (false);
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Exit_Dialog.SetActive(true);
		}

	}

	public void Play()
	{
		
		Application.LoadLevel ("Vehicle Selection");
		

	}
	public void More()
	{
		

	}
	
	public void No()
	{
		
		Button_Play.SetActive (true);
		Button_More.SetActive (true);
		Buton_Exit.SetActive (true);
		Exit_Dialog.SetActive (false);
		
	}
	
	public void Yes()
	{
		Application.Quit ();

	}

	public void Button_Exit(){


		// Flips the saved LevelF flag between 0 and 1 on each press.
		if (PlayerPrefs.GetInt ("LevelF") == 0) {
			
			PlayerPrefs.SetInt("LevelF",1);
		
			
		} else {
			
			PlayerPrefs.SetInt("LevelF",0);
		}


		Exit_Dialog.SetActive (true);

		Button_Play.SetActive (false);
		Button_More.SetActive (false);
		Buton_Exit.SetActive (false);
		
	}


	IEnumerator ShowUnityAdWhenReady() {
		while (!Advertisement.IsReady ())
			yield return new WaitForSeconds(0.5f);
		
		Advertisement.Show();
	}
	
}
