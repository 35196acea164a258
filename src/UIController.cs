/*
 * Drives the in-level screens: the mission briefing, the timed level-clear tally, game over,
 * pause, the health bar and scene reloads. Showing the briefing or the level-clear screen disables
 * player input, and startMissionOnClick turns it back on. Pausing sets Time.timeScale to 0 and
 * raises the paused flag, which Update keeps re-applying until resumeGame clears it. The
 * level-clear coroutine saves progress in PlayerPrefs, and both the level-clear and game-over
 * paths schedule showVideoAdAfterTime through Invoke.
 */
using UnityEngine;
using System.Collections;

public class UIController : MonoBehaviour
{
	public GameObject missionDetailsParent;

	public GuiManager internalUI;

	public UnityEngine.UI.Text startText;

	public GameObject levelClearParent;
	public GameObject levelClearHeading, totalRewardsParent;
	public GameObject[] rows;
	public GameObject buttonsParent;

	public UnityEngine.UI.Text totalRewardText;
	public UnityEngine.UI.Text killsText;
	public UnityEngine.UI.Text killsRewardText;
	public UnityEngine.UI.Text criticalStrikesText;
	public UnityEngine.UI.Text critcalStrikesReward;
	public UnityEngine.UI.Text healthRemainingText;
	public UnityEngine.UI.Text healthRemainingBonus;
	public ComponentPlayer playerControlls;

	public GameObject gameOverParent;

	public GameObject joystick;

	public UnityEngine.UI.Image healthFiller;

	public GameObject hud;

	/// <summary>
	/// While true, Update forces Time.timeScale back to 0 every frame, so only resumeGame, which
	/// clears it, lets time run again.
	/// </summary>
	bool paused = false;

	public GameObject loadingScreen;
	public GameObject pauseMenuParent;

	public void showMissionDetails (string msgToShow)
	{
		startText.text = msgToShow;
		missionDetailsParent.SetActive (true);
		playerControlls.Controls.DisableInput ();
	}

	public void startMissionOnClick ()
	{
		missionDetailsParent.SetActive (false);
		playerControlls.Controls.EnableInput ();
	}

	void Update ()
	{
		if (paused) {
			Time.timeScale = 0f;
		}
	}

