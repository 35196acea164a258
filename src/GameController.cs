/*
 * Runs one level: activates the mission for the current level, shows its start message after one
 * second, counts kills and critical strikes, ends the game when health reaches zero, and passes
 * the totals to the UI when the level is cleared.
 */
using UnityEngine;

public class GameController : MonoBehaviour {


	public UIController ui;
	public Mission[] missions;
	[HideInInspector]
	public int enemiesKilled;
	[HideInInspector]
	public int criticalStrikes;
	[HideInInspector]
	public int healthRemaing;//100/2= 50



	void  Awake(){
		// Level numbers start at 1, so level 1 uses missions[0].
		missions [Globals.currentLevelNumber - 1].gameObject.SetActive (true);
		Invoke ("showStartMsg", 1);
		healthRemaing = 50;

		IntegrationManager.Instance.HideBanner();

	}

	void showStartMsg(){
		ui.showMissionDetails ( missions [Globals.currentLevelNumber - 1].levelStartMsg);
	}
	public void doubleRewardBtnOnClick(){

	}
	public void enemyKilledEvent(bool isCritical){
		if (isCritical) {
			criticalStrikes ++;	
		}
		enemiesKilled ++;
	}
	public void takeDamageEvent(int newHealth){
		
		Debug.Log ("Receive Health Damage " + newHealth);

		healthRemaing = newHealth;

		// Health is kept at half scale, so 50 is shown as 100.
		ui.updateHealthInfo (healthRemaing*2);

		if (healthRemaing <= 0) {
			ui.showGameOver ();
			return;
		}
		return;
	}

	public void levelCompleted(){
        StartCoroutine(ui.showLevelClear(enemiesKilled , criticalStrikes,healthRemaing));
	}

}
