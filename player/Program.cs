// The console player: does the engine's part for the scripts in src/. It starts in scene 0 and
// takes one command a line on standard input (see README); after each but show and pref it runs
// one frame of 0.1 s.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	public static void Main () {
		// Sets the invariant culture as every thread's default, so numbers parsed from commands
		// and printed by show use a dot as the decimal separator on any machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		bool quit = false;
		// When a script quits (escape on the main menu), the flag ends the loop after the current
		// command instead of reading more lines.
		Application.quitting += () => quit = true;
		Scenes.Load ("0");
		string line;
		// ReadLine returns null at the end of input, which also ends the player.
		while (!quit && (line = Console.ReadLine ()) != null) {
			// Repeated spaces yield no empty words, and a blank line yields none at all and is
			// skipped.
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			// A failing command only prints its message after "? ", and the next line is still
			// read.
			try {
				Run (words [0], words.Skip (1).ToArray ());
			} catch (Exception e) {
				Console.WriteLine ("? " + e.Message);
			}
		}
	}

	/// <summary>
	/// The cases that return (load, show, pref) skip the trailing frame: load already runs one
	/// inside Scenes.Load, and show and pref only read or write state. Every case that breaks ends
	/// in one 0.1 s frame.
	/// </summary>
	static void Run (string command, string[] args) {
		string all = string.Join (" ", args);
		// Lets a multi-word name come before a final value: "pref Start Sound First 1" stores key
		// "Start Sound First" with value "1".
		string allButLast = string.Join (" ", args.SkipLast (1));
		switch (command) {
		case "load":
			Scenes.Load (all);
			return;
		case "show":
			Show ();
			return;
		case "pref":
			string value = args.Last ();
			// The value picks the type: "3" is stored as an int, "2.5" as a float, and any other
			// text as a string.
			if (int.TryParse (value, out int i)) PlayerPrefs.SetInt (allButLast, i);
			else if (float.TryParse (value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) PlayerPrefs.SetFloat (allButLast, f);
			else PlayerPrefs.SetString (allButLast, value);
			return;
		case "click":
			var target = Find (all);
			// A Button is tried before a Toggle; a button's click does nothing while it is not
			// interactable.
			if (target.GetComponent<Button> ()) target.GetComponent<Button> ().Click ();
			else if (target.GetComponent<Toggle> ()) target.GetComponent<Toggle> ().Click ();
			else throw new Exception (all + " is not a button or toggle");
			break;
		case "key":
			if (all != "escape") throw new Exception ("only escape is a key here");
			Input.Press (KeyCode.Escape);
			break;
		case "wait":
			// Seconds are rounded to whole 0.1 s frames: "wait 2.5" runs 25 frames and "wait 0.04"
			// runs none.
			for (int n = (int)Math.Round (float.Parse (all, CultureInfo.InvariantCulture) * 10); n > 0; n--) Engine.Frame (0.1f);
			break;
		case "send":
			// Here the object name must be a single word; args[1] is the message, and an optional
			// third word is passed as a string argument.
			Find (args [0]).SendMessage (args [1], args.Length > 2 ? args [2] : null);
			break;
		case "set":
			// The last two words are the field and the value, and the words before them are the
			// object name: "set GameManager targetCounter 2" gives field targetCounter on object
			// GameManager.
			string field = args [args.Length - 2];
			var script = Find (string.Join (" ", args.SkipLast (2))).GetComponents<MonoBehaviour> ()
				.FirstOrDefault (b => b.GetType ().GetField (field) != null) ?? throw new Exception ("no public field " + field);
			var info = script.GetType ().GetField (field);
			// The text is converted to the field's type, so "2" fills an int field and "true" a
			// bool; text that cannot be converted throws, and the loop prints it.
			info.SetValue (script, Convert.ChangeType (args.Last (), info.FieldType, CultureInfo.InvariantCulture));
			break;
		default:
			throw new Exception ("unknown command " + command);
		}
		Engine.Frame (0.1f);
	}

	static GameObject Find (string name) {
		// Turns a failed lookup into a readable error instead of a null reference in the command.
		return GameObject.Find (name) ?? throw new Exception ("no active object named " + name);
	}

	static void Show () {
		Console.WriteLine ("scene " + Application.loadedLevelName + " (" + Application.loadedLevel + "), timeScale " + Time.timeScale);
		// Hidden objects are left out, and each listed line appends the state of any Text, Button,
		// Toggle and Slider on the object.
		foreach (var g in SceneManager.objects.Where (g => g.activeInHierarchy)) {
			string state = "";
			if (g.GetComponent<Text> ()) state += " text \"" + g.GetComponent<Text> ().text + "\"";
			if (g.GetComponent<Button> ()) state += g.GetComponent<Button> ().interactable ? " button" : " button, not interactable";
			if (g.GetComponent<Toggle> ()) state += g.GetComponent<Toggle> ().isOn ? " toggle on" : " toggle off";
			if (g.GetComponent<Slider> ()) state += " slider " + g.GetComponent<Slider> ().value + " of " + g.GetComponent<Slider> ().maxValue;
			Console.WriteLine ("  " + g.name + state);
		}
		foreach (var pref in PlayerPrefs.saved) Console.WriteLine ("  pref " + pref.Key + " = " + pref.Value);
	}
}
