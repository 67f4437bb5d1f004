/*
 * Runs a level button for the selected animal. Each time it is enabled, it shows or fetches ads
 * and unlocks level 1 for that animal. It then enables the button only if the
 * "<animal>_Level_<num>" key is 1, a key GameManagerS sets when the previous level is completed.
 * Pressing a level stores it and starts the loading sequence.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelectionManager : MonoBehaviour {

	public int num;
	UnityEngine.UI.Button myButton;
	public GameObject LoadingPanel;
	public AudioSource btnclick;
	public GameObject loading;

	void Awake () {

		if(gameObject.GetComponent<Button>())
		{
			
		    myButton = GetComponent<Button>();
			// The button's name must parse as an integer; int.Parse throws otherwise.
			num = int.Parse(myButton.name);
		
		}
	}

	void OnEnable(){
		GoogleMobileAdsDemoScript.instance.ShowNativeExpressAdViewLarge(); 
		GoogleMobileAdsDemoScript.instance.ShowNativeExpressAdViewSmall();  
		GoogleMobileAdsDemoScript.instance.RequestInterstitial();
		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
		Heyzap.HZVideoAd.Fetch();
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		if(UnityEngine.Advertisements.Advertisement.IsReady())
		{
			UnityEngine.Advertisements.Advertisement.Show();
		}
		else if(Heyzap.HZVideoAd.IsAvailable()){
			Heyzap.HZVideoAd.Show();
		}
		// For example it sets "wolf_Level_1", so the first level of every animal is always open.
		PlayerPrefs.SetInt(PlayerPrefs.GetString("SelectAnimal")+"_Level_" + (1), 1);



		if (myButton) {
			// Uses the num parsed in Awake. Without a Button component, nothing is enabled or
			// disabled.
			if (PlayerPrefs.GetInt (PlayerPrefs.GetString ("SelectAnimal") + "_Level_" + (num) )== 1) {
				myButton.interactable = true;
				Debug.Log("button ");

			} else {
				myButton.interactable = false;
				
			}
		} 
	}
	void Update () {
	}

	public void playSound(){
		if (PlayerPrefs.GetInt ("sound") == 1) {
			btnclick.Play();
		}
	}

	public void BtnControl(int level){
		playSound ();
		StartCoroutine (LoadPannel ());
		// GameManagerS reads only the plain "LevelLoaded" key written next, not this per-animal
		// copy.
		PlayerPrefs.SetInt ("LevelLoaded"+PlayerPrefs.GetString ("SelectAnimal"), level);

		PlayerPrefs.SetInt ("LevelLoaded", level);

	}

	/// <summary>
	/// Hides the banners, shows loading for three seconds, then shows an interstitial and, half a
	/// second later, LoadingPanel. It loads no scene itself.
	/// </summary>
	IEnumerator LoadPannel()
	{
		GoogleMobileAdsDemoScript.instance.HideNativeExpressAdViewLarge(); 
		GoogleMobileAdsDemoScript.instance.HideNativeExpressAdViewSmall();  
		loading.SetActive(true);
		yield return new WaitForSeconds(3f);
		GoogleMobileAdsDemoScript.instance.ShowInterstitial ();
		yield return new WaitForSeconds(0.5f);
		LoadingPanel.SetActive(true);
		loading.SetActive(false);

	}

	public void BtnBack(string btnback){
		playSound ();
		if (btnback == "back") {
			GoogleMobileAdsDemoScript.instance.HideNativeExpressAdViewLarge(); 
			GoogleMobileAdsDemoScript.instance.HideNativeExpressAdViewSmall();  
			Application.LoadLevel ("LiveMainMenu");
		}
	}

}
