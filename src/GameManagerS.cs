/*
 * Runs the gameplay scene in two modes that share the HUD, the menus and the isGameOver guard. In
 * the targeting mode, Start reads the chosen level and animal from PlayerPrefs, switches on a
 * slice of that animal's prefab array and places the player. Update then counts down the timer and
 * compares targetCounter with the level's target, and hands off to the game-over or level-complete
 * coroutine, each of which opens an entry of menues and freezes time. In the hunting mode,
 * playerPosition sets the enemy total from the "Levelup" preference, and EnemyCount adds kills
 * until that total opens menu 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
 
public class GameManagerS : MonoBehaviour {
	#region for targeting
    /// <summary>
    /// Update counts down only while this is true. Start clears it and the ending branch clears it
    /// again, and nothing in this class sets it true, so another script has to start the countdown.
    /// </summary>
    static public bool isTimer=false;
    /// <summary>
    /// While true, Update starts Wait, which clears it two seconds later.
    /// </summary>
    public bool ishit = false;
    public Text target,timer, hint;
	public string animalName;
	 /// <summary>
	 /// Seconds left in the round, set per level in Start. Reaching 0 or below sends Update to the
	 /// game-over branch.
	 /// </summary>
	 float gameTime;
    /// <summary>
    /// Kills needed for the level, set in Start. Update compares it with the int targetCounter.
    /// </summary>
    private float gameTarget;
	float levelTime;
    /// <summary>
    /// Nothing in this class increments it, and Update only compares it with gameTarget.
    /// </summary>
    public int targetCounter;//kill target animals
    /// <summary>
    /// startPoint and endPoint are inclusive indices into the selected animal's prefab array, for
    /// example 2..4 on level 2, which is three prefabs.
    /// </summary>
    int startPoint;
    int endPoint;
    /// <summary>
    /// isAttack ends the round through the same game-over branch as a timeout.
    /// </summary>
    public bool isAttack, isGameOver, isLevelComplete;
	
    public AudioSource bearAttckSound, boarAttckSound, wolfAttckSound, stagAttckSound, foxAttckSound, lionAttckSound;
	public Image hit;
	public Text myTime;
    // for hunting
    int TotalEnemy;
    public int EnemyCounter;

    public Slider PlayerHealth;
    public Slider EnemyHealth;
	private string timerText = string.Empty ;

    public AudioClip player_die;
    public GameObject player;
    public Text player_health;
    public Text Enemy_health;    
    public Text Total_Enemy;

    #region animal prefabs
    /// <summary>
    /// Each array needs at least endPoint + 1 entries for every level it is used on, so level 8
    /// reads index 10 and needs 11.
    /// </summary>
    public GameObject[] BearLevel;
    public GameObject[] BoarLevel;
    public GameObject[] FoxLevel;
    public GameObject[] LionLevel;
    public GameObject[] StagsLevel;
    public GameObject[] wolfLevel;
    #endregion
    
    /// <summary>
    /// Start indexes this by animal: 0 bear, 1 wolf, 2 boar, 3 stags, 4 fox, 5 lion. playerPosition
    /// reuses entries 3 to 5 for Levelup 3 to 5.
    /// </summary>
    public GameObject[] PlayerPoints;

    /// <summary>
    /// Set only at the end of GameOver, so a later run of that coroutine does nothing.
    /// </summary>
    bool is_die;
    public GameObject player_position_blood;
    public GameObject blood_prefab;
    bool is_blood;
    public GameObject Actionpreset;


    /// <summary>
    /// Starting value that playerPosition writes into the PlayerHealth slider and its label.
    /// </summary>
    public float  health = 50f;

    public static int adshow = 0;
    float milliSeconds; 

#region for menues
    /// <summary>
    /// Indices used here: 0 after a hunting level is won, 2 after a failure, 3 after a targeting
    /// level is completed.
    /// </summary>
    public GameObject[] menues;
    int target_enemy;
#endregion

#region for targeting
public Text objectiveText; 
#endregion

    #endregion





	void Awake()
	{
		
	}
		

		
    void Start()
    {
		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
		Heyzap.HZVideoAd.Fetch();

		GoogleMobileAdsDemoScript.instance.RequestInterstitial();
		isTimer = false;
		player.SetActive (true);
		isGameOver = false;
		isLevelComplete = false;
		
		// Time.timeScale is global and outlives scene loads, and the ending coroutines and menus
		// leave it at 0, so it has to be restored here.
		Time.timeScale = 1;
		targetCounter = 0;
	    player_health.text="100";
		Debug.Log("levelLoAD"+PlayerPrefs.GetInt("LevelLoaded"));
		
		// Any LevelLoaded value outside 1 to 8 leaves gameTime, gameTarget and both points at 0.
		// The first Update with no menu open then takes the game-over branch.
		if(PlayerPrefs.GetInt("LevelLoaded")==1)
		{  
			gameTime = 60;
			startPoint=0;
            endPoint=1;
			gameTarget = 2;
		}
		else if(PlayerPrefs.GetInt("LevelLoaded")==2)
		{ 
			gameTime = 80;
			startPoint=2;
            endPoint=4;
			gameTarget = 3;
		}
        else if(PlayerPrefs.GetInt("LevelLoaded")==3)
		{
			gameTime = 80;
			startPoint=3;
			endPoint=6;
			gameTarget = 4;
		}
		else if(PlayerPrefs.GetInt("LevelLoaded")==4)
		{
			gameTime = 90;
			startPoint=1;
			endPoint=4;
			gameTarget = 3;
		}
        else if(PlayerPrefs.GetInt("LevelLoaded")==5)
		{
			gameTime = 130;
			startPoint=4;
			endPoint=7;
			gameTarget = 4;
		}
        else if(PlayerPrefs.GetInt("LevelLoaded")==6)
		{
			gameTime = 130;
			startPoint=2;
			endPoint=6;
			gameTarget = 5;
		}
        else if(PlayerPrefs.GetInt("LevelLoaded")==7)
		{
			gameTime = 130;
			startPoint=3;
			endPoint=8;
			gameTarget = 5;
		}
        else if(PlayerPrefs.GetInt("LevelLoaded")==8)
		{

			gameTime = 140;
			startPoint=5;
			endPoint=10;
			gameTarget = 6;
		}

		// An unrecognised animal string leaves animalName unset, activates no prefabs and leaves
		// the player where it is.
		if(PlayerPrefs.GetString("SelectAnimal")=="bear")
		{
			animalName="bear";
			// The loop spawns endPoint - startPoint + 1 animals; on level 5 that is indices 4 to
			// 7, four animals for a target of 4.
			for (int i=startPoint; i<=endPoint; i++)
			{
				BearLevel[i].SetActive (true);
			}

			player.transform.position= new Vector3(PlayerPoints[0].transform.position.x, PlayerPoints[0].transform.position.y, PlayerPoints[0].transform.position.z);
		}
		else if (PlayerPrefs.GetString ("SelectAnimal") == "wolf") 
		{
			animalName="wolf";
			for (int i=startPoint; i<=endPoint; i++)
			{
				wolfLevel[i].SetActive (true);
			}
			player.transform.position= new Vector3(PlayerPoints[1].transform.position.x, PlayerPoints[1].transform.position.y, PlayerPoints[1].transform.position.z);
		}
		else if (PlayerPrefs.GetString ("SelectAnimal") == "boar") 
		{
			animalName="boar";
			for (int i=startPoint; i<=endPoint; i++)
			{
				BoarLevel[i].SetActive (true);
			}
			player.transform.position= new Vector3(PlayerPoints[2].transform.position.x, PlayerPoints[2].transform.position.y, PlayerPoints[2].transform.position.z);
		}
		else if (PlayerPrefs.GetString ("SelectAnimal") == "stags") 
		{
			animalName="stags";
			for (int i=startPoint; i<=endPoint; i++)
			{
				StagsLevel[i].SetActive (true);
			}
			player.transform.position= new Vector3(PlayerPoints[3].transform.position.x, PlayerPoints[3].transform.position.y, PlayerPoints[3].transform.position.z);
		}
		else if (PlayerPrefs.GetString ("SelectAnimal") == "fox") 
		{
			animalName="fox";
			for (int i=startPoint; i<=endPoint; i++)
			{
				FoxLevel[i].SetActive (true);
			}
			player.transform.position= new Vector3(PlayerPoints[4].transform.position.x, PlayerPoints[4].transform.position.y, PlayerPoints[4].transform.position.z);
		}
		else if (PlayerPrefs.GetString ("SelectAnimal") == "lion") 
		{
			animalName="lion";
			for (int i=startPoint; i<=endPoint; i++)
			{
				LionLevel[i].SetActive (true);
			}
			player.transform.position= new Vector3(PlayerPoints[5].transform.position.x, PlayerPoints[5].transform.position.y, PlayerPoints[5].transform.position.z);
		}
		
		// For example "Hunt 3 wolf " on level 2 with the wolf selected.
		objectiveText.text = "Hunt "+gameTarget+" "+animalName+" ";
		// The first Update replaces this with the "count / target" form.
		target.text = " " + gameTarget;

		
		AppLovin.PreloadInterstitial ();
	
    }
	void Update(){
		// Escape quits only when a MainMenu object exists or the MainMenu scene is loaded.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(GameObject.Find("MainMenu") || Application.loadedLevelName=="MainMenu")
			{
				Application.Quit();
			}
		}

       target.text =  targetCounter + " / " +gameTarget;
       
		// The minutes and seconds come from the value before this frame's subtraction. 80 seconds
		// shows 01:20, and 59.5 shows 00:59.
		if (gameTime >= 0 && isTimer){
              int mins = Mathf.FloorToInt(gameTime/60f);
              int secs = Mathf.FloorToInt(gameTime - (mins * 60));
              gameTime -= Time.deltaTime;
              timerText = string.Format("{00:00}:{01:00}", mins, secs);
              timer.text = timerText;
        }
        
		if(ishit){
            StartCoroutine(Wait());
        }

        
		// GameObject.Find sees only active objects, so while a pause, complete or fail menu is
		// open, Update returns here. That also skips the completion check below until the menu
		// closes.
		if((gameTime <=0 || isAttack) && isGameOver == false){
			if(GameObject.Find("Pause_Menu") || GameObject.Find("LevelComplete_Menu") || GameObject.Find("LevelFail_Menu") || isGameOver == true)
			{
					return;
			}
			isTimer = false;

			 if(isGameOver == true){
				return;
			}
			// isGameOver is set in the same frame so that later frames never start the coroutine
			// again.
			TimerGameOver();
            isGameOver = true;
        }
        
		// Completion needs targetCounter to equal gameTarget exactly. For example, 3 kills against
		// a target of 3.0 passes.
		if((targetCounter == gameTarget) && isGameOver == false){
               if(GameObject.Find("Pause_Menu") || GameObject.Find("LevelComplete_Menu") || GameObject.Find("LevelFail_Menu") || isLevelComplete == true)
               {
                       return;
                }
              
			 if(isGameOver == true){
				return;
			}
			 Debug.Log(targetCounter + "targetcounter_");
				Debug.Log(gameTarget + "GameTarget_");
				
              // isLevelComplete makes later frames return early from this branch.
              isLevelComplete = true;
              GameComplete();
              isGameOver = true;
        }
    }


    #region for targeting
    IEnumerator Wait(){
        yield return new WaitForSeconds(2);
        ishit = false;
    }
    IEnumerator WaitHint()
    {
        yield return new WaitForSeconds(2);
        ishit = false;
    }
    /// <summary>
    /// Opens menu 2 about 2.2 seconds later, then freezes time.
    /// </summary>
    IEnumerator WaitGameOver() {
        yield return new WaitForSeconds(0.2f);
        Debug.Log("gameover1");
        yield return new WaitForSeconds(2);
        Time.timeScale=0;
        LoadMenu(2);
    }
    /// <summary>
    /// Records the next level for the selected animal as unlocked. For example, the wolf finishing
    /// level 2 sets "wolf_Level_3" to 1, which LevelSelectionManager checks to enable that button.
    /// It then shows ads and, a second later, opens menu 3.
    /// </summary>
    IEnumerator WaitLevelComplete()
    {

        Debug.Log("levelllllll"+PlayerPrefs.GetInt(PlayerPrefs.GetInt("SelectAnimal") + "_Level"));
       

        yield return new WaitForSeconds(2f);
        PlayerPrefs.SetInt(PlayerPrefs.GetString("SelectAnimal") + "_Level_" + (PlayerPrefs.GetInt("LevelLoaded") + 1), 1);
        Debug.Log("ccc = " + PlayerPrefs.GetInt(PlayerPrefs.GetString("SelectAnimal") + "_Level_" + (PlayerPrefs.GetInt("LevelLoaded") + 1)));

        GoogleMobileAdsDemoScript.instance.ShowNativeExpressAdViewLarge(); 
        GoogleMobileAdsDemoScript.instance.ShowNativeExpressAdViewSmall();  
        GoogleMobileAdsDemoScript.instance.ShowInterstitial();
        yield return new WaitForSeconds(1f);

        

        LoadMenu(3);

        // Time is frozen only after the last wait, because WaitForSeconds counts scaled time and
        // would never finish at a timeScale of 0.
        Time.timeScale = 0;
    }
    public void GameComplete()
    {
        StartCoroutine(WaitLevelComplete());
    }
    public void TimerGameOver(){
         StartCoroutine(GameOver());
    }
    /// <summary>
    /// A timeout plays the player_die clip, and any other ending plays the selected animal's attack
    /// sound. One video or interstitial ad is shown, the fail menu opens, and time freezes half a
    /// second later.
    /// </summary>
    IEnumerator GameOver() {
        Actionpreset.SetActive(false);

        if (!is_die)
        {
            if (gameTime <= 0)
            {
                GetComponent<AudioSource>().PlayOneShot(player_die);
                yield return new WaitForSeconds(0.2f);
            }
			else
			{Debug.Log("Sound");
				if(PlayerPrefs.GetString("SelectAnimal")=="stags")
				{
					animalName="stags";
					stagAttckSound.Play();
						
				}
				else if(PlayerPrefs.GetString("SelectAnimal")=="bear")
				{
					animalName="bear";
					Debug.Log("BearSound");
					bearAttckSound.Play();
				}
				else if(PlayerPrefs.GetString("SelectAnimal")=="boar")
				{
					animalName="boar";
					boarAttckSound.Play();
				}
				else if(PlayerPrefs.GetString("SelectAnimal")=="wolf")
				{
					animalName="wolf";
					wolfAttckSound.Play();
				}
				else if(PlayerPrefs.GetString("SelectAnimal")=="fox")
				{
					animalName="fox";
					foxAttckSound.Play();
				}
				else if(PlayerPrefs.GetString("SelectAnimal")=="lion")
				{
					animalName="lion";
					lionAttckSound.Play();
				}
				
			}

             // At most one of the two ads is shown: the video if it is ready, otherwise a
             // preloaded interstitial.
             if(Heyzap.HZVideoAd.IsAvailable()){
				Heyzap.HZVideoAd.Show();
			}	
			else if (AppLovin.HasPreloadedInterstitial()) {
				AppLovin.ShowInterstitial ();
			}
			yield return new WaitForSeconds(1f);
            LoadMenu(2);
			GoogleMobileAdsDemoScript.instance.ShowNativeExpressAdViewLarge(); 
			GoogleMobileAdsDemoScript.instance.ShowNativeExpressAdViewSmall();  
				
				
			yield return new WaitForSeconds(.5f);
			Time.timeScale=0;
			// Marks the ending as done so that another GameOver run skips the whole body.
			is_die = true;
        }

    }
   
    #endregion
    #region for menues
    /// <summary>
    /// Hides Actionpreset and activates the menu at index together with all of its children.
    /// </summary>
    public void LoadMenu(int index)
    {
        Actionpreset.SetActive(false);
        menues[index].SetActiveRecursively(true);
    }
    /// <summary>
    /// Actionpreset comes back either way. Time resumes only if no pause, complete or fail menu is
    /// still active, so closing one menu while another is open keeps the game frozen.
    /// </summary>
    public void UnLoadMenu(int index)
    {
        menues[index].SetActiveRecursively(false);
        if(GameObject.Find("Pause_Menu") || GameObject.Find("LevelComplete_Menu") || GameObject.Find("LevelFail_Menu"))
        {
            Actionpreset.SetActive(true);
            menues[index].SetActiveRecursively(false);
        }
        else
        {
            Actionpreset.SetActive(true);
            menues[index].SetActiveRecursively(false);
            Time.timeScale = 1;
        }
        
    }
    #endregion
    #region for hunting
    /// <summary>
    /// Each call adds enemy to the kill count and takes the same amount off the EnemyHealth slider.
    /// The required total per Levelup is 5 for 0, 7 for 1 to 3, 10 for 4 to 7 and 13 for 8,
    /// matching the totals set in playerPosition. Only an exact match resets the count and opens
    /// menu 0 three seconds later; with Levelup 1, the seventh single kill does it.
    /// </summary>
    public void EnemyCount(int enemy)
    {
        EnemyCounter += enemy;
        Enemy_health.text = EnemyCounter.ToString();
        EnemyHealth.value -= enemy;
        Debug.Log("EnemyCounter == " + EnemyCounter);

        
        if (PlayerPrefs.GetInt("Levelup") == 0)
        {
			if (EnemyCounter == 5)
			{
				EnemyCounter = 0;
					
					Debug.Log(PlayerPrefs.GetInt("Level"));
				PlayerPrefSet();
					Debug.Log(PlayerPrefs.GetInt("Level"));
				StartCoroutine(Menu());
				
			}
		}
        else if(PlayerPrefs.GetInt("Levelup") == 1)
        {
			if (EnemyCounter == 7)
			{
				EnemyCounter = 0;
				PlayerPrefSet();
				StartCoroutine(Menu());
				
			}
		}
        else if (PlayerPrefs.GetInt("Levelup") == 2)
        {
			if (EnemyCounter == 7)
			{
				EnemyCounter = 0;
				PlayerPrefSet();
				StartCoroutine(Menu());
				
			}
		}
       else if (PlayerPrefs.GetInt("Levelup") == 3)
        {
			if (EnemyCounter == 7)
			{
				EnemyCounter = 0;
				PlayerPrefSet();
				StartCoroutine(Menu());
				
			}
		}
       else if (PlayerPrefs.GetInt("Levelup") == 4)
        {
			if (EnemyCounter == 10)
			{
				EnemyCounter = 0;
				PlayerPrefSet();
				StartCoroutine(Menu());
				
			}
		}
       else if (PlayerPrefs.GetInt("Levelup") == 5)
        {
			if (EnemyCounter == 10)
			{
				EnemyCounter = 0;
				PlayerPrefSet();
				StartCoroutine(Menu());
				
			}
		}
       else if (PlayerPrefs.GetInt("Levelup") == 6)
        {
			if (EnemyCounter == 10)
			{
				EnemyCounter = 0;
				PlayerPrefSet();
				StartCoroutine(Menu());
				
			}
		}
       else if (PlayerPrefs.GetInt("Levelup") == 7)
        {
			if (EnemyCounter == 10)
			{
				EnemyCounter = 0;
				PlayerPrefSet();
				StartCoroutine(Menu());
				
			}
		}
        
		else if (PlayerPrefs.GetInt("Levelup") == 8)
        {
			if (EnemyCounter == 13)
			{
				EnemyCounter = 0;
				PlayerPrefSet();
				StartCoroutine(Menu());
				
			}
		}

    }

    /// <summary>
    /// Raises "Level" by one only when it is exactly 2 above "Levelup". For example, Levelup 3 with
    /// Level 5 gives 6. LevelComplete enables the buttons whose number is below Level.
    /// </summary>
    private void PlayerPrefSet()
    {
        if (PlayerPrefs.GetInt("Levelup") < PlayerPrefs.GetInt("Level"))
            if (PlayerPrefs.GetInt("Level") - PlayerPrefs.GetInt("Levelup") == 2)
            {
                PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            }
    }

    /// <summary>
    /// Waits three seconds of scaled time before opening menu 0, and freezes time only after that.
    /// </summary>
    IEnumerator Menu()
    {
        
        yield return new WaitForSeconds(3);
        LoadMenu(0);
        Time.timeScale = 0;
       
    }
    /// <summary>
    /// Activates the player and sets the enemy total and the EnemyHealth slider from "Levelup".
    /// Levels 3 to 5 also move the player to PlayerPoints 3 to 5. Any other Levelup value leaves
    /// the enemy values as they were, but player health is always reset to health.
    /// </summary>
    public void playerPosition()
    {
        player.SetActive(true);
        if (PlayerPrefs.GetInt("Levelup") == 0)
        {
            target_enemy = 5;
            Total_Enemy.text = target_enemy.ToString();
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;
        }
        if (PlayerPrefs.GetInt("Levelup") == 1)
        {
            target_enemy = 7;
            Total_Enemy.text = target_enemy.ToString();
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;
        }
        else if (PlayerPrefs.GetInt("Levelup") == 2)
        {
            target_enemy = 7;
            Total_Enemy.text = target_enemy.ToString();
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;

        }
        else if (PlayerPrefs.GetInt("Levelup") == 3) {


            target_enemy = 7;
            Total_Enemy.text = target_enemy.ToString();
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;

            player.transform.position = new Vector3(PlayerPoints[3].transform.position.x, PlayerPoints[3].transform.position.y, PlayerPoints[3].transform.position.z);

        }
      else if (PlayerPrefs.GetInt("Levelup") == 4)
        {
			target_enemy = 10;
            Total_Enemy.text = target_enemy.ToString();
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;
			player.transform.position = new Vector3(PlayerPoints[4].transform.position.x, PlayerPoints[4].transform.position.y, PlayerPoints[4].transform.position.z);


        }
      else if (PlayerPrefs.GetInt("Levelup") == 5)
        {
			target_enemy = 10;
            Total_Enemy.text = target_enemy.ToString();
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;
			player.transform.position = new Vector3(PlayerPoints[5].transform.position.x, PlayerPoints[5].transform.position.y, PlayerPoints[5].transform.position.z);


        }
      else if (PlayerPrefs.GetInt("Levelup") == 6)
        {
			target_enemy = 10;
            Total_Enemy.text = target_enemy.ToString();
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;

        }
      else if (PlayerPrefs.GetInt("Levelup") == 7)
        {
			target_enemy = 10;
            Total_Enemy.text = target_enemy.ToString();
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;

        }
      else if (PlayerPrefs.GetInt("Levelup") == 8)
        {
			target_enemy = 13;
            Total_Enemy.text = target_enemy.ToString();
            EnemyHealth.maxValue = target_enemy;
            EnemyHealth.value = target_enemy;

        }
        PlayerHealth.maxValue = health;
		player_health.text = health.ToString();
        PlayerHealth.value = health;
    }

    #endregion

    #region for targeting
    /// <summary>
    /// Only writes log messages, and an extra one when the GamePlay scene is loaded.
    /// </summary>
    public void ObjectiveText() {
		Debug.Log("AnimalText_");
		if(Application.loadedLevelName=="GamePlay")
        {
			Debug.Log("Animal");
        	
        }
		
    }
    #endregion
}
