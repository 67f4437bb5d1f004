/*
 * Unlocks level buttons by number: each button's name is parsed as its number, and the button is
 * interactable only while that number is below the saved "Level", which is set to 2 when unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour {


	public int num;
	public AudioSource btnSound;

	UnityEngine.UI.Button myButton;
	void Awake () {
		if(gameObject.GetComponent<Button>())
		{

			myButton = GetComponent<Button>();
			num = int.Parse(myButton.name);

		}
	}
	
	void Start () {
		if(PlayerPrefs.GetInt("Level")==0)
		{
			PlayerPrefs.SetInt("Level",2);
		}

	

		if(myButton)
		{
			if(num < PlayerPrefs.GetInt("Level"))
			{
				myButton.interactable = true;
				
			}
			else{
				myButton.interactable = false;
				
			}
		}
	}
	
	void Update () {
	
	}

	/// <summary>
	/// Stores the chosen level as "Levelup", which GameManagerS reads to set enemy totals, and
	/// requests scene 3.
	/// </summary>
	public void BtnControl(int level){
		if(PlayerPrefs.GetInt("sound")==1)
		{
			btnSound.Play();
		}
		Application.LoadLevel (3);
		PlayerPrefs.SetInt ("Levelup", level);

	}

	public void BtnBack(string btnback){
		if(PlayerPrefs.GetInt("sound")==1)
		{
			btnSound.Play();

		}
		if (btnback == "back") {
			Application.LoadLevel (0);
		}
	}
}
