// Tests of what the scripts in src/ do, then the rules they rest on; all through the player's scenes.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The tests share static state (PlayerPrefs, Time, the loaded scene), which is why parallel runs
/// are disabled above. xUnit builds a new instance per test, so the constructor clears prefs,
/// resets time and captures the console before every test.
/// </summary>
public class ScriptTests : IDisposable {
	/// <summary>
	/// Holds the real console so Dispose can restore it after each test's capture.
	/// </summary>
	static readonly TextWriter stdout = Console.Out;
	readonly StringWriter output = new StringWriter ();

	public ScriptTests () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Console.SetOut (output);
	}
	public void Dispose () { Console.SetOut (stdout); }

	/// <summary>
	/// Rounds seconds to frames the same way the player's wait command does, so Wait(2.5f) runs 25
	/// frames.
	/// </summary>
	static void Wait (float seconds) {
		for (int n = (int)Math.Round (seconds * 10); n > 0; n--) Engine.Frame (0.1f);
	}
	static void Click (string name) {
		GameObject.Find (name).GetComponent<Button> ().Click ();
		Engine.Frame (0.1f);
	}
	/// <summary>
	/// GameObject.Find skips inactive objects, so this reports whether an object is visible.
	/// </summary>
	static bool Shown (string name) { return GameObject.Find (name) != null; }
	static T Get<T> (string name) where T : Component { return GameObject.Find (name).GetComponent<T> (); }

	/// <summary>
	/// Play followed by 2.5 s is 26 frames, one more than the 25 the panel needs to appear.
	/// </summary>
	static void OpenAnimalPanel (string animal) {
		PlayerPrefs.SetString ("SelectAnimal", animal);
		Scenes.Load ("LiveMainMenu");
		Click ("play");
		Wait (2.5f);
	}
	/// <summary>
	/// The animal and level are saved before the load, so the round reads them on its first frame.
	/// </summary>
	static GameManagerS Round (string scene, string animal, int level) {
		PlayerPrefs.SetString ("SelectAnimal", animal);
		PlayerPrefs.SetInt ("LevelLoaded", level);
		Scenes.Load (scene);
		return Get<GameManagerS> ("GameManager");
	}

	[Fact]
	public void MainMenuOpensWithSoundOnAtFirstLaunch () {
		Scenes.Load ("0");
		// On first launch the prefs are empty, so the menu writes its defaults.
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Start Sound First"));
		Assert.Equal (5f, PlayerPrefs.GetFloat ("sensivity"));
		Assert.True (Get<Toggle> ("Sounds").isOn);
		Assert.Contains ("Play Music", output.ToString ());
	}

	[Fact]
	public void MainMenuKeepsTheSavedSoundAndSensitivity () {
		// With "Start Sound First" already set, sound keeps its unset value 0, so the toggle is
		// off and music does not play.
		PlayerPrefs.SetInt ("Start Sound First", 1);
		PlayerPrefs.SetFloat ("sensivity", 2f);
		Scenes.Load ("0");
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Assert.Equal (2f, PlayerPrefs.GetFloat ("sensivity"));
		Assert.False (Get<Toggle> ("Sounds").isOn);
		Assert.DoesNotContain ("Play Music", output.ToString ());
	}

	[Fact]
	public void PlayShowsLoadingThenTheAnimalPanel () {
		Scenes.Load ("0");
		Click ("play");
		Assert.Contains ("Play ButtonSound", output.ToString ());
		Assert.True (Shown ("loading"));
		// With the click's own frame, 2.3 s makes 24 frames: not yet shown. The panel appears on
		// the 25th.
		Wait (2.3f);
		Assert.False (Shown ("SelectAnimalPanel"));
		Wait (0.1f);
		Assert.True (Shown ("SelectAnimalPanel"));
		Assert.False (Shown ("loading"));
		Click ("privacy");
		Assert.Contains ("OpenURL http://www.studio.example/privacy.html", output.ToString ());
		Click ("store");
		Assert.Contains ("'Shop' couldn't be loaded", output.ToString ());
		// The store scene cannot be loaded, so scene 0 stays current.
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void ButtonSoundsPlayOnlyWithSoundOnButSettingAlways () {
		// Sound stays off here, so only setting plays its click.
		PlayerPrefs.SetInt ("Start Sound First", 1);
		Scenes.Load ("0");
		Click ("rate");
		Assert.DoesNotContain ("Play ButtonSound", output.ToString ());
		Click ("setting");
		Assert.Contains ("Play ButtonSound", output.ToString ());
	}

	[Fact]
	public void SoundToggleSavesAndPlaysOrStopsMusic () {
		Scenes.Load ("0");
		Get<Toggle> ("Sounds").Click ();
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		// EndsWith checks that the line printed last is the music change.
		Assert.EndsWith ("Stop Music" + Environment.NewLine, output.ToString ());
		Get<Toggle> ("Sounds").Click ();
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Assert.EndsWith ("Play Music" + Environment.NewLine, output.ToString ());
	}

	[Fact]
	public void EscapeQuitsOnlyWhereTheMainMenuIsOpen () {
		// Counts quits through the event and removes the handler afterwards so later tests are
		// unaffected.
		int quits = 0;
		Action quit = () => quits++;
		Application.quitting += quit;
		Round ("GamePlay", "wolf", 1);
		Input.Press (KeyCode.Escape);
		Wait (0.2f);
		Assert.Equal (0, quits);
		Scenes.Load ("0");
		Input.Press (KeyCode.Escape);
		Wait (0.2f);
		Application.quitting -= quit;
		Assert.Equal (1, quits);
	}

	[Fact]
	public void LevelButtonsShowTheSelectedAnimalsUnlockedLevels () {
		// Unlock keys are per animal, so the bear key has no effect on the wolf panel; opening the
		// panel also saves level 1 as unlocked.
		PlayerPrefs.SetInt ("wolf_Level_3", 1);
		PlayerPrefs.SetInt ("bear_Level_2", 1);
		OpenAnimalPanel ("wolf");
		Assert.True (Get<Button> ("1").interactable);
		Assert.False (Get<Button> ("2").interactable);
		Assert.True (Get<Button> ("3").interactable);
		Assert.Equal (1, PlayerPrefs.GetInt ("wolf_Level_1"));
	}

	[Fact]
	public void ChoosingALevelSavesItAndOpensTheLoadingPanel () {
		OpenAnimalPanel ("boar");
		Click ("1");
		Assert.Contains ("Play ClickSound", output.ToString ());
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelLoaded"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelLoadedboar"));
		// The level loader shows at once; the click frame plus 3.3 s is 34 frames, and the
		// LoadingPanel appears on the 35th.
		Assert.True (Shown ("level loading"));
		Wait (3.3f);
		Assert.False (Shown ("LoadingPanel"));
		Wait (0.1f);
		Assert.True (Shown ("LoadingPanel"));
		Assert.False (Shown ("level loading"));
	}

	[Fact]
	public void BackReloadsTheMainMenu () {
		OpenAnimalPanel ("fox");
		Click ("back");
		Assert.Equal ("LiveMainMenu", Application.loadedLevelName);
		Assert.False (Shown ("SelectAnimalPanel"));
		Assert.True (Shown ("MainMenu"));
	}

	[Fact]
	public void HuntRoundBeginsWithTheLevelsGoalAndAnimals () {
		var gm = Round ("GamePlay", "wolf", 3);
		// Level 3 sets a goal of 4 and shows wolf 3 to wolf 6; the objective text ends in a space.
		Assert.Equal ("Hunt 4 wolf ", Get<Text> ("objectiveText").text);
		Assert.Equal ("0 / 4", Get<Text> ("target").text);
		Assert.False (Shown ("wolf 2"));
		Assert.True (Shown ("wolf 3") && Shown ("wolf 6"));
		Assert.False (Shown ("wolf 7") || Shown ("bear 3"));
		// The player is moved to the wolf's point, index 1.
		Assert.Equal (gm.PlayerPoints [1].transform.position, gm.player.transform.position);
	}

	[Fact]
	public void LevelTableCoversLevelEightAndNothingOutsideOneToEight () {
		Round ("GamePlay", "lion", 8);
		Assert.Equal ("Hunt 6 lion ", Get<Text> ("objectiveText").text);
		Assert.True (Shown ("lion 5") && Shown ("lion 10"));
		Assert.False (Shown ("lion 4"));
		// Level 9 lies outside the table, giving a goal of 0 and showing only the animal's object
		// 0.
		Round ("GamePlay", "fox", 9);
		Assert.Equal ("Hunt 0 fox ", Get<Text> ("objectiveText").text);
		Assert.True (Shown ("fox 0"));
		Assert.False (Shown ("fox 1"));
	}

	[Fact]
	public void TimerCountsDownOnlyWhileIsTimer () {
		Round ("GamePlay", "boar", 2);
		Wait (0.5f);
		Assert.Equal ("", Get<Text> ("timer").text);
		GameManagerS.isTimer = true;
		Wait (0.1f);
		Assert.Equal ("01:20", Get<Text> ("timer").text);
		Wait (1.5f);
		Assert.Equal ("01:18", Get<Text> ("timer").text);
	}

	[Fact]
	public void ReachingTheGoalUnlocksTheNextLevelThenOpensCompleteAndFreezes () {
		var gm = Round ("GamePlay", "wolf", 1);
		// A counter of 2 meets the level 1 goal: the next level unlocks between 2.0 and 2.2 s, and
		// about a second later the complete menu opens and time stops.
		gm.targetCounter = 2;
		Wait (2f);
		Assert.Equal (0, PlayerPrefs.GetInt ("wolf_Level_2"));
		Wait (0.2f);
		Assert.Equal (1, PlayerPrefs.GetInt ("wolf_Level_2"));
		Assert.False (Shown ("LevelComplete_Menu"));
		Assert.Equal (1, Time.timeScale);
		Wait (1f);
		Assert.True (Shown ("LevelComplete_Menu"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void AnAttackPlaysItsSoundThenOpensFailAndFreezes () {
		var gm = Round ("GamePlay", "stags", 1);
		// The attack sound plays on the next frame; the fail menu opens between 1.0 and 1.2 s, and
		// time stops within half a second after that.
		gm.isAttack = true;
		Wait (0.1f);
		Assert.Contains ("Play stags attack", output.ToString ());
		Assert.False (Shown ("Actionpreset"));
		Wait (0.9f);
		Assert.False (Shown ("LevelFail_Menu"));
		Wait (0.2f);
		Assert.True (Shown ("LevelFail_Menu"));
		Assert.Equal (1, Time.timeScale);
		Wait (0.5f);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void TimeOutPlaysTheDieSoundAndALossWaitsForAnOpenMenu () {
		Round ("GamePlay", "bear", 0);
		Assert.Contains ("PlayOneShot GameManager player_die", output.ToString ());
		Assert.DoesNotContain ("bear attack", output.ToString ());
		var gm = Round ("GamePlay", "bear", 1);
		// While the pause menu is open the fail menu waits, and it opens within 1.2 s of the pause
		// menu closing.
		gm.LoadMenu (1);
		gm.isAttack = true;
		Wait (2f);
		Assert.False (Shown ("LevelFail_Menu"));
		gm.UnLoadMenu (1);
		Wait (1.2f);
		Assert.True (Shown ("LevelFail_Menu"));
	}

	[Fact]
	public void ClosingAMenuResumesTimeOnlyWhenNoOtherIsOpen () {
		var gm = Round ("GamePlay", "fox", 1);
		gm.LoadMenu (1);
		Assert.True (Shown ("Pause_Menu"));
		Assert.False (Shown ("Actionpreset"));
		gm.LoadMenu (3);
		// Time is stopped by hand so the test can check that closing menu 1 leaves it at 0 while
		// menu 3 is still open.
		Time.timeScale = 0;
		gm.UnLoadMenu (1);
		Assert.False (Shown ("Pause_Menu"));
		Assert.True (Shown ("Actionpreset"));
		Assert.Equal (0, Time.timeScale);
		gm.UnLoadMenu (3);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void HuntingLevelButtonsUnlockBelowLevel () {
		// With no saved Level the scene stores 2; a button is interactable only below Level, so 1
		// is on and 2 is off.
		Scenes.Load ("HuntLevels");
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
		Assert.True (Get<Button> ("1").interactable);
		Assert.False (Get<Button> ("2").interactable);
		PlayerPrefs.SetInt ("Level", 5);
		Scenes.Load ("HuntLevels");
		Assert.True (Get<Button> ("4").interactable);
		Assert.False (Get<Button> ("5").interactable);
	}

	[Fact]
	public void HuntingLevelLoadsTheHuntAndBackLoadsTheMenu () {
		Scenes.Load ("HuntLevels");
		// Button 2 is not interactable, so clicking it leaves scene 2 loaded; button 1 then loads
		// Hunting and saves Levelup 1.
		Click ("2");
		Assert.Equal (2, Application.loadedLevel);
		Click ("1");
		Assert.Equal ("Hunting", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("Levelup"));
		Scenes.Load ("HuntLevels");
		Click ("back");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void HuntingLevelSetsTheEnemyGoalAndPlayerHealth () {
		PlayerPrefs.SetInt ("Levelup", 4);
		var gm = Round ("Hunting", "", 1);
		// playerPosition is called directly to apply the Levelup 4 values: 10 enemies, player
		// health 50 and PlayerPoints[4].
		gm.playerPosition ();
		Assert.Equal ("10", Get<Text> ("Total_Enemy").text);
		Assert.Equal (10, gm.EnemyHealth.maxValue);
		Assert.Equal (10, gm.EnemyHealth.value);
		Assert.Equal ("50", Get<Text> ("player_health").text);
		Assert.Equal (50, gm.PlayerHealth.value);
		Assert.Equal (gm.PlayerPoints [4].transform.position, gm.player.transform.position);
	}

	[Fact]
	public void HuntingKillsAtTheGoalRaiseLevelThenOpenTheMenu () {
		PlayerPrefs.SetInt ("Level", 2);
		var gm = Round ("Hunting", "", 1);
		gm.playerPosition ();
		// With Levelup unset, Level 2 is exactly two above it; kills of 4 then 1 reach the goal,
		// so the counter resets and Level rises to 3.
		gm.EnemyCount (4);
		Assert.Equal ("4", Get<Text> ("Enemy_health").text);
		Assert.Equal (1, gm.EnemyHealth.value);
		gm.EnemyCount (1);
		Assert.Equal (0, gm.EnemyCounter);
		Assert.Equal (3, PlayerPrefs.GetInt ("Level"));
		// EnemyCount runs no frame: the menu is still closed after 29 frames and open after 31.
		Wait (2.9f);
		Assert.False (Shown ("Menu"));
		Wait (0.2f);
		Assert.True (Shown ("Menu"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void LevelRisesOnlyWhenTwoAboveLevelup () {
		// Level 5 is not two above the unset Levelup, so reaching the goal leaves it at 5.
		PlayerPrefs.SetInt ("Level", 5);
		var gm = Round ("Hunting", "", 1);
		gm.EnemyCount (5);
		Assert.Equal (0, gm.EnemyCounter);
		Assert.Equal (5, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void GameStartShowsTheCurrentAnimalsAreaAndChangesIt () {
		// The saved currentAnimal 2 picks which area GameStart shows; ChangeLevel(3) then swaps it
		// for area 3.
		PlayerPrefs.SetInt ("currentAnimal", 2);
		Round ("GamePlay", "wolf", 1);
		Assert.True (Shown ("Level 2"));
		Assert.False (Shown ("Level 0"));
		Get<GameStart> ("GameStart").ChangeLevel (3);
		Assert.False (Shown ("Level 2"));
		Assert.True (Shown ("Level 3"));
	}
}
