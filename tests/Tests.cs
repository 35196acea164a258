/*
 * Drives the game through Program.Load and Engine.Run, then checks controller state and the lines
 * printed to the captured console. The constructor resets what outlives a test: console target,
 * time scale and cleared-level progress. Menu and Level load a scene and return its single
 * controller; Level sets the level number first, since the mission is chosen during the load.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so the tests run one at a time over the engine's statics.
public class Tests {
	StringWriter output = new ();

	public Tests () {
		Console.SetOut (output);
		// A test that ends paused leaves timeScale at 0, which would stop every frame of the next
		// test.
		Time.timeScale = 1;
		// PlayerPrefs keeps its values for the whole process, so progress is zeroed for each test.
		PlayerPrefs.SetInt ("LevelsCleared", 0);
	}

	string printed => output.ToString ();

	/// <summary>
	/// Single throws unless exactly one such behaviour exists, which also checks that the load
	/// dropped the previous scene's behaviours.
	/// </summary>
	static T Find<T> () => Engine.behaviours.OfType<T> ().Single ();

	static MainMenuController Menu () {
		Program.Load ("MainMenuPirate");
		return Find<MainMenuController> ();
	}

	static GameController Level (int number) {
		Globals.currentLevelNumber = number;
		Program.Load ("Scene1");
		return Find<GameController> ();
	}

	[Fact]
	public void LevelSelectionOpensClearedLevels () {
		var menu = Menu ();
		menu.showLevelScreen ();
		// LevelsCleared 0 opens level 1 only; setting it to 2 opens all three, one past the
		// cleared count.
		Assert.Equal (new[] { true, false, false }, menu.levelBtns.Select (b => b.interactable));
		Assert.False (menu.mainMenu.activeSelf);
		PlayerPrefs.SetInt ("LevelsCleared", 2);
		menu.showLevelScreen ();
		Assert.All (menu.levelBtns, b => Assert.True (b.interactable));
		menu.backFromLevelSelection ();
		Assert.True (menu.mainMenu.activeSelf);
		Assert.False (menu.levelSelection.activeSelf);
	}

	[Fact]
	public void StartLevelBriefsItsMission () {
		var menu = Menu ();
		// The scene load finishes within the click, so the new GameController can be found at
		// once.
		menu.startGameOnClick (2);
		Assert.Equal (2, Globals.currentLevelNumber);
		Assert.True (menu.loadingScreen.activeSelf);
		Assert.Equal ("Scene1", SceneManager.GetActiveScene ().name);
		var game = Find<GameController> ();
		var ui = game.ui;
		Assert.Equal (new[] { false, true, false }, game.missions.Select (m => m.gameObject.activeSelf));
		// The briefing is still hidden at 0.9 seconds and shown by 1.1, 45 and then 10 more frames
		// of 0.02.
		Engine.Run (0.9f);
		Assert.False (ui.missionDetailsParent.activeSelf);
		Engine.Run (0.2f);
		Assert.True (ui.missionDetailsParent.activeSelf);
		Assert.Equal (game.missions [1].levelStartMsg, ui.startText.text);
		Assert.False (ui.playerControlls.Controls.InputEnabled);
		ui.startMissionOnClick ();
		Assert.False (ui.missionDetailsParent.activeSelf);
		Assert.True (ui.playerControlls.Controls.InputEnabled);
	}

	[Fact]
	public void KillsAndDamage () {
		var game = Level (1);
		game.enemyKilledEvent (true);
		game.enemyKilledEvent (false);
		Assert.Equal (2, game.enemiesKilled);
		Assert.Equal (1, game.criticalStrikes);
		game.takeDamageEvent (30);
		Assert.Equal (0.6f, game.ui.healthFiller.fillAmount);
		Assert.False (game.ui.gameOverParent.activeSelf);
		game.takeDamageEvent (0);
		Assert.True (game.ui.gameOverParent.activeSelf);
		Assert.False (game.ui.hud.activeSelf || game.ui.joystick.activeSelf);
		// The game-complete ad comes between 0.4 and 0.6 seconds after the game-over panel.
		Engine.Run (0.4f);
		Assert.DoesNotContain ("ad: game complete", printed);
		Engine.Run (0.2f);
		Assert.Contains ("ad: game complete", printed);
	}

	[Fact]
	public void LevelClearRewardsAndSavesProgress () {
		var game = Level (2);
		game.enemiesKilled = 5;
		game.criticalStrikes = 3;
		game.healthRemaing = 45;
		game.levelCompleted ();
		var ui = game.ui;
		Assert.Equal ("100 60 67", ui.killsRewardText.text + " " + ui.critcalStrikesReward.text + " " + ui.healthRemainingBonus.text);
		// Rewards count up: after four seconds the total reads 160, kills plus strikes, and 0.2
		// seconds later 227, adding the 67 health bonus.
		Engine.Run (4);
		Assert.True (ui.rows [2].activeSelf);
		Assert.Equal ("160", ui.totalRewardText.text);
		Engine.Run (0.2f);
		Assert.Equal ("227", ui.totalRewardText.text);
		Engine.Run (1);
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelsCleared", 0));
		// Clearing level 1 after level 2 leaves the saved progress at 2 rather than lowering it.
		Level (1).levelCompleted ();
		Engine.Run (5);
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelsCleared", 0));
	}

	[Fact]
	public void PauseHoldsTimeUntilResume () {
		var ui = Level (1).ui;
		ui.pauseMenuOnClick ();
		Assert.Contains ("ad: pause", printed);
		Assert.True (ui.pauseMenuParent.activeSelf);
		Assert.False (ui.hud.activeSelf);
		Assert.Equal (E_GameState.IngameMenu, Game.Instance.GameState);
		// Although timeScale is put back to 1 here, the test expects it at 0 again while the pause
		// menu is open, and the clear sequence to finish only after resumeGame.
		Time.timeScale = 1;
		Find<GameController> ().levelCompleted ();
		Engine.Run (5);
		Assert.Equal (0, Time.timeScale);
		Assert.False (ui.levelClearHeading.activeSelf);
		ui.resumeGame ();
		Assert.True (ui.hud.activeSelf);
		Assert.Equal (E_GameState.Game, Game.Instance.GameState);
		Engine.Run (5);
		Assert.True (ui.buttonsParent.activeSelf);
	}

	[Fact]
	public void LeavingTheLevelLetsTimeRun () {
		var ui = Level (1).ui;
		ui.pauseMenuOnClick ();
		ui.restartCurrentLevel ();
		Assert.Matches ("ad: loading screen\\s+loadingScreen shown\\s+scene Scene1 loaded", printed);
		Engine.Run (1.1f);
		Assert.True (Find<UIController> ().missionDetailsParent.activeSelf);
		Find<UIController> ().pauseMenuOnClick ();
		Find<UIController> ().loadMainMenu ();
		// The pause left timeScale at 0 and a scene load doesn't reset it, so leaving for the menu
		// must.
		Assert.Equal (1, Time.timeScale);
		Assert.Matches ("ad: loading screen\\s+loadingScreen shown\\s+scene MainMenuPirate loaded", printed);
	}

	[Fact]
	public void LinksOpenTheirOwnAddresses () {
		var menu = Menu ();
		menu.rateUsOnClick ();
		menu.moreGamesOnClick ();
		menu.privacyPolicyOnClick ();
		// Distinct makes the three links count only if each opens a different address.
		Assert.Equal (3, printed.Split ('\n').Where (l => l.StartsWith ("open http")).Distinct ().Count ());
	}

	[Fact]
	public void CurrencyPackIsAnsweredUnpaid () {
		Menu ().CurrencyPack ("coins_500");
		Assert.Contains ("purchase coins_500: unpaid", printed);
	}
}
