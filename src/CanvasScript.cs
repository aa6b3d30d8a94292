/*
 * Runs the in-level HUD: a countdown that fails the level at zero, pause and resume, restart and
 * next-level buttons, headlight and indicator toggles, screenshots, and success and fail dialogs
 * that update saved scores. Pausing and both result dialogs set Time.timeScale to 0, and the
 * buttons that continue play set it back to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class CanvasScript : MonoBehaviour {

	public GameObject PauseDia;
	public GameObject LevelFailDia;
	public Text LevelScore;
	public Text TotalScore;
	public Text time;
	public float levelTime;
	float levelTimeShow;
	public GameObject LevelSuccessDia;
	public Text LevelScoreCmplt;
	public Text TotalScoreCmplt;

	public GameObject ObjectiveDia;
	public GameObject InputPanelDia;
	public static bool IsGamePaused;
	public static bool IsGameOver;

	
	public Light FrontLight1;
	public Light FrontLight2;
	bool LightCheck;

	int LightInt;
	public GameObject LeftLight;
	public GameObject RightLight;

	bool RightTurnCheck;
	bool LeftTurnCheck = false;
	bool NeutralCheck = false;

	// Use this for initialization
	void Start () {
		LightInt = 0;

		// timeScale carries across scene loads, and ButtonBack or ButtonNext can load a scene
		// while it is still 0, so it is reset here.
		Time.timeScale = 1;
		ObjectiveDia.SetActive (true); 
		PauseDia.SetActive (false);
		LevelFailDia.SetActive (false);
		LevelSuccessDia.SetActive (false);
		InputPanelDia.SetActive (false);

		FrontLight1.enabled = false;
		FrontLight2.enabled = false;
		
		LightCheck = false;
		NeutralCheck = false;

	}
	
	// Update is called once per frame
	void Update () {

		// The countdown uses scaled time, so it stops while paused. The cast truncates, so 4.7
		// shows as 4. The fail dialog is opened once.
		levelTime -= Time.deltaTime;
		levelTimeShow = (int)levelTime;
		if (levelTime < 0 && !LevelFailDia.activeSelf) {
			DiaFailed ();
				}
		time.text = levelTimeShow.ToString ();


		// The turn flags are applied every frame, so LeftTurn, RightTurn and ButtonNeutral only
		// flip booleans; with both flags set, both indicators show.
		if (LeftTurnCheck) {
			LeftLight.SetActive(true);		
				}
		if (RightTurnCheck) {
			RightLight.SetActive(true);		
		
				}

		if (!LeftTurnCheck) {
			LeftLight.SetActive(false);
		}
		if (!RightTurnCheck) {
			RightLight.SetActive(false);
		}
				
	}

	public void PauseButton () {
		Time.timeScale = 0;
		IsGamePaused = true;
		PauseDia.SetActive (true);


	}

	public void ButtonOk(){
		Time.timeScale = 1;
		ObjectiveDia.SetActive (false);
		InputPanelDia.SetActive (true);
	}

	public void ButtonBack(){
		Application.LoadLevel (0);
	}

	public void ButtonResume(){
		Time.timeScale = 1;
		IsGamePaused = false;
		PauseDia.SetActive (false);

	}

	/// <summary>
	/// Alternates ads on each restart through the saved LevelFaa flag: at 0 a Unity ad is shown
	/// once ready and 1 is stored, otherwise an AdMob interstitial is shown and 0 is stored.
	/// </summary>
	public void ButtonRestart(){
		
		if (PlayerPrefs.GetInt ("LevelFaa") == 0) {
			StartCoroutine(ShowUnityAdWhenReady());
			PlayerPrefs.SetInt("LevelFaa",1);

				} else {
			AdsTest._ShowAdmobIntertitial();
			PlayerPrefs.SetInt("LevelFaa",0);

				}

		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);

	}
	public void CaptureScreen(){
		// The saved counter names each file, for example Screen 3.png, and the 2 is the size
		// multiplier; the counter is then raised so the next shot gets a new name.
		Application.CaptureScreenshot ("Screen " + PlayerPrefs.GetInt ("CaptureScreen") + ".png", 2);
		
		PlayerPrefs.SetInt ("CaptureScreen", PlayerPrefs.GetInt ("CaptureScreen") + 1);


		
		
	}

	public void FrontLightsOnOff(){
		Debug.Log (LightInt);

		// Each press moves through three states: 0 turns the lights off and sets 2, 2 turns them
		// on at range 30 and sets 1, and 1 sets range 15 and sets 0. Since LightInt starts at 0,
		// the first press keeps the lights off.
		if (LightInt == 2) {
						FrontLight1.enabled = true;
						FrontLight2.enabled = true;
						FrontLight1.range = 30f; FrontLight2.range = 30f;
						LightInt --;
				
		} else if (LightInt == 1) {

			FrontLight1.enabled = true;
			FrontLight2.enabled = true;
			FrontLight1.range = 15f; FrontLight2.range = 15f;
						LightInt --;
				} else if (LightInt == 0) {
						FrontLight1.enabled = false;
						FrontLight2.enabled = false;
						LightInt = 2;
				}


	}

	public void LeftTurn(){
	
		LeftTurnCheck = !LeftTurnCheck;
		RightTurnCheck = false;

	}
	public void RightTurn(){
	
		RightTurnCheck = !RightTurnCheck;
		LeftTurnCheck = false;

	}

	public void ButtonNeutral(){

		NeutralCheck =! NeutralCheck;

		if (NeutralCheck) {
			RightTurnCheck = true;
			LeftTurnCheck = true;
				} else {

			RightTurnCheck = false;
			LeftTurnCheck = false;
				}



	}

	public void DiaSuccess(){

		Time.timeScale = 0;
		LevelSuccessDia.SetActive (true);
		AdsTest._ShowAdmobIntertitial ();
		LevelScoreCmplt.text = 200.ToString ();
		// Success adds a fixed 200 to TotalScore and one to LockLevels, which LevelSelection reads
		// to unlock buttons.
		PlayerPrefs.SetInt ("TotalScore", PlayerPrefs.GetInt ("TotalScore") + 200);
		TotalScoreCmplt.text = PlayerPrefs.GetInt("TotalScore").ToString();
		PlayerPrefs.SetInt ("LockLevels", PlayerPrefs.GetInt ("LockLevels") + 1);

	}

	public void DiaFailed(){

		Time.timeScale = 0;
		LevelFailDia.SetActive (true);
		AdsTest._ShowAdmobIntertitial ();
		LevelScore.text = 0.ToString ();
		TotalScore.text = PlayerPrefs.GetInt ("TotalScore").ToString ();

	}

	public void ButtonNext(){
		Application.LoadLevel (Application.loadedLevel + 1);
	}


	IEnumerator ShowUnityAdWhenReady() {
		while (!Advertisement.IsReady ())
			yield return new WaitForSeconds(0.5f);
		
		Advertisement.Show();
	}
}
