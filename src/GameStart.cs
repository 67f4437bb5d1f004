/*
 * Activates the Levels entry indexed by the saved "currentAnimal" value. ChangeLevel switches off
 * entry level - 1 and switches on entry level.
 */
using UnityEngine;

public class GameStart : MonoBehaviour {
	public GameObject[] Levels;
	void Awake (){
		Levels [PlayerPrefs.GetInt ("currentAnimal")].SetActive (true);
	}
	void Start () {
		
	
	}

	public void ChangeLevel(int level){
		Levels [level - 1].SetActive (false);
		Levels [level].SetActive (true);
		Start ();
	}
}
