/*
 * Shows a bottom banner, then an interstitial that alternates between AdMob and Leadbolt through
 * the saved LevelFa flag. It then unlocks level buttons from the saved LockLevels count. LoadLevel
 * shows the loading panel before it loads the chosen scene index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	
	int unlockLevels;
	public GameObject[] Buttons;
	public Sprite Empty;
	
	public GameObject Loading;
	
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
		
		Loading.SetActive (false);
		
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.Bottom);
		
		AdmobAd.Instance().ShowBannerAd();
		
		
		if (PlayerPrefs.GetInt ("LevelFa") == 0) {
			
			AdsTest._ShowAdmobIntertitial();
			PlayerPrefs.SetInt("LevelFa",1);	
			
		} else {
			
			AdsTest._ShowLeadboltIntertestial();
			
			PlayerPrefs.SetInt("LevelFa",0);
			
		}		
		
		Time.timeScale = 1.0f;
		
		
		unlockLevels = PlayerPrefs.GetInt ("LockLevels");
		
		// Capped at 9, so the loop touches at most Buttons[0] to Buttons[9]; because the loop is
		// inclusive, a count of 2 unlocks three buttons.
		if (unlockLevels > 9) 
		{
			
			unlockLevels = 9;
		}
		
		for (int i=0; i<=unlockLevels; i++) {
			
			Buttons [i].transform.GetChild (1).GetComponent<Image> ().sprite = Empty;
			Debug.Log ("Replace UI and delete text");
			Buttons [i].GetComponent<Button> ().interactable = true;
			
		}
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	public void LoadLevel(int level){
		
		Loading.SetActive (true);
		
		Application.LoadLevel (level);
	}
	
	public void BckBtn(){
		Application.LoadLevel (Application.loadedLevel-1);
		
	}
}
