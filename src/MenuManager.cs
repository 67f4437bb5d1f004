/*
 * Controls the main menu. Start initialises the ad SDKs. Each time it is enabled, it requests an
 * interstitial, sets first-run defaults for sound and sensitivity, and starts or stops the music
 * to match the "sound" preference. MenuBtnManager handles buttons by name, and "play" runs Wait,
 * which hides the banners, shows loading, then an interstitial, and finally the animal-selection
 * panel. The "sound" value (1 on, 0 off) is the same one the other menus check before playing
 * click sounds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {
	public GameObject SelectAnimalPanel;
	public Toggle Sounds;
	public AudioSource Musix;
	public GameObject loading;
	public AudioSource btnSound;
	void Start () {
		GoogleMobileAdsDemoScript.instance.RequestNativeExpressAdViewSmall(); 
		GoogleMobileAdsDemoScript.instance.RequestNativeExpressAdViewLarge(); 
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
		AppLovin.InitializeSdk ();
	}
	void OnEnable(){
		// Looks up a scene object named adMob each time. If no such object exists, Find returns
		// null and the call throws.
		GameObject.Find ("adMob").GetComponent<GoogleMobileAdsDemoScript> ().RequestInterstitial();
		ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.HomeScreen);
		// Sound is switched on only the first time this runs, so a player's later choice to turn
		// it off is kept.
		if (PlayerPrefs.GetInt ("Start Sound First") == 0) {
			PlayerPrefs.SetInt ("sound", 1);
			PlayerPrefs.SetInt ("Start Sound First", 1);
		}
		CheckSoundToggle ();
		StartCoroutine (sensivity_text_disappear ());
		// PlayerPrefs.GetFloat returns 0 for a missing key, so a missing value, or one saved as 0,
		// becomes 5.
		if (PlayerPrefs.GetFloat ("sensivity") == 0) {
			PlayerPrefs.SetFloat ("sensivity", 5f);
		}
	}

	// ------ For PC  ------ start
	void Update () {
		// The banners are destroyed on every Escape press, even when the app does not quit.
		if(Input.GetKeyDown(KeyCode.Escape)){
			GoogleMobileAdsDemoScript.instance.DestroyNativeExpressAdViewLarge();
			GoogleMobileAdsDemoScript.instance.DestroyNativeExpressAdViewSmall();
			if(GameObject.Find("MainMenu") || Application.loadedLevelName=="MainMenu")
			{
				Application.Quit();
			}
		}
	}
	// ------ For PC  ------ end

	IEnumerator Wait() 
	{
		GoogleMobileAdsDemoScript.instance.HideNativeExpressAdViewLarge(); 
		GoogleMobileAdsDemoScript.instance.HideNativeExpressAdViewSmall(); 
		loading.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		

		GoogleMobileAdsDemoScript.instance.ShowInterstitial ();
		yield return new WaitForSeconds(1f);
		loading.SetActive(false);
		SelectAnimalPanel.SetActive(true);

	}

	/// <summary>
	/// Each name is checked on its own, so unknown names do nothing. "setting" plays the click
	/// sound whatever the sound preference is.
	/// </summary>
	public void MenuBtnManager(string btn_name){
		if(btn_name == "play"){
			if(PlayerPrefs.GetInt ("sound") == 1){
				btnSound.Play();
			}
			StartCoroutine(Wait());
		}
		if (btn_name == "rate") {
			if (PlayerPrefs.GetInt ("sound") == 1) {
				btnSound.Play ();
			}
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.archery.animals.hunting");
		}
		if (btn_name == "more") {
			if (PlayerPrefs.GetInt ("sound") == 1) {
				btnSound.Play ();
			}
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
		if (btn_name == "privacy") {
			if (PlayerPrefs.GetInt ("sound") == 1) {
				btnSound.Play ();
			}
			Application.OpenURL ("http://www.studio.example/privacy.html");
		}
		if (btn_name == "store") {
			if (PlayerPrefs.GetInt ("sound") == 1) {
				btnSound.Play ();
			}
			Application.LoadLevel ("Shop");
			
		}
		if (btn_name == "setting") {
			btnSound.Play ();
			
		}
			
			

	}

	// ------ For sound  ------ Start
	private void CheckSoundToggle()
	{
		if (PlayerPrefs.GetInt ("sound") == 1) {
			// Only scene 0 has the toggle set; in other scenes only the music is started or
			// stopped.
			if (Application.loadedLevel == 0) {
				Sounds.isOn = true;
			}
			Musix.Play ();
		} else 
		{
			if (Application.loadedLevel == 0) {
				Sounds.isOn = false;
			}
			Musix.Stop ();
		}
	}
	IEnumerator sensivity_text_disappear() {
		yield return new WaitForSeconds (9f);
	}
	/// <summary>
	/// Copies the toggle's state into the "sound" preference and starts or stops the music to
	/// match.
	/// </summary>
	public void ToggleSound()
	{	
		if(Sounds.isOn)
		{
			PlayerPrefs.SetInt("sound",1);
			Musix.Play();
		}
		else
		{
			PlayerPrefs.SetInt("sound",0);
			Musix.Stop();
		}
	}
	//------ For sound  ------ End
}
