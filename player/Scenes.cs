// The player's build list and scenes, built in code with the real scripts wired as the scenes
// expect (no scene files, no art). The player and the tests load scenes through here.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// The order fixes each animal's index, which Hunt uses for points, attack sounds and level
	/// objects; wolf is 1, so its point is PlayerPoints[1].
	/// </summary>
	static readonly string[] animals = { "bear", "wolf", "boar", "stags", "fox", "lion" };

	/// <summary>
	/// A static constructor runs before Scenes is first used, so the build list and the Build
	/// callback exist before any Load.
	/// </summary>
	static Scenes () {
		// Build indexes are 0 LiveMainMenu, 1 GamePlay, 2 HuntLevels and 3 Hunting.
		SceneManager.buildList = new[] { "LiveMainMenu", "GamePlay", "HuntLevels", "Hunting" };
		SceneManager.build = Build;
	}

	// Loads a scene by name or index at once, then runs one frame of 0.1 s.
	public static void Load (string scene) {
		// A number selects by build index and any other text by name, so "0" and "LiveMainMenu"
		// load the same scene.
		if (int.TryParse (scene, out int index)) SceneManager.LoadScene (index);
		else SceneManager.LoadScene (scene);
		SceneManager.LoadPending ();
		Engine.Frame (0.1f);
	}

	static void Build (int index) {
		// Every scene except HuntLevels gets an adMob object carrying the ad script.
		if (index != 2) Make ("adMob").AddComponent<GoogleMobileAdsDemoScript> ();
		// Indexes 1 and 3 both fall through to Hunt.
		if (index == 0) MainMenu ();
		else if (index == 2) HuntLevels ();
		else Hunt ();
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		var g = new GameObject (name);
		if (parent) g.transform.parent = parent.transform;
		// Objects created inactive start hidden; this is how the panels and menus begin closed.
		g.SetActive (active);
		return g;
	}

	static Button MakeButton (string name, GameObject parent, Action click) {
		var button = Make (name, parent).AddComponent<Button> ();
		button.onClick.AddListener (click);
		return button;
	}

	static void MainMenu () {
		var menu = Make ("MenuManager").AddComponent<MenuManager> ();
		menu.Sounds = Make ("Sounds").AddComponent<Toggle> ();
		// The listener ignores the new value and just calls ToggleSound on each change.
		menu.Sounds.onValueChanged.AddListener (on => menu.ToggleSound ());
		menu.Musix = Make ("Music").AddComponent<AudioSource> ();
		menu.btnSound = Make ("ButtonSound").AddComponent<AudioSource> ();
		menu.loading = Make ("loading", null, false);
		var main = Make ("MainMenu");
		foreach (var name in new[] { "play", "rate", "more", "privacy", "store", "setting" }) {
			// Each foreach iteration has its own name variable, so every button passes its own
			// label.
			MakeButton (name, main, () => menu.MenuBtnManager (name));
		}

		var panel = menu.SelectAnimalPanel = Make ("SelectAnimalPanel", null, false);
		var click = Make ("ClickSound", panel).AddComponent<AudioSource> ();
		var loadingPanel = Make ("LoadingPanel", panel, false);
		var loading = Make ("level loading", panel, false);
		// Every LevelSelectionManager made here shares the single click sound and both loading
		// objects.
		Func<GameObject, LevelSelectionManager> levels = g => {
			var l = g.AddComponent<LevelSelectionManager> ();
			l.btnclick = click;
			l.LoadingPanel = loadingPanel;
			l.loading = loading;
			return l;
		};
		// The panel's own manager handles the back button.
		var back = levels (panel);
		for (int n = 1; n <= 8; n++) {
			// Copies n so each closure keeps its own level. l is declared before it is assigned so
			// the click lambda can reach the manager on its own button, which is set before any
			// click can happen.
			int level = n;
			LevelSelectionManager l = null;
			l = levels (MakeButton (n.ToString (), panel, () => l.BtnControl (level)).gameObject);
		}
		MakeButton ("back", panel, () => back.BtnBack ("back"));
	}

	static void HuntLevels () {
		var click = Make ("ClickSound").AddComponent<AudioSource> ();
		// Nine buttons, named "0" to "8", each with its own LevelComplete and the shared click
		// sound.
		for (int n = 0; n <= 8; n++) {
			int level = n;
			LevelComplete l = null;
			l = MakeButton (n.ToString (), null, () => l.BtnControl (level)).gameObject.AddComponent<LevelComplete> ();
			l.btnSound = click;
		}
		var back = Make ("HuntLevelsManager").AddComponent<LevelComplete> ();
		back.btnSound = click;
		MakeButton ("back", null, () => back.BtnBack ("back"));
	}

	// GamePlay and Hunting are built alike.
	static void Hunt () {
		var gm = Make ("GameManager").AddComponent<GameManagerS> ();
		gm.gameObject.AddComponent<AudioSource> ();
		// The clip is named so a one-shot play of it can be recognised in the printed output.
		gm.player_die = new AudioClip { name = "player_die" };
		gm.target = Make ("target").AddComponent<Text> ();
		gm.timer = Make ("timer").AddComponent<Text> ();
		gm.objectiveText = Make ("objectiveText").AddComponent<Text> ();
		gm.player = Make ("player");
		gm.player_health = Make ("player_health").AddComponent<Text> ();
		gm.PlayerHealth = Make ("PlayerHealth").AddComponent<Slider> ();
		gm.EnemyHealth = Make ("EnemyHealth").AddComponent<Slider> ();
		gm.Enemy_health = Make ("Enemy_health").AddComponent<Text> ();
		gm.Total_Enemy = Make ("Total_Enemy").AddComponent<Text> ();
		gm.Actionpreset = Make ("Actionpreset");
		var attacks = new AudioSource[animals.Length];
		var levels = new GameObject[animals.Length][];
		gm.PlayerPoints = new GameObject[animals.Length];
		for (int a = 0; a < animals.Length; a++) {
			attacks [a] = Make (animals [a] + " attack").AddComponent<AudioSource> ();
			gm.PlayerPoints [a] = Make (animals [a] + " point");
			// Gives each point a distinct position, e.g. wolf (a = 1) at (10, 0, 5), so it shows
			// which point the player was moved to.
			gm.PlayerPoints [a].transform.position = new Vector3 (10 * a, 0, 5 * a);
			// Eleven inactive objects per animal, "wolf 0" to "wolf 10", from which a round shows
			// some.
			levels [a] = new GameObject[11];
			for (int i = 0; i < 11; i++) levels [a] [i] = Make (animals [a] + " " + i, null, false);
		}
		gm.bearAttckSound = attacks [0];
		gm.wolfAttckSound = attacks [1];
		gm.boarAttckSound = attacks [2];
		gm.stagAttckSound = attacks [3];
		gm.foxAttckSound = attacks [4];
		gm.lionAttckSound = attacks [5];
		gm.BearLevel = levels [0];
		gm.wolfLevel = levels [1];
		gm.BoarLevel = levels [2];
		gm.StagsLevel = levels [3];
		gm.FoxLevel = levels [4];
		gm.LionLevel = levels [5];
		// The order sets the menu indexes: 0 Menu, 1 Pause_Menu, 2 LevelFail_Menu, 3
		// LevelComplete_Menu.
		gm.menues = Array.ConvertAll (new[] { "Menu", "Pause_Menu", "LevelFail_Menu", "LevelComplete_Menu" }, name => Make (name, null, false));

		var start = Make ("GameStart").AddComponent<GameStart> ();
		start.Levels = new GameObject[6];
		// Six hidden areas, "Level 0" to "Level 5"; GameStart shows one of them.
		for (int i = 0; i < 6; i++) start.Levels [i] = Make ("Level " + i, null, false);
	}
}
