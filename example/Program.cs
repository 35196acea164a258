// The engine's part of this example: builds the game's scenes, runs frames and delivers clicks and
// gameplay events, one command a line from standard input.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	public static void Main () {
		Load ("MainMenuPirate");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Splits off the first word only, so the rest stays one argument: "wait 1.5" gives
			// "wait" and "1.5", and a line of spaces gives no words and is skipped.
			string[] words = line.Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0) {
				command (words [0], words.Length > 1 ? words [1] : null);
			}
		}
	}

	public static void Load (string scene) {
		// Assigned rather than added, so build is the only handler; LoadScene calls it with the
		// scene name before waking the new behaviours.
		SceneManager.sceneLoaded = build;
		SceneManager.LoadScene (scene);
	}

	// "wait SECONDS" runs frames; any other name is a public method of a controller of the loaded scene.
	static void command (string name, string arg) {
		if (name == "wait") {
			Engine.Run (float.Parse (arg, CultureInfo.InvariantCulture));
			return;
		}
		foreach (var behaviour in Engine.behaviours.ToArray ()) {
			// DeclaredOnly keeps inherited members such as Invoke or StartCoroutine from matching;
			// behaviours are tried in the order they were added, and the first match wins.
			var method = behaviour.GetType ().GetMethod (name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (method != null) {
				var parameters = method.GetParameters ();
				// Only the first parameter is filled, from the argument text converted to that
				// parameter's type, so "startGameOnClick 2" passes a number, not a string.
				method.Invoke (behaviour, parameters.Length == 0 ? null : new[] { Convert.ChangeType (arg, parameters [0].ParameterType, CultureInfo.InvariantCulture) });
				return;
			}
		}
		Console.WriteLine ("no controller here has " + name);
	}

	/// <summary>
	/// Runs inside LoadScene before Engine.Awake, so every controller field is set by the time its
	/// Awake runs; other scene names build nothing.
	/// </summary>
	static void build (string scene) {
		if (scene == "MainMenuPirate") {
			var menu = new GameObject ("MainMenu").AddComponent<MainMenuController> ();
			menu.gameObject.AddComponent<AudioSource> ();
			menu.mainMenu = new GameObject ("mainMenu");
			menu.levelSelection = new GameObject ("levelSelection", false);
			menu.loadingScreen = new GameObject ("loadingScreen", false);
			menu.levelBtns = new Button[3];
			for (int i = 0; i < 3; i++) {
				menu.levelBtns [i] = new GameObject ("levelBtn" + (i + 1)).AddComponent<Button> ();
			}
		} else if (scene == "Scene1") {
			var ui = new GameObject ("UI").AddComponent<UIController> ();
			foreach (var field in typeof (UIController).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				if (field.FieldType == typeof (GameObject)) {
					// Each object and label is named after its field, so printed lines say which
					// one changed; only hud and joystick start shown.
					field.SetValue (ui, new GameObject (field.Name, field.Name == "hud" || field.Name == "joystick"));
				} else if (field.FieldType == typeof (Text)) {
					field.SetValue (ui, new GameObject (field.Name).AddComponent<Text> ());
				}
			}
			// The loop above sets only GameObject and Text fields, so the array, the Image and the
			// ComponentPlayer are set here.
			ui.rows = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				ui.rows [i] = new GameObject ("row" + (i + 1), false);
			}
			ui.healthFiller = new GameObject ("healthFiller").AddComponent<Image> ();
			ui.playerControlls = new GameObject ("player").AddComponent<ComponentPlayer> ();
			var game = new GameObject ("GameController").AddComponent<GameController> ();
			game.ui = ui;
			game.missions = new Mission[3];
			for (int i = 0; i < 3; i++) {
				// Names and messages count from 1 while the array counts from 0: level 2's mission
				// is missions[1].
				game.missions [i] = new GameObject ("mission" + (i + 1), false).AddComponent<Mission> ();
				game.missions [i].levelStartMsg = "Mission " + (i + 1) + ": defeat every pirate on island " + (i + 1);
			}
		}
	}
}
