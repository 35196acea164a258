/*
 * Drives the main menu: button handlers switch between the main-menu and level-selection panels,
 * open external pages, pass purchase requests to IntegrationManager, and start a level. Level
 * buttons unlock from a saved count of cleared levels, and starting a level stores its number in
 * Globals before loading the gameplay scene. Most handlers first play an AudioSource that must sit
 * on this same GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class MainMenuController : MonoBehaviour {
	public GameObject loadingScreen, levelSelection, mainMenu;
	public Button[] levelBtns;

	public void showLevelScreen()
	{
		GetComponent<AudioSource>().Play();
		mainMenu.SetActive(false);
		levelSelection.SetActive(true);

		int lvlCleared = PlayerPrefs.GetInt("LevelsCleared",0);

		for (int i = 0; i < levelBtns.Length; i++) {
			// Button i unlocks when i <= cleared count, so one more level than cleared opens: with
			// 0 cleared only button 0, with 2 cleared buttons 0 to 2.
			if (i <= lvlCleared) {
				levelBtns [i].interactable = true;
			} else {
				levelBtns [i].interactable = false;
			}
		}
	}

	public void backFromLevelSelection()
	{
		GetComponent<AudioSource> ().Play ();
		mainMenu.SetActive (true);
		levelSelection.SetActive (false);
	}
    public void CurrencyPack(string val)
    {
        IntegrationManager.Instance.Purchase_NonConsumable(val);

        print("ia m called");
    }

	public void rateUsOnClick()
	{
		GetComponent<AudioSource>().Play();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.wonderwarrior");
	}

	public void moreGamesOnClick()
	{
		GetComponent<AudioSource>().Play();
		Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en");
	}

	public void startGameOnClick(int levelNo)
	{
		// Set before LoadScene so the loaded scene can read which level to build.
		Globals.currentLevelNumber = levelNo;
		loadingScreen.SetActive (true);
		IntegrationManager.Instance.EveryLoadingScreen ();
		SceneManager.LoadScene ("Scene1");
	}

	public void privacyPolicyOnClick()
	{
		GetComponent<AudioSource>().Play();
		Application.OpenURL("http://www.studio.example/privacy-policy");
	}
}