	/// <summary>
	/// Must be run with StartCoroutine, and its WaitForSeconds calls use scaled time, so they stall
	/// while timeScale is 0. Example: 5 kills, 2 critical shots and 73 health give 100, 40 and 109
	/// (73 × 1.5 = 109.5, truncated), so the total shows 0, then 100, 140 and 249.
	/// </summary>
	public IEnumerator showLevelClear (int kills, int critcalShots, int remaingHealth)
	{

		playerControlls.Controls.DisableInput ();
		playerControlls.Controls.DisableInput ();
		hud.SetActive (false);
		joystick.SetActive (false);
		levelClearParent.SetActive (true);

		int total = 0;
		int killsReward = kills * 20;
		int criticalShotsReward = critcalShots * 20;
		int healthBonus = (int)(remaingHealth * 1.5f);

		totalRewardText.text = "0";
		killsText.text = kills.ToString ();
		criticalStrikesText.text = critcalShots.ToString ();
		healthRemainingText.text = remaingHealth.ToString ();
		killsRewardText.text = killsReward.ToString ();
		critcalStrikesReward.text = criticalShotsReward.ToString ();
		healthRemainingBonus.text = healthBonus.ToString ();

		yield return new WaitForSeconds (2f);

		// The heading starts at double size and shrinks to normal over 0.2 seconds, and the rows
		// and buttons below repeat this pattern.
		levelClearHeading.transform.localScale = Vector3.one * 2;
		levelClearHeading.SetActive (true);

		LeanTween.scale (levelClearHeading, Vector3.one, 0.2f).setEase (LeanTweenType.linear);
		yield return new WaitForSeconds (1f);

		// The totals panel grows from zero with an overshooting ease.
		totalRewardsParent.transform.localScale = Vector3.zero;
		totalRewardsParent.SetActive (true);
		LeanTween.scale (totalRewardsParent, Vector3.one, 0.2f).setEase (LeanTweenType.easeOutBack);

		yield return new WaitForSeconds (0.3f);

		rows [0].transform.localScale = Vector3.one * 2;
		rows [0].SetActive (true);
		LeanTween.scale (rows [0], Vector3.one, 0.2f).setEase (LeanTweenType.linear);
		yield return new WaitForSeconds (0.2f);
		total += killsReward;
		totalRewardText.text = total.ToString ();

		yield return new WaitForSeconds (0.1f);

		rows [1].transform.localScale = Vector3.one * 2;
		rows [1].SetActive (true);
		LeanTween.scale (rows [1], Vector3.one, 0.2f).setEase (LeanTweenType.linear);
		yield return new WaitForSeconds (0.2f);
		total += criticalShotsReward;
		totalRewardText.text = total.ToString ();

		yield return new WaitForSeconds (0.1f);

		rows [2].transform.localScale = Vector3.one * 2;
		rows [2].SetActive (true);
		LeanTween.scale (rows [2], Vector3.one, 0.2f).setEase (LeanTweenType.linear);
		yield return new WaitForSeconds (0.2f);
		total += healthBonus;
		totalRewardText.text = total.ToString ();

		yield return new WaitForSeconds (0.3f);

		buttonsParent.transform.localScale = Vector3.one * 2;
		buttonsParent.SetActive (true);
		LeanTween.scale (buttonsParent, Vector3.one, 0.2f).setEase (LeanTweenType.linear);
		// The stored count is only ever raised, so replaying an earlier level keeps the higher
		// number.
		int levelsCleared = PlayerPrefs.GetInt ("LevelsCleared", 0);

		if (levelsCleared < Globals.currentLevelNumber) {
			PlayerPrefs.SetInt ("LevelsCleared", Globals.currentLevelNumber);	
		}

		// Invoke finds the method by its name string, so renaming showVideoAdAfterTime quietly
		// stops this call.
		Invoke ("showVideoAdAfterTime", 0.5f);
	}

	public void showGameOver ()
	{
		hud.SetActive (false);
		joystick.SetActive (false);
		gameOverParent.SetActive (true);
		Invoke ("showVideoAdAfterTime", 0.5f);
	}

	public void showVideoAdAfterTime ()
	{
		// When there is no IntegrationManager instance, the panel call is skipped.
		if (IntegrationManager.Instance != null) {
			IntegrationManager.Instance.GameCompletePanel ();
		}
	}

	public void updateHealthInfo (int health)
	{
		// Health is divided by 100 to get a fill fraction, so 45 health gives 0.45.
		float H = health / 100F;
		Debug.Log (H);
		healthFiller.fillAmount = H;
	}

	public void pauseMenuOnClick ()
	{
		IntegrationManager.Instance.GamePausePanel ();
		hud.SetActive (false);
		pauseMenuParent.SetActive (true);

		// Update keeps this at 0 while paused is set.
		Time.timeScale = 0f;
		paused = true;
		Game.Instance.GameState = E_GameState.IngameMenu;
	}

	public void resumeGame ()
	{
		hud.SetActive (true);
		pauseMenuParent.SetActive (false);
		// Clearing paused is what keeps Update from resetting timeScale to 0 on the next frame.
		paused = false;
		Game.Instance.GameState = E_GameState.Game;
		Time.timeScale = 1f;
	}

	public void loadMainMenu ()
	{
        IntegrationManager.Instance.EveryLoadingScreen();
        loadingScreen.SetActive (true);
		// Time.timeScale is global and survives scene loads, so it is reset here so the next scene
		// does not start frozen.
		Time.timeScale = 1f;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("MainMenuPirate");
	}

	public void restartCurrentLevel ()
	{
        IntegrationManager.Instance.EveryLoadingScreen();
        loadingScreen.SetActive (true);
		Time.timeScale = 1f;
		// Reloads the current level by loading the active scene again by its name.
		UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
	}
}
